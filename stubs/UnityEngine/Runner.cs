// Stand-in for the game engine's player: it builds the registered scenes, runs their frames in the
// engine's order, headless, and reads typed commands, printing the screen as text after each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Runner
    {
        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Steps;
            public double Due;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<GameObject> Doomed = new List<GameObject>();
        internal static readonly List<string> Controls = new List<string>();
        internal static string PendingLevel;
        internal static bool Quitting;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static string sceneName;
        private static int frame;

        private static double now { get { return frame * (double)Time.deltaTime; } }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// A new object kept out of the scene: not found, started or updated, only cloned.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            Objects.Remove(prefab);
            return prefab;
        }

        /// <summary>
        /// Empties the scene and builds the named one, at time 0.
        /// </summary>
        public static void Load(string name)
        {
            Objects.Clear();
            Doomed.Clear();
            Controls.Clear();
            routines.Clear();
            touching.Clear();
            Quitting = false;
            PendingLevel = null;
            sceneName = name;
            frame = 0;
            scenes[name]();
        }

        /// <summary>
        /// Starts the named scene, then runs one command a line until the input ends or the game quits.
        /// </summary>
        public static void Run(string firstScene, TextReader input, TextWriter output)
        {
            Load(firstScene);
            string line;
            while ((line = input.ReadLine()) != null && Execute(line, output))
            {
            }
        }

        /// <summary>
        /// Runs one command (wait S, press K, hold K S, click X Y) and prints the screen; false once
        /// the game has quit.
        /// </summary>
        public static bool Execute(string command, TextWriter output)
        {
            var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float first;
            float second = 0;
            var numbers = words.Length > 1 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out second);
            if (words.Length == 2 && words[0] == "wait" && numbers)
            {
                Frames(second);
            }
            else if (words.Length == 2 && words[0] == "press")
            {
                Press(words[1], Time.deltaTime);
            }
            else if (words.Length == 3 && words[0] == "hold" && numbers)
            {
                Press(words[1], second);
            }
            else if (words.Length == 3 && words[0] == "click" && numbers
                     && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out first))
            {
                Input.click = new Vector3(first, second, 0);
                Frames(Time.deltaTime);
                Input.click = null;
            }
            else
            {
                output.WriteLine("Unknown command: " + command + " (wait S, press K, hold K S, click X Y)");
                return true;
            }
            Print(output);
            return !Quitting;
        }

        private static void Press(string key, float seconds)
        {
            Input.held.Add(key);
            Frames(seconds);
            Input.held.Remove(key);
            Input.released.Add(key);
            Frames(Time.deltaTime);
            Input.released.Remove(key);
        }

        private static void Frames(float seconds)
        {
            for (var count = Math.Round(seconds / Time.deltaTime); count > 0 && !Quitting; count--)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame in the engine's order: Awake, Start, Update, coroutines, triggers, OnGUI, then
        /// the destroys and a pending LoadLevel.
        /// </summary>
        private static void Frame()
        {
            frame++;
            var behaviours = Objects.SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(behaviour => !behaviour.awoken))
            {
                behaviour.awoken = true;
                behaviour.Send("Awake");
            }
            foreach (var behaviour in behaviours.Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            behaviours.ForEach(behaviour => behaviour.Send("Update"));
            foreach (var routine in routines.Where(routine => routine.Due <= now + 1e-6).ToList())
            {
                Step(routine);
            }
            Triggers();
            Controls.Clear();
            behaviours.ForEach(behaviour => behaviour.Send("OnGUI"));
            foreach (var gameObject in Doomed.SelectMany(doomed => doomed.transform.Below()).Select(below => below.gameObject).ToList())
            {
                gameObject.destroyed = true;
                gameObject.transform.parent = null;
                Objects.Remove(gameObject);
            }
            Doomed.Clear();
            routines.RemoveAll(routine => routine.Owner.gameObject.destroyed);
            touching.RemoveWhere(pair => pair.Item1.gameObject.destroyed || pair.Item2.gameObject.destroyed);
            if (PendingLevel != null)
            {
                Load(PendingLevel);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { Owner = owner, Steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        /// <summary>
        /// Runs the routine to its next yield: null resumes it in the next frame, WaitForSeconds
        /// after that many seconds of frames.
        /// </summary>
        private static void Step(Routine routine)
        {
            if (!routine.Steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            var wait = routine.Steps.Current as WaitForSeconds;
            routine.Due = now + (wait == null ? Time.deltaTime : wait.seconds);
        }

        /// <summary>
        /// Tells both objects' behaviours when two colliders begin or stop to overlap.
        /// </summary>
        private static void Triggers()
        {
            var colliders = Object.FindObjectsOfType<Collider>();
            for (var i = 0; i < colliders.Length; i++)
            {
                for (var j = i + 1; j < colliders.Length; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    var offset = pair.Item1.transform.position - pair.Item2.transform.position;
                    var overlap = Math.Abs(offset.x) < 1 && Math.Abs(offset.y) < 1 && Math.Abs(offset.z) < 1;
                    if (overlap ? touching.Add(pair) : touching.Remove(pair))
                    {
                        var message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                        Tell(pair.Item1.gameObject, message, pair.Item2);
                        Tell(pair.Item2.gameObject, message, pair.Item1);
                    }
                }
            }
        }

        private static void Tell(GameObject gameObject, string message, Collider other)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>())
            {
                behaviour.Send(message, other);
            }
        }

        /// <summary>
        /// The scene's name and time, each live object with its position and what it shows, and
        /// the GUI controls drawn in the last frame.
        /// </summary>
        private static void Print(TextWriter output)
        {
            output.WriteLine("== " + sceneName + ", " + Mathf.Text((float)now) + " s");
            foreach (var gameObject in Objects)
            {
                var shows = gameObject.components.Select(component => component.Shows()).Where(text => text != null);
                output.WriteLine(string.Join(" ", new[] { gameObject.name, gameObject.transform.position.ToString() }.Concat(shows)));
            }
            foreach (var control in Controls)
            {
                output.WriteLine(control);
            }
        }
    }
}
