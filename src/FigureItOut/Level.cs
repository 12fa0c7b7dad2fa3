/*
 * Runs one level through three coroutines started from Start. One spawns a fixed number of walls
 * spaced by distance, one puts timed power-ups on random lanes, and one spawns a steady stream of
 * single power-up pickups. Walls and pickups take the current speed at spawn, and ChangeSpeed can
 * change it for a while. The wall and lane loops end once LevelLength walls have spawned, while
 * the pickup loop runs as long as the Level exists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using System;

namespace FigureItOut
{
    [Serializable]
    public class Level : MonoBehaviour
    {
        public int LevelNumber = 1;
        public int LevelLength = 10;
        public float WallSpawnDistance = 4f;
        public float PowerUpsDelay = 30f;
        public float WallSpeed = 5f;
        public List<Shape> AvailableShapes = new List<Shape>();
        public List<PowerUp> AvailablePowerUps = new List<PowerUp>();
        public WallController WallPrefab;
        public List<WallController> VisibleWalls = new List<WallController>();
        public SinglePowerUpController PowerPrefab;
        public Vector3 WallSpawnPoint;
        public float wallCurrentSpawnDistance;
        private float wallCurrentSpeed;
        private int spawnedWalls = 0;
        private LaneController[] lanes;
        private GameScript gameScript;
        private string[] powerUps = {"10", "-10", "100", "-100", "yea"};

        void Start()
        {
            wallCurrentSpeed = WallSpeed;
            var camera = FindObjectOfType<tk2dCamera>();
            WallSpawnPoint = new Vector3(camera.ScreenExtents.xMax + 1, 0, 0);
            lanes = FindObjectsOfType<LaneController>();
            gameScript = FindObjectOfType<GameScript>();
            
            StartCoroutine(SpawnWalls());
            StartCoroutine(SpawnPowerUps());
            StartCoroutine(SpawnSinglePowerUps());
        }

        private IEnumerator SpawnSinglePowerUps()
        {
            while(true)
            {
                SpawnSinglePower();
                yield return new WaitForSeconds(2.5f);
            }
        }

        private void SpawnSinglePower()
        {
            // The random height covers the whole span of the lanes, so pickups can appear between
            // lanes as well as on them.
            var height = UnityEngine.Random.Range(gameScript.Lanes.Min(), gameScript.Lanes.Max());
            var power = Instantiate(PowerPrefab,
                                   WallSpawnPoint + new Vector3(0, height, 0),
                                   Quaternion.identity) as SinglePowerUpController;
            power.Direction = Vector3.left;
            // Pickups are not kept in VisibleWalls, so later ChangeSpeed calls leave them at the
            // speed they spawned with.
            power.HorizontalSpeed = wallCurrentSpeed;
            var spr = power.GetComponent<tk2dSprite>();
            spr.SetSprite(powerUps[UnityEngine.Random.Range(0, powerUps.Length)]);
        }

        void Update()
        {

        }

        public IEnumerator SpawnWalls()
        {
            while (spawnedWalls != LevelLength)
            {
                // Checked once a frame. The first wall spawns at once, and each next one spawns
                // when the newest wall is WallSpawnDistance left of the spawn point, 4 units by
                // default.
                if (VisibleWalls.Count == 0 || IsDistanceTracelled(VisibleWalls[VisibleWalls.Count - 1].transform.position.x))
                {
                    SpawnWall();
                    spawnedWalls++;
                }
                yield return null;
            }
        }

        private bool IsDistanceTracelled(float currentX) 
        {
            return (WallSpawnPoint.x - currentX) >= WallSpawnDistance;
        }
        public void SpawnWall()
        {
            var wall = Instantiate(WallPrefab,
                                   WallSpawnPoint,
                                   Quaternion.identity) as WallController;
            wall.HorizontalSpeed = wallCurrentSpeed;
            VisibleWalls.Add(wall);
        }

        public IEnumerator SpawnPowerUps()
        {
            // The lanes may start after this Level, so the first power-up waits for the next frame.
            yield return null;
            if (lanes == null)
                lanes = FindObjectsOfType<LaneController>();

            while (spawnedWalls != LevelLength)
            {
                // Range with int bounds gives 0 to 2, so at least three LaneController objects are
                // needed.
                int laneNumber = UnityEngine.Random.Range(0, 3);
                var lane = lanes[laneNumber];
                // The enum value is picked by index and may be None. After PowerUpsDelay seconds
                // the lane goes back to None before the next pick.
                lane.CurrentPowerUp = (PowerUp)UnityEngine.Random.Range(0, Enum.GetValues(typeof(PowerUp)).Length);
                yield return new WaitForSeconds(PowerUpsDelay);
                lane.CurrentPowerUp = PowerUp.None;
            }
        }

        public void ChangeSpeed(float timeSec, float modifiedSpeed)
        {
            wallCurrentSpeed = modifiedSpeed;
            foreach (var wall in VisibleWalls)
                wall.HorizontalSpeed = wallCurrentSpeed;

            // Each call starts its own restore timer, so when calls overlap, whichever timer ends
            // first puts the walls back to WallSpeed.
            StartCoroutine(ChangeSpeedDelay(timeSec));
        }

        private IEnumerator ChangeSpeedDelay(float timeSec)
        {
            yield return new WaitForSeconds(timeSec);
            wallCurrentSpeed = WallSpeed;
            foreach (var wall in VisibleWalls)
                wall.HorizontalSpeed = wallCurrentSpeed;
        }
    }
}
