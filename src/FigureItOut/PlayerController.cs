/*
 * Drives the player: each frame it slides the player right, eases it toward a target lane Y chosen
 * with the Vertical axis, and lets keys or shape buttons cycle its shape among the level's
 * available shapes. Trigger callbacks score a figure whose shape matches, grant that lane's
 * power-up or cost a life, and apply score tokens by their sprite name. Lives gate input, scoring,
 * collisions and the once-per-second score tick. Shape changes redraw the body and eyes and tell
 * every visible wall which figures to hide, and coroutines end timed effects such as labels,
 * flashes and invisibility.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace FigureItOut
{
    public class PlayerController : MonoBehaviour
    {
        public int HorizontalSpeed;
        public int VerticalSpeed = 30;
        public int Lives = 3;
        public Shape PlayerShape = Shape.Square;

        private int currLane = 1;
        private int score;
        
        private bool isInvisible;
        private bool isMoving;
        /// <summary>
        /// True from entering a Shape trigger until leaving one; lane and shape changes are blocked
        /// meanwhile.
        /// </summary>
        private bool isOnWall;
        private bool collected;

        /// <summary>
        /// Index of the lane being moved to, used for both gameScript.Lanes and the sorted lanes
        /// array; stepped by one per Vertical release.
        /// </summary>
        private int destLane;
        private float destY;
        private GameScript gameScript;
        private Transform cube;
        private Level level;
        private tk2dSprite sprite;
        private tk2dSpriteAnimator animator;
        private tk2dSprite eyesSprite;
        private LaneController[] lanes;
        private GUIText damageText;
        private GUIText powerUpLabel;
        private GUIText scoreLabel;
        private CameraScript cameraScript;
        private int wallCount;
        /// <summary>
        /// Suffix for the eyes sprite name, set from the remaining lives in TakeDamage.
        /// </summary>
        private string eyesString;
        public int Score
        {
            get
            {
                return score;
            }
            // Setting Score also refreshes the label, so it needs Start to have found ScoreLabel
            // first.
            set
            {
                score = value;
                scoreLabel.text = "Score: " + value.ToString();

            }
        }

        void Start()
        {
            destLane = currLane;
            wallCount = 0;
            eyesString = "Eyes";
            gameScript = FindObjectOfType<GameScript>();
            level = FindObjectOfType<Level>();
            lanes = FindObjectsOfType<LaneController>();
            // Sorted by Id so that lanes[destLane] picks the lane controller in Id order.
            System.Array.Sort(lanes,
                (t1, t2) => t1.Id.CompareTo(t2.Id));
            sprite = GetComponent<tk2dSprite>();
            animator = GetComponent<tk2dSpriteAnimator>();
            sprite.SetSprite(PlayerShape.ToString());
            cameraScript = FindObjectOfType<CameraScript>();

            UpdateEyes();
            // The Cube object is hidden while the Invisible power-up lasts.
            cube = FindObjectsOfType<Transform>().First(s => s.name == "Cube");
            var textualElems = FindObjectsOfType<GUIText>();
            damageText = textualElems.First(text => text.name == "DamageLabel");
            powerUpLabel = textualElems.First(text => text.name == "PowerUpLabel");
            scoreLabel = textualElems.First(text => text.name == "ScoreLabel");
            StartCoroutine(CountPoints());
        }

        IEnumerator CountPoints()
        {
            // Adds one point at once and then one per second; the loop ends at the first check
            // after Lives reaches zero.
            while (Lives > 0)
            {
                Score++;
                yield return new WaitForSeconds(1.0f);
            }
        }
        /// <summary>
        /// Finds the PlayerEyes sprite anew on each call and builds its name from the shape and
        /// eyesString, e.g. Square with Eyes gives SquareEyes; with no lives left the prefix is
        /// Eyes, giving EyesDead after death.
        /// </summary>
        void UpdateEyes()
        {
            eyesSprite = FindObjectsOfType<tk2dSprite>().First(s => s.name == "PlayerEyes");
            if (Lives > 0)
            {
                eyesSprite.SetSprite(PlayerShape.ToString() + eyesString);
            }
            else
            {
                eyesSprite.SetSprite("Eyes" + eyesString);
            }
        }

        void Update()
        { 
            HandleMoving();
            // Movement keeps running after death, but shape changes and the speed-up key need
            // lives, and shape changes are also blocked inside a wall.
            if (Lives > 0)
            {
                if (!isOnWall)
                {
                    HandleChangeShape();
                }
                if (Input.GetKey("right"))
                {
                    // Called on every frame the key is held, each time passing a target 5 above
                    // the current WallSpeed.
                    level.ChangeSpeed(1.0f, level.WallSpeed + 5.0f);
                }
            }
        }

        private void HandleMoving()
        {
            var position = transform.position;
            // Lerp clamps its factor to 0..1, so the step is HorizontalSpeed*dt times that factor:
            // with HorizontalSpeed 5 and dt 0.02 the target is 0.1 ahead and the factor 0.1,
            // moving 0.01.
            position = Vector3.Lerp(position, position + Vector3.right*HorizontalSpeed*Time.deltaTime, HorizontalSpeed*Time.deltaTime);
            // GetButtonUp fires once per release, so each release steps one lane; destLane rather
            // than currLane is stepped, so a press while still moving chains from the pending
            // target.
            if (!isOnWall & Lives > 0 && Input.GetButtonUp("Vertical"))
            {
                var dirVerti = Input.GetAxis("Vertical");
                if (dirVerti > 0)
                {
                    isMoving = true;
                    // A positive axis lowers the lane index and a negative one raises it; Clamp
                    // keeps it within gameScript.Lanes, so at index 0 pressing up again stays at
                    // 0.
                    destLane = Mathf.Clamp(destLane -1, 0, gameScript.Lanes.Count - 1);
                    destY = gameScript.Lanes[destLane];
                }
                else if (dirVerti < 0)
                {
                    isMoving = true;
                    destLane = Mathf.Clamp(destLane +1, 0, gameScript.Lanes.Count - 1);
                    destY = gameScript.Lanes[destLane];
                }
            }

            if (isMoving)
            {
                // With VerticalSpeed 30, any frame of 1/30 s or longer gives a factor of 1 and
                // lands exactly on destY; shorter frames close that share of the remaining gap.
                position = Vector3.Lerp(position, new Vector3(position.x, destY, position.z), VerticalSpeed * Time.deltaTime);
                if (destY == position.y)
                {
                    currLane = destLane;
                    isMoving = false;
                }
            }
            transform.position = position;
        }

        private void HandleChangeShape()
        {
            if (Input.GetKeyUp("d"))
            {
                // Cycles forward with wrap-around: with three shapes, index 2 becomes 3 % 3 = 0.
                // If the current shape is not available, FindIndex gives -1 and the result is
                // index 0.
                var currentIndex = level.AvailableShapes.FindIndex(shape => shape == PlayerShape);
                currentIndex++;
                currentIndex %= level.AvailableShapes.Count;
                ChangeShape(level.AvailableShapes[currentIndex]);
            }
            else if (Input.GetKeyUp("a"))
            {
                var currentIndex = level.AvailableShapes.FindIndex(shape => shape == PlayerShape);
                currentIndex--;
                // Wraps backward: index 0 becomes -1 and then Count - 1; a missing shape gives -2
                // and wraps the same way.
                if (currentIndex < 0)
                {
                    currentIndex = level.AvailableShapes.Count - 1;
                }
                ChangeShape(level.AvailableShapes[currentIndex]);
            }
            else
            {
                // Each Shape name doubles as an input button name; only shapes the level offers
                // are checked, and the first released one wins.
                var values = Enum.GetNames(typeof(Shape));
                foreach (string v in values)
                {
                    if (!level.AvailableShapes.Contains((Shape)Enum.Parse(typeof(Shape), v)))
                    {
                        continue;
                    }
                    if (Input.GetButtonUp(v))
                    {
                        ChangeShape((Shape)Enum.Parse(typeof(Shape), v));
                        break;
                    }
                }
            }
        }
    
        void OnTriggerEnter(Collider colider)
        {

            if (colider.gameObject.tag == "Shape" && Lives > 0)
            {
                var figure = colider.gameObject.GetComponent<FigureController>();
                // A matching figure scores 10 and grants the power-up stored on the target lane,
                // which is then cleared so it is granted once.
                if (figure.FigureShape == PlayerShape)
                    {
                        Score += 10;
                        HandlePowerUp(lanes[destLane].CurrentPowerUp);
                        lanes[destLane].CurrentPowerUp = PowerUp.None;
                    }
                
                else if(!isInvisible)
                {
                    TakeDamage();
                }
                isOnWall = true;
            }
            else if (colider.gameObject.tag == "Power" && Lives > 0)
            {
                // Tokens are told apart by their current sprite name; any other name still
                // destroys the token, with no effect.
                String spriteName = colider.GetComponent<tk2dSprite>().CurrentSprite.name;
                if (spriteName == "-10")
                {
                    Score -= 10;
                }
                else if (spriteName == "10")
                {
                    Score += 10;
                }
                else if (spriteName == "100")
                {
                    Score += 100;
                }
                else if (spriteName == "-100")
                {
                    Score -= 100;
                }
                else if (spriteName == "yea")
                {
                    var clip = Resources.Load("yea") as AudioClip;
                    var src = gameObject.GetComponent<AudioSource>();
                    src.clip = clip;
                    src.Play();
                }

                Destroy(colider.gameObject);
            }
        }

        void OnTriggerExit(Collider colider)
        {

            if (colider.gameObject.tag == "Shape" && Lives > 0)
            {
                wallCount += 1;
                // On every fifth Shape trigger left, e.g. the 5th and 10th, the Flash element
                // shows for 0.05 s and a random available shape is forced; Random.Range with ints
                // excludes the upper bound.
                if ((wallCount % 5) == 0)
                {
                    var flash = FindObjectsOfType<Transform>().First(item => item.name == "Flash");
                    flash.renderer.enabled = true;
                    StartCoroutine(ElemTimeout(flash, 0.05f));
                    ChangeShape(level.AvailableShapes[UnityEngine.Random.Range(0, level.AvailableShapes.Count)]);
                }
                isOnWall = false;
            }
        }

        /// <summary>
        /// While invisible the body sprite is left alone and InvisibleDelay later redraws it from
        /// PlayerShape; every visible wall then re-hides its figures for the new shape.
        /// </summary>
        public void ChangeShape(Shape targetShape)
        {
            PlayerShape = targetShape;
            if (!isInvisible)
            {
                sprite.SetSprite(PlayerShape.ToString());
            }
            UpdateEyes();

            foreach (var wallC in gameScript.CurrentLevel.VisibleWalls)
            {
                wallC.HideShapes(PlayerShape);
            }
           
        }

        public void TakeDamage()
        {
            AudioClip clip;
            // The clip is chosen from lives before the loss: 3 or more picks suffix 1, 2 picks 2,
            // fewer picks 3, e.g. Square2.
            if (Lives >= 3)
            {
                clip = Resources.Load(PlayerShape.ToString() + "1") as AudioClip;
            }
            else if (Lives == 2)
            {
                clip = Resources.Load(PlayerShape.ToString() + "2") as AudioClip;
            }
            else
            {
                clip = Resources.Load(PlayerShape.ToString() + "3") as AudioClip;
            }
            var src = gameObject.GetComponent<AudioSource>();
            src.clip = clip;
            src.Play();
            Lives--;
            // After the loss the suffix follows the new count: 3 to 2 gives Limo, 2 to 1 and 1 to
            // 0 give Teeth, and death then overrides it with Dead.
            if (Lives >= 3)
            {
                eyesString = "Eyes";
            }
            else if (Lives == 2)
            {
                eyesString = "Limo";
            }
            else 
            {
                eyesString = "Teeth";
            }
            damageText.enabled = true;
            StartCoroutine(DamageTimeout());
            // At zero lives the body shows the Dead sprite for the current shape, and UpdateEyes,
            // seeing no lives, uses EyesDead.
            if (Lives <= 0)
            {
                sprite.SetSprite(PlayerShape.ToString() + "Dead");
                eyesString = "Dead";
                UpdateEyes();
            }
            UpdateEyes();
        }

        IEnumerator DamageTimeout()
        {
            yield return new WaitForSeconds(1.5f);
            damageText.enabled = false;
        }

        private void HandlePowerUp(PowerUp powerUp)
        {
            // Slow and Fast pass ChangeSpeed a target 3 below or 5 above the current WallSpeed;
            // Life adds one life with no upper limit.
            switch (powerUp)
            {
                case PowerUp.None:
                    break;
                case PowerUp.Life:
                    Lives++;
                    DisplayPowerUpLabel(powerUp);
                    break;
                case PowerUp.Slow:
                    level.ChangeSpeed(3.0f, level.WallSpeed - 3.0f);
                    DisplayPowerUpLabel(powerUp);
                    break;
                case PowerUp.Invisible:
                    // For 5 s the cube and eyes are hidden and the body animation plays, and
                    // wrong-shape figures cause no damage.
                    isInvisible = true;
                    cameraScript.EnableMindfuck = true;
                    cube.renderer.enabled = false;
                    animator.Play();
                    eyesSprite.renderer.enabled = false;
                    StartCoroutine(InvisibleDelay(5.0f));
                    DisplayPowerUpLabel(powerUp);
                    break;
                case PowerUp.Fast:
                    level.ChangeSpeed(3.0f, level.WallSpeed + 5.0f);
                    DisplayPowerUpLabel(powerUp);
                    break;

            }
        }

        /// <summary>
        /// Undoes the Invisible effects; each pickup starts its own timer, so the first one to
        /// finish ends invisibility.
        /// </summary>
        IEnumerator InvisibleDelay(float delaySec)
        {
            yield return new WaitForSeconds(delaySec);
            isInvisible = false;
            animator.StopAndResetFrame();
            eyesSprite.renderer.enabled = true;
            sprite.SetSprite(PlayerShape.ToString());
            cube.renderer.enabled = true;
            cameraScript.EnableMindfuck = false;
        }

        /// <summary>
        /// Shows the enum name for 1.5 s; each call starts its own timer, so an earlier timer can
        /// hide a label shown by a later call.
        /// </summary>
        private void DisplayPowerUpLabel(PowerUp powerUp)
        {
            powerUpLabel.text = System.Enum.GetName(typeof(PowerUp), powerUp);
            powerUpLabel.enabled = true;
            StartCoroutine(PowerUpLabelTimeout());
        }

        IEnumerator PowerUpLabelTimeout()
        {
            yield return new WaitForSeconds(1.5f);
            powerUpLabel.enabled = false;
        }
        /// <summary>
        /// The parameter hides the component's own transform, so this disables the given element's
        /// renderer, not the player's.
        /// </summary>
        IEnumerator ElemTimeout(Transform transform, float timeout)
        {
            yield return new WaitForSeconds(timeout);
            transform.renderer.enabled = false;
        }
    }
}
