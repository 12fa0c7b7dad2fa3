// Stand-in for the game engine's built-in components and assets: they hold what the scripts set
// and tell Runner's printed screen what they show; nothing is drawn or heard.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override string Shows()
        {
            return enabled ? "colour " + material.color : "hidden";
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor = Color.black;

        internal override string Shows()
        {
            return "background " + backgroundColor;
        }
    }

    /// <summary>
    /// A 1 x 1 x 1 box around its transform's position; Runner tells the behaviours when two
    /// begin or stop to overlap.
    /// </summary>
    public class Collider : Component
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        private AudioClip playing;

        public void Play()
        {
            playing = clip;
        }

        internal override string Shows()
        {
            return playing == null ? null : "plays " + playing.name;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// A blank picture.
    /// </summary>
    public class Texture : Object
    {
    }

    public static class Resources
    {
        /// <summary>
        /// The only resources are sounds: a blank clip named after the path.
        /// </summary>
        public static Object Load(string path)
        {
            return new AudioClip { name = path };
        }
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;

        internal override string Shows()
        {
            return enabled ? "text \"" + text + "\"" : null;
        }
    }
}
