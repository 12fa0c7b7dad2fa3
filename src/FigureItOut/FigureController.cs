/*
 * Unity component that stores a figure's shape and lane, and caches this object's tk2dSprite when
 * it starts.
 */
using UnityEngine;

namespace FigureItOut
{
    public class FigureController : MonoBehaviour
    {
        public Shape FigureShape;
        public int Lane;
        
        private tk2dSprite sprite;
        
        void Start()
        {
            // GetComponent gives null if no tk2dSprite is attached to this GameObject.
            sprite = GetComponent<tk2dSprite>();
        }
        
        void Update()
        {
        }
    }
}
