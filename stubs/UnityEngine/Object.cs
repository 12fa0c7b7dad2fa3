// Stand-in for the game engine's object model (no engine can be had here): scene objects, their
// components and behaviours, kept by Runner and run headless, with nothing rendered.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// The components of the scene's live objects, in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Runner.Objects.SelectMany(gameObject => gameObject.components.OfType<T>()).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Clones the original's object, with its components and children, into the scene and
        /// returns the clone's component of the original's type.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var component = (Component)original;
            var clone = Clone(component.gameObject);
            clone.transform.position = position;
            return clone.components[component.gameObject.components.IndexOf(component)];
        }

        private static GameObject Clone(GameObject original)
        {
            var clone = new GameObject(original.name);
            clone.tag = original.tag;
            clone.transform.position = original.transform.position;
            // The first component is the object's own Transform, which the clone already has.
            foreach (var component in original.components.Skip(1))
            {
                component.CopyTo(clone);
            }
            foreach (Transform child in original.transform)
            {
                Clone(child.gameObject).transform.parent = clone.transform;
            }
            return clone;
        }

        /// <summary>
        /// Removes the object and its children at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Runner.Doomed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Runner.Objects.Add(this);
        }

        public Transform transform { get; private set; }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public Renderer renderer { get { return gameObject.renderer; } }

        public Camera camera { get { return GetComponent<Camera>(); } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// The components of this object and of all objects below it.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return transform.Below().SelectMany(below => below.gameObject.components.OfType<T>()).ToArray();
        }

        internal void CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            owner.components.Add(copy);
        }

        /// <summary>
        /// What the component shows on the printed screen, or null.
        /// </summary>
        internal virtual string Shows()
        {
            return null;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine to its first yield now; Runner resumes it in later frames.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Runner.StartCoroutine(this, routine);
        }

        /// <summary>
        /// Calls the message method of that name, public or private, if the behaviour has one.
        /// </summary>
        internal void Send(string message, params object[] args)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A world position; children move with their parent.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Vector3 worldPosition;
        private Transform parentTransform;

        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                var offset = value - worldPosition;
                worldPosition = value;
                foreach (var child in children)
                {
                    child.position += offset;
                }
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        internal IEnumerable<Transform> Below()
        {
            return new[] { this }.Concat(children.SelectMany(child => child.Below()));
        }
    }
}
