// A plain stand-in for the engine's objects, components and sound, not the engine.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : System.Attribute
    {
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // False for null and for an object that has left the scene.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        // Copies a game object and its components into the running scene; fields that point at
        // the original or its parts point at the copy.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.components.Clear();
            var map = new Dictionary<Object, Object> { [source] = copy };
            foreach (Component c in source.components)
            {
                var clone = (Component)c.MemberwiseClone();
                map[c] = clone;
                copy.components.Add(clone);
                if (clone is MonoBehaviour m)
                {
                    m.started = false;
                }
            }
            foreach (Component c in copy.components)
            {
                for (System.Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object to))
                        {
                            f.SetValue(c, to);
                        }
                    }
                }
            }
            copy.transform.parent = null;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Add(copy);
            return copy as T;
        }

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object o)
        {
            Host.destroying.Add(o);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;

        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        public void StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
    }

    // Position and Y rotation; a child keeps its offset from its parent and turns with it.
    public class Transform : Component
    {
        private Transform parentTransform;
        private Vector3 localPosition;
        private Vector3 localEuler;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position, e = eulerAngles;
                parentTransform = value;
                position = p;
                eulerAngles = e;
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.TransformDirection(localPosition);
            set => localPosition = parentTransform == null ? value : Vector3.TurnY(value - parentTransform.position, -parentTransform.eulerAngles.y);
        }

        public Vector3 eulerAngles
        {
            get => parentTransform == null ? localEuler : parentTransform.eulerAngles + localEuler;
            set => localEuler = parentTransform == null ? value : value - parentTransform.eulerAngles;
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
        }

        public Vector3 TransformDirection(Vector3 direction) => Vector3.TurnY(direction, eulerAngles.y);
    }

    // There is no picture: only which way the sprite faces.
    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    // A named blank placeholder: there is no sound data.
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    // There is no speaker: playing a clip writes a line naming it.
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("[sound] " + clip.name);
    }
}

namespace UnityEngine.UI
{
    // A bar's value, kept within minValue..maxValue; there is no drawing.
    public class Slider : Component
    {
        private float min;
        private float max = 1;
        private float current;

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = System.Math.Max(min, System.Math.Min(value, max)); }
    }
}
