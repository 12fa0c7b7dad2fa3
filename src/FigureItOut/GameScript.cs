/*
 * Sets up shared game data in Awake: three lane heights and a colour for each power-up.
 * LaneController and Level read these from their Start, which runs after every Awake. It also
 * caches the scene's Level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FigureItOut
{
    public class GameScript : MonoBehaviour
    {
        public List<float> Lanes;
        public List<Level> Levels;
        public Level CurrentLevel;
        public Dictionary<PowerUp, Color> PowerUpColors;

        void Awake()
        {
            Lanes = new List<float>();
            // Level spawns single power-ups at random heights between the lowest and highest of
            // these, -2.5 to 2.5.
            Lanes.Add(2.5f);
            Lanes.Add(0f);
            Lanes.Add(-2.5f);
            PowerUpColors = new Dictionary<PowerUp, Color>();
            PowerUpColors.Add(PowerUp.None, Color.gray);
            PowerUpColors.Add(PowerUp.Life, Color.yellow);
            PowerUpColors.Add(PowerUp.Slow, Color.green);
            PowerUpColors.Add(PowerUp.Invisible, Color.blue);
            PowerUpColors.Add(PowerUp.Fast, Color.red);
            CurrentLevel = FindObjectOfType<Level>();
        }

        void Update()
        {

        }
    }
}
