// Stand-in for Unity's engine (UnityEngine), which cannot run here: only the types and members the
// game's scripts, the example and the tests call. GameObjects hold components and a Transform tree;
// Awake runs as Unity runs it, and the host (example/) sends Update and input messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Unity names the copy after the original with (Clone) added and wakes an active copy at
        /// once; here the name is unchanged and Awake waits until the copy gets a parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            return original.Clone();
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unlike Unity, no OnEnable or OnDisable is called here; only the first activation runs
        /// Awake.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was)
                Wake();
        }

        // Awake, once, for every component of this object and its active children, when it is active in the hierarchy.
        internal void Wake()
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in components.ToArray())
                c.Wake();
            foreach (Transform child in transform)
                child.gameObject.Wake();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
                c.Wake();
            return c;
        }

        /// <summary>
        /// A message no component answers is ignored here, while Unity's default logs an error for
        /// a missing receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                c.Call(methodName, value);
        }

        internal GameObject Clone()
        {
            GameObject go = new GameObject(name);
            go.active = active;
            go.transform.localPosition = transform.localPosition;
            go.transform.localScale = transform.localScale;
            go.transform.eulerAngles = transform.eulerAngles;
            foreach (Component c in components)
                go.components.Add(c.Clone(go));
            foreach (Transform child in transform)
                child.gameObject.Clone().transform.parent = go.transform;
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        bool awake;

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal void Wake()
        {
            if (awake)
                return;
            awake = true;
            Call("Awake", null);
        }

        internal void Call(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (method != null)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        internal Component Clone(GameObject go)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = go;
            c.awake = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTf;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentTf; }
            // Unity keeps the world position when the parent changes; this setter keeps
            // localPosition instead.
            set
            {
                if (parentTf != null)
                    parentTf.children.Remove(this);
                parentTf = value;
                if (value != null)
                    value.children.Add(this);
                gameObject.Wake();
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here; Unity applies both when turning a local
            // position into a world one.
            get { return parentTf == null ? localPosition : parentTf.position + localPosition; }
            set { localPosition = parentTf == null ? value : value - parentTf.position; }
        }

        public Transform Find(string path)
        {
            Transform tf = this;
            foreach (string name in path.Split('/'))
            {
                tf = tf.children.Find(c => c.name == name);
                if (tf == null)
                    return null;
            }
            return tf;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta)
                return target;
            float k = maxDistanceDelta / distance;
            Vector3 d = target - current;
            return current + new Vector3(d.x * k, d.y * k, d.z * k);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    }

    public static class Time
    {
        public static float deltaTime;   // set by the host for each frame
    }

    public enum KeyCode { A, D, S, W }

    public static class Input
    {
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();   // set by the host

        public static bool GetKey(KeyCode key) { return heldKeys.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            if (quitting != null)
                quitting();
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class AudioSource : Behaviour
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        // Reads Resources/<path>.* beside the running assembly; null when there is none.
        public static T Load<T>(string path) where T : Object
        {
            string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*");
            return files.Length == 0 ? null : new TextAsset(File.ReadAllText(files[0])) as T;
        }
    }
}
