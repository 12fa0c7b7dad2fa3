/*
 * Moves a power-up object along Direction each frame with the same clamped Lerp step the walls
 * use, and destroys it once it is more than one unit past the left edge of the tk2d camera's
 * screen; an object moving in any other Direction is never destroyed here.
 */
using System;
using UnityEngine;

namespace FigureItOut
{
    public class SinglePowerUpController : MonoBehaviour
    {
        private Level currentLevel;
        private GameScript gameScript;
        private BacgroundScript bgScript;
        private System.Random random;
        public float HorizontalSpeed = 5;
        private tk2dCamera camera;
        public Vector3 Direction = Vector3.left;
        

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
            var position = transform.position;
            position = Vector3.Lerp(position, position + Direction * HorizontalSpeed * Time.deltaTime, HorizontalSpeed * Time.deltaTime);
            transform.position = position;
            if (Direction == Vector3.left)
            {
                if (transform.position.x < (camera.ScreenExtents.xMin - 1.0f))
                {
                Destroy(gameObject);
                }
            }
        }
    } 
}
