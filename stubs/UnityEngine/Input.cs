// Stand-in for the game engine's input, immediate-mode GUI and application control: Runner sets
// the keys and the click of each frame from the typed commands and prints the GUI controls drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly HashSet<string> released = new HashSet<string>();
        internal static Vector3? click;

        public static bool GetKey(string key)
        {
            return held.Contains(key);
        }

        /// <summary>
        /// True in the frame in which the key is released.
        /// </summary>
        public static bool GetKeyUp(string key)
        {
            return released.Contains(key);
        }

        /// <summary>
        /// "Vertical" is the keys up and down; any other button is the key of its own name.
        /// </summary>
        public static bool GetButtonUp(string buttonName)
        {
            return buttonName == "Vertical" ? GetKeyUp("up") || GetKeyUp("down") : GetKeyUp(buttonName);
        }

        /// <summary>
        /// "Vertical": +1 for up, -1 for down, while held and in the frame of its release.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName != "Vertical")
            {
                return 0;
            }
            return GetKey("up") || GetKeyUp("up") ? 1 : GetKey("down") || GetKeyUp("down") ? -1 : 0;
        }
    }

    public class GUIStyle
    {
        public string name = string.Empty;
    }

    /// <summary>
    /// Controls in screen pixels from the top left; a button answers a click inside its rect.
    /// </summary>
    public static class GUI
    {
        public static void Box(Rect position, string text, GUIStyle style)
        {
            Draw("Box", position, style);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Draw("Button", position, style);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            return Draw("Button", position, style);
        }

        private static bool Draw(string kind, Rect position, GUIStyle style)
        {
            Runner.Controls.Add(kind + " " + style.name + " " + position);
            var point = Input.click.GetValueOrDefault();
            return Input.click.HasValue && point.x >= position.xMin && point.x < position.xMax
                && point.y >= position.yMin && point.y < position.yMax;
        }
    }

    public static class Application
    {
        /// <summary>
        /// At the end of the frame the scene is emptied and the named scene is built.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Runner.PendingLevel = name;
        }

        public static void Quit()
        {
            Runner.Quitting = true;
        }
    }
}
