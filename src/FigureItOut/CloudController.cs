/*
 * Moves one cloud sideways each frame and destroys it once it is a unit past the screen edge it is
 * heading for. It also removes the cloud from the background's list so another can spawn. Start
 * finds the camera and the background script, which Update relies on.
 */
using UnityEngine;

namespace FigureItOut
{
    public class CloudController: MonoBehaviour
    {
        private Level currentLevel;
        private GameScript gameScript;
        private BacgroundScript bgScript;
        private System.Random random;
        public float HorizontalSpeed = 5.0f;
        public Vector3 Direction = Vector3.left;
        private tk2dCamera camera;

        void Start()
        {
            camera = FindObjectOfType<tk2dCamera>();
            random = new System.Random();
            currentLevel = FindObjectOfType<Level>();
            bgScript = FindObjectOfType<BacgroundScript>();
            gameScript = FindObjectOfType<GameScript>();
        }

        void Update()
        {
            Vector3 npos = transform.position;
            // Lerp's t is also speed × deltaTime, so the step is scaled twice. At speed 5 and 0.02
            // s the full step is 0.1 units, but the cloud moves only 0.01. Lerp clamps t at 1.
            npos = Vector3.Lerp(npos, npos + Direction * HorizontalSpeed * Time.deltaTime, HorizontalSpeed * Time.deltaTime);
            transform.position = npos;
            if(Direction == Vector3.left)
            {
                if(transform.position.x  < camera.ScreenExtents.xMin - 1)
                {
                    bgScript.VisibleClouds.Remove(this);
                    Destroy(gameObject);
                    return;
                }
            }
            if(Direction == Vector3.right)
            {
            if(transform.position.x  > camera.ScreenExtents.xMax + 1)
                {
                    bgScript.VisibleClouds.Remove(this);
                    Destroy(gameObject);
                }
            }
        }
    }
}
