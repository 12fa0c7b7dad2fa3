/*
 * Keeps a stream of decorative clouds crossing the screen at random heights and speeds, entering
 * from either side. Start places spawn points one unit beyond the left and right screen edges. It
 * then starts a coroutine that spawns three clouds at once and adds one every 1.5 seconds while
 * fewer than six are listed. VisibleClouds is shared with CloudController, which removes a cloud
 * when it leaves the far edge, so room under the cap only opens as clouds exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FigureItOut
{
    public class BacgroundScript : MonoBehaviour
    {
        public CloudController Prefab;
        private int spawnedClouds = 0;
        public float WallSpawnDistance = 4f;
        public float WallSpeed = 5f;
        public float WallSpeedMax = 15f;
        public List<CloudController> VisibleClouds = new List<CloudController>();
        private tk2dCamera camera;
        public Vector3 WallSpawnPointRight;
        public Vector3 WallSpawnPointLeft;
        private string[] clouds = {"Cloud1", "Cloud2", "Cloud3", "Cloud4"};

        void Start()
        {
            VisibleClouds = new List<CloudController>();
            camera = FindObjectOfType<tk2dCamera>();
            WallSpawnPointRight = new Vector3(camera.ScreenExtents.xMax + 1, 0, 0);
            WallSpawnPointLeft = new Vector3(camera.ScreenExtents.xMin - 1, 0, 0);
            StartCoroutine(SpawnClouds());
        }

        void Update()
        {

        }

        public IEnumerator SpawnClouds()
        {
            SpawnCloud();
            SpawnCloud();
            SpawnCloud();
            spawnedClouds += 3;

            while(true)
            {
                if (VisibleClouds.Count < 6)
                {
                    SpawnCloud();
                    spawnedClouds++;
                }
                yield return new WaitForSeconds(1.5f);
            }
        }

        private bool IsDistanceTracelled(float currentX) 
        {
            return (WallSpawnPointRight.x - currentX) >= WallSpawnDistance;
        }
        public void SpawnCloud()
        {
            var speed = UnityEngine.Random.Range(WallSpeed, WallSpeedMax);
            // Range with int bounds excludes the maximum, so it yields 0 or 1, and side is true
            // only for 0. Clouds from the right side travel left, and clouds from the left side
            // travel right.
            var side = UnityEngine.Random.Range(0, 2) < 1;
            // The height is added to spawn points at y = 0, so clouds can appear anywhere across
            // the full visible height.
            var height = UnityEngine.Random.Range(camera.ScreenExtents.yMin, camera.ScreenExtents.yMax);
            var cloud = Instantiate(Prefab,
                                    (side ? WallSpawnPointRight : WallSpawnPointLeft) + new Vector3(0, height, 0),
                                    Quaternion.identity) as CloudController;
            cloud.Direction = side ? Vector3.left : Vector3.right;
            cloud.HorizontalSpeed = speed;
            var spr = cloud.GetComponent<tk2dSprite>();
            spr.SetSprite(clouds[UnityEngine.Random.Range(0, clouds.Length)]);
            VisibleClouds.Add(cloud);
        }
    }
}
