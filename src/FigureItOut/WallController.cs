/*
 * Builds and scrolls one wall of figures, one per chosen lane, moving left until it passes the
 * screen edge, then leaving Level.VisibleWalls and destroying itself. ChangeShapes makes, once per
 * player shape, a random list of distinct level shapes with some entries turned into NoPass, and
 * caches it in AllShapes; SpawnShapes places that list on randomly chosen lanes as child figures.
 * HideShapes, called by the player on every shape change, shows only figures matching the player's
 * shape and masks the rest, leaving NoPass figures unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FigureItOut
{
    public class WallController : MonoBehaviour
    {
        public FigureController FigurePrefab;
        /// <summary>
        /// Layout placed by SpawnShapes; Start empties it so the first spawn builds one for the
        /// player's current shape.
        /// </summary>
        public List<Shape> Shapes;

        /// <summary>
        /// Cache of layouts keyed by player shape; a shape seen before reuses its list instead of
        /// drawing a new random one.
        /// </summary>
        public Dictionary<Shape, List<Shape>> AllShapes;
        private Level currentLevel;
        private GameScript gameScript;
        private PlayerController player;
        private System.Random random;
        public float HorizontalSpeed = 5;
        private tk2dCamera camera;

        void Start()
        {
            camera = FindObjectOfType<tk2dCamera>();
            random = new System.Random();
            currentLevel = FindObjectOfType<Level>();
            gameScript = FindObjectOfType<GameScript>();
            Shapes = new List<Shape>();
            player = FindObjectOfType<PlayerController>();
            SpawnShapes();
        }

        void Update()
        {
            var position = transform.position;
            position = Vector3.Lerp(position, position + Vector3.left * HorizontalSpeed * Time.deltaTime, HorizontalSpeed * Time.deltaTime);
            transform.position = position;

            if (transform.position.x < (camera.ScreenExtents.xMin - 1.0f))
            {
                // Removed from VisibleWalls before destruction so player shape changes stop
                // reaching it.
                currentLevel.VisibleWalls.Remove(this);
                Destroy(gameObject);
            }
        }

        // Change the shape of the figures contained in the wall and
        // which shapes should remain hidden
        public void ChangeShapes(Shape playerShape, bool forcePlayerShape)
        {
            if (AllShapes == null)
            {
                AllShapes = new Dictionary<Shape, List<Shape>>();
            }

            if (!AllShapes.ContainsKey(playerShape))
            {
                AllShapes[playerShape] = new List<Shape>();
                var listLevShapes = new List<Shape>(currentLevel.AvailableShapes);
                // Each lane gets a distinct shape with probability 0.92 while unused shapes
                // remain, so with 4 lanes and 3 shapes at most 3 entries result.
                for (int i = 0; i < gameScript.Lanes.Count; i++)
                {
                    if (random.NextDouble() < 0.92 && listLevShapes.Count > 0)
                    {
                        var index = random.Next(0, listLevShapes.Count);
                        AllShapes [playerShape].Add(listLevShapes[index]);
                        listLevShapes.RemoveAt(index);
                    }
                }
                // Shapes and the cached entry are the same list, so the edits below change both.
                Shapes = AllShapes [playerShape];
                if (random.NextDouble() > 0.5)
                {
                    // With probability 0.5, each entry turns NoPass with probability 0.3, but the
                    // loop stops once Count - 1 are replaced, so at least one entry is never made
                    // NoPass here.
                    int i= 0;
                    for (int j= 0; j<AllShapes[playerShape].Count; j++)
                    {                      
                    if (i==AllShapes[playerShape].Count-1)
                       break;
                    if(random.NextDouble() > 0.7)
                    {
                        AllShapes[playerShape][j] = Shape.NoPass;
                        i++;
                    }
                    }
                }
                // The chosen slot may hold a NoPass or another shape, which is then overwritten.
                if (forcePlayerShape && !Shapes.Contains(playerShape)) 
                
                {
                    // force playerShape to be visibile in currWall
                    Shapes[random.Next(0,Shapes.Count)]= playerShape;
                }
                if (forcePlayerShape && !AllShapes[playerShape].Contains(playerShape))
                {
                    // force playerShape to be visibile in nextWall
                    AllShapes[playerShape][random.Next(0, Shapes.Count)] = playerShape;
                }
                              
            }
            Shapes = AllShapes[playerShape];
        }

        public void HideShapes(Shape playerShape)
        {
            var figures = transform.GetComponentsInChildren<FigureController>();
            foreach (var figure in figures)
            {
                var sprite = figure.GetComponent<tk2dSprite>();
                // E.g. player Circle on [Square, Circle, NoPass] shows HiddenWall, Circle and the
                // unchanged NoPass sprite.
                if (figure.FigureShape != playerShape)
                {
                    if (figure.FigureShape != Shape.NoPass)
                    {
                        sprite.SetSprite("HiddenWall");
                    }
                }
                else
                {
                    sprite.SetSprite(playerShape.ToString());
                }
            }
        }

        public void SpawnShapes()
        {
            RemoveChildrenFigures();

            if (Shapes.Count == 0)
            {
                if (player == null)
                {
                    player = FindObjectOfType<PlayerController>();
                }
                ChangeShapes(player.PlayerShape, false);
            }
            var lanesNo = new List<int>();

            // Find the indexes of the lanes that will survive the reduction,
            // using a list becomes easy to remove randomly (yay :)
            for (int i = 0; i < gameScript.Lanes.Count; i++)
            {
                lanesNo.Add(i);
            }
            // Removes Lanes.Count - Shapes.Count random lanes, leaving one per shape in ascending
            // order: with 4 lanes and 2 shapes the rest might be [1, 3], so the first shape goes
            // to lane 1.
            for (int i = 0; i < gameScript.Lanes.Count - Shapes.Count; i++)
            {
                lanesNo.RemoveAt(random.Next(0, lanesNo.Count));
            }
            
            // Add the figures
            var index = 0;
            foreach (var shape in Shapes)
            {
                var lane = lanesNo[index++];
                var figure = (FigureController) Instantiate(FigurePrefab, new Vector3(transform.position.x, gameScript.Lanes[lane], 0), Quaternion.identity);
                figure.Lane = lane;
                figure.FigureShape = shape;
                // Parenting makes figures scroll with the wall and lets RemoveChildrenFigures
                // clear them.
                figure.transform.parent = transform;
                var sprite = figure.GetComponent<tk2dSprite>();
                sprite.SetSprite(shape.ToString());
            }

            // Masks the new figures at once for the player's current shape.
            HideShapes(player.PlayerShape);
        }

        private void RemoveChildrenFigures()
        {
            // Destroys every child GameObject of the wall, figure or not.
            List<GameObject> children = new List<GameObject>();
            foreach (Transform child in transform) children.Add(child.gameObject);
            children.ForEach(child =>
            {
                Destroy(child);
            });
        }


    }
}
