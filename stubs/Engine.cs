// Stand-in for the Unity engine: the members that the game scripts call, in the engine's namespace,
// and for the host alone Engine.Frame, one frame of the engine's loop, and Engine.Reset for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        internal static Queue<string[]> messages = new Queue<string[]>();

        public static void Frame(float seconds)
        {
            Time.realtimeSinceStartup += seconds;
            Time.unscaledDeltaTime = seconds;
            Time.time += seconds * Time.timeScale;
            while (messages.Count > 0)
            {
                string[] message = messages.Dequeue();
                GameObject.Find(message[0])?.SendMessage(message[1], message[2]);
            }
            // Unity also sends Start, OnEnable, LateUpdate and other messages and may run
            // FixedUpdate zero or several times per frame; this loop sends only FixedUpdate then
            // Update, once each, to active objects.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
                coroutine.Step();
            coroutines.RemoveAll(coroutine => coroutine.done);
            foreach (var call in invokes.Where(call => call.Item3 <= Time.time).ToArray())
            {
                invokes.Remove(call);
                Message(call.Item1, call.Item2, null);
            }
        }

        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToArray())
                Object.Destroy(gameObject);
            coroutines.Clear();
            invokes.Clear();
            messages.Clear();
            PlayerPrefs.values.Clear();
            Time.time = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
        }

        static void Broadcast(string method)
        {
            foreach (GameObject gameObject in objects.ToArray())
                if (gameObject.activeInHierarchy)
                    gameObject.SendMessage(method);
        }

        internal static void Message(Component target, string method, object value)
        {
            MethodInfo found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found != null && !target.destroyed)
                found.Invoke(target, found.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Unity keeps the target alive across scene loads; this stub has no scenes and does
        /// nothing.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Unity destroys the object after the current Update loop and sends OnDestroy; this stub
        /// marks it and its components destroyed at once and sends nothing.
        /// </summary>
        public static void Destroy(Object target)
        {
            target.destroyed = true;
            if (target is GameObject gameObject)
            {
                Engine.objects.Remove(gameObject);
                gameObject.components.ForEach(component => component.destroyed = true);
                foreach (Transform child in gameObject.transform.children.ToArray())
                    Destroy(child.gameObject);
            }
            else if (target is Component component)
                component.gameObject.components.Remove(component);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(gameObject => gameObject.activeInHierarchy).SelectMany(gameObject => gameObject.components).OfType<T>().FirstOrDefault();
        }

        public static bool operator ==(Object a, Object b)
        {
            return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            if (component is Transform replacement)
            {
                replacement.parent = transform.parent;
                transform.parent = null;
                transform = replacement;
            }
            else
            {
                components.Add(component);
                if (activeInHierarchy)
                    component.Wake();
            }
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Unity also wakes components on children that become active in the hierarchy; this
            // stub wakes only this object's own components.
            if (activeInHierarchy)
                foreach (Component component in components.ToArray())
                    component.Wake();
        }

        /// <summary>
        /// Unity by default logs an error when no component has the method; here such a call is
        /// skipped silently.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
                Engine.Message(component, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        bool awoken;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            transform.Collect(found, includeInactive);
            return found.ToArray();
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Message(this, "Awake", null);
            }
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void Translate(Vector3 translation)
        {
            position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
        }

        internal void Collect<T>(List<T> found, bool includeInactive)
        {
            if (includeInactive || gameObject.activeSelf)
            {
                found.AddRange(gameObject.components.OfType<T>());
                children.ForEach(child => child.Collect(found, includeInactive));
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Canvas : Component
    {
        /// <summary>
        /// In Unity a canvas scaler sets the scale factor from the screen; here it stays 1 unless
        /// code sets it.
        /// </summary>
        public float scaleFactor = 1;
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            coroutine.Step();
            if (!coroutine.done)
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time));
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal bool done;

        internal void Step()
        {
            // Unity also waits on yield instructions such as timed waits; here only an unfinished
            // yielded Coroutine holds the routine back, and anything else resumes it on the next
            // frame.
            if (!(routine.Current is Coroutine waited && !waited.done))
                done = !routine.MoveNext();
        }
    }

    public class Material : Object
    {
    }

    public class Mesh : Object
    {
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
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
    }

    public static class Mathf
    {
        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }
    }

    public static class Time
    {
        public static float time, unscaledDeltaTime, realtimeSinceStartup, timeScale = 1;
    }

    public static class Screen
    {
        public static int width, height;
        public static float dpi;
    }

    public enum ScreenOrientation
    {
        Unknown,
        Portrait,
        LandscapeLeft
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity saves these to disk and also stores floats and strings; here only ints live, in
        /// memory, until Engine.Reset clears them.
        /// </summary>
        internal static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height = 8)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly Type type;
        readonly object target;

        internal AndroidJavaObject(Type type, object target)
        {
            this.type = type;
            this.target = target;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            // Unity's Java bridge matches a method by its signature; this stub takes the first C#
            // method with the same name and argument count and throws if there is none.
            MethodInfo method = type.GetMethods().First(found => found.Name == methodName && found.GetParameters().Length == args.Length);
            object[] targets = args.Select(arg => arg is AndroidJavaObject wrapped ? wrapped.target : arg).ToArray();
            Debug.Log(type.FullName + "." + methodName + "(" + string.Join(", ", targets) + ")");
            return Wrap<T>(method.Invoke(target, targets));
        }

        protected static T Wrap<T>(object value)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value.GetType(), value) : (T)value;
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(typeof(AndroidJavaClass).Assembly.GetType(className, true), null)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Call<T>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Wrap<T>(type.GetField(fieldName).GetValue(null));
        }
    }
}

namespace UnityEngine.UI
{
    internal class Placeholder
    {
    }
}
