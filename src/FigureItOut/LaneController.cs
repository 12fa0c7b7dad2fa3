using UnityEngine;

namespace FigureItOut
{
    public class LaneController : MonoBehaviour
    {
        public Color CurrentColor;
        private PowerUp currentPowerUp;
        /// <summary>
        /// Setting this recolours the lane. It needs gameScript and a filled PowerUpColors, so it
        /// only works after this Start and GameScript.Awake.
        /// </summary>
        public PowerUp CurrentPowerUp
        {
            get
            {
                return currentPowerUp;
            }
            set
            {
                currentPowerUp = value;
                CurrentColor = gameScript.PowerUpColors[currentPowerUp];
                gameObject.renderer.material.color = CurrentColor;
            }
        }

        private GameScript gameScript;
        public int Id;
        void Start()
        {
            gameScript = FindObjectOfType<GameScript>();
            CurrentPowerUp = PowerUp.None;
        }

        void Update()
        {
            
           
        }
    }
}
