// Stand-in for the Unity engine (namespace UnityEngine). Unity is not rebuilt: this holds only the
// members that main.cs, Initlist, pai and the start in example/ call, with Unity's names. Objects,
// components and their tree are plain objects, time is a virtual clock that the start steps once a
// frame, nothing is drawn and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Copies the whole object tree of original, with a copy of each component, and puts the
        /// copy under parent, last.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = original.copy();
            copy.transform.parent = parent;
            return copy;
        }

        public static void DestroyImmediate(Object obj)
        {
            ((GameObject)obj).transform.parent = null;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject copy()
        {
            GameObject go = new GameObject(name);
            go.active = active;
            go.transform.localPosition = transform.localPosition;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                Component clone = component.clone();
                clone.gameObject = go;
                go.components.Add(clone);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.copy().transform.parent = go.transform;
            }
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Calls the method of that name, private ones too, on this object's MonoBehaviours, as
        /// the engine calls Start and Update.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.call(methodName, null);
            }
        }

        internal Component clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentnode;

        public Transform parent
        {
            get => parentnode;
            set
            {
                parentnode?.children.Remove(this);
                parentnode = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Vector3 localPosition { get; set; }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal int stops;

        public void Invoke(string methodName, float time)
        {
            Clock.wait(this, false, time, null, () => call(methodName, null));
        }

        public void StartCoroutine(string methodName, object value)
        {
            Clock.run(this, (IEnumerator)call(methodName, new[] { value }));
        }

        public void StartCoroutine(string methodName)
        {
            Clock.run(this, (IEnumerator)call(methodName, null));
        }

        public void StopAllCoroutines()
        {
            stops++;
            Clock.stop(this);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        internal object call(string methodName, object[] arguments)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(this, arguments);
        }
    }

    /// <summary>
    /// The virtual clock (no Unity name: the engine's own loop). The start calls step once a frame:
    /// WaitUntil routines whose condition holds resume, then time jumps to the next due Invoke or
    /// coroutine and everything due then runs in time order. Nothing waits on the wall clock.
    /// </summary>
    public static class Clock
    {
        class Waiting
        {
            public MonoBehaviour owner;
            public bool coroutine;
            public float due;
            public long order;
            public Func<bool> until;
            public Action fire;
        }

        static List<Waiting> waiting = new List<Waiting>();
        static float now;
        static long count;

        /// <summary>
        /// True while anything ran or still waits on time, so the start runs another frame.
        /// </summary>
        public static bool step()
        {
            bool worked = false;
            foreach (Waiting item in waiting.Where(w => w.until != null).ToList())
            {
                if (waiting.Contains(item) && item.until())
                {
                    waiting.Remove(item);
                    item.fire();
                    worked = true;
                }
            }
            List<Waiting> timed = waiting.Where(w => w.until == null).ToList();
            if (timed.Count > 0)
            {
                now = Math.Max(now, timed.Min(w => w.due));
                foreach (Waiting item in timed.Where(w => w.due <= now).OrderBy(w => w.due).ThenBy(w => w.order))
                {
                    if (waiting.Remove(item))
                    {
                        item.fire();
                    }
                }
                worked = true;
            }
            return worked;
        }

        /// <summary>
        /// Drops all that waits, as loading a new scene ends the old one's objects.
        /// </summary>
        public static void clear()
        {
            waiting.Clear();
        }

        internal static void wait(MonoBehaviour owner, bool coroutine, float seconds, Func<bool> until, Action fire)
        {
            waiting.Add(new Waiting { owner = owner, coroutine = coroutine, due = now + seconds, order = count++, until = until, fire = fire });
        }

        internal static void stop(MonoBehaviour owner)
        {
            waiting.RemoveAll(w => w.owner == owner && w.coroutine);
        }

        /// <summary>
        /// Runs a coroutine up to its next yield and books its resumption, unless
        /// StopAllCoroutines was called meanwhile.
        /// </summary>
        internal static void run(MonoBehaviour owner, IEnumerator routine)
        {
            int stops = owner.stops;
            if (!routine.MoveNext() || owner.stops != stops)
            {
                return;
            }
            Action resume = () => run(owner, routine);
            switch (routine.Current)
            {
                case WaitForSeconds seconds:
                    wait(owner, true, seconds.seconds, null, resume);
                    break;
                case WaitUntil condition:
                    wait(owner, true, 0, condition.predicate, resume);
                    break;
                default:
                    wait(owner, true, 0, null, resume);
                    break;
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitUntil
    {
        internal Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// max is exclusive; min when the two are equal.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        public static int RandomRange(int min, int max)
        {
            return Range(min, max);
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    public struct Vector2
    {
        public float x, y;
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

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum KeyCode
    {
        A
    }

    public static class Input
    {
        /// <summary>
        /// The key that the start presses for the current frame (no Unity name: the keyboard).
        /// </summary>
        public static KeyCode? pressed;

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed == key;
        }
    }

    /// <summary>
    /// Kept through ES3 in the file "playerprefs" of the save folder, so values last from run to run.
    /// </summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key)
        {
            return ES3.KeyExists(key, "playerprefs") ? ES3.Load<int>(key, "playerprefs") : 0;
        }

        public static void SetInt(string key, int value)
        {
            ES3.Save(key, value, "playerprefs");
        }
    }

    /// <summary>
    /// Renderer stand-in: writes a blank one-pixel placeholder PNG at the path.
    /// </summary>
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC"));
        }
    }

    /// <summary>
    /// Sound device stand-in: plays nothing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/NAME.json beside the program; the build copies src/Resources there.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            return (T)(Object)new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json")));
        }
    }
}
