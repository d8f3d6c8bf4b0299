// A plain stand-in for the Unity engine, not the engine itself: its objects, the player loop that
// sends the scripts' messages, time, PlayerPrefs, Debug, Color, Mathf and Application, with only
// the members that the game's scripts and its console start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Takes effect at once and removes the object from the engine's list, unlike Unity, which
        /// delays the actual destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                gameObject.components.ForEach(component => component.destroyed = true);
                Engine.objects.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        /// <summary>
        /// Accepts only a GameObject and throws InvalidCastException for a component, unlike Unity,
        /// which also takes a component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).scene = SceneManager.dontDestroyOnLoad;
        }

        /// <summary>Live objects only, in the order they were made.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.SelectMany(gameObject => gameObject.components.Prepend<Object>(gameObject)).OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing, unlike Unity, which returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Scene scene { get; internal set; } = SceneManager.GetActiveScene();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Sends neither Awake nor OnEnable, unlike Unity, which calls them at once for a component
        /// added at runtime; here only LoadScene's Awaken sends them.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }
    }

    /// <summary>
    /// The player loop: sends Unity's messages by reflection, runs the frames and the coroutines.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double wakeAt)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static double time;
        /// <summary>Set by Application.Quit: the run ends after the current frame.</summary>
        public static bool quitting;

        static Component[] Live() => objects.SelectMany(gameObject => gameObject.components).ToArray();

        static void Send(Component component, string message, params object[] args)
        {
            if (!component.destroyed)
            {
                component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);
            }
        }

        public static void SendAll(string message, params object[] args)
        {
            foreach (Component component in Live()) Send(component, message, args);
        }

        /// <summary>Awake, then OnEnable, to each component of a scene just built.</summary>
        internal static void Awaken(IEnumerable<GameObject> built)
        {
            foreach (Component component in built.SelectMany(gameObject => gameObject.components).ToArray())
            {
                Send(component, "Awake");
                Send(component, "OnEnable");
            }
        }

        /// <summary>Start to new components, Update to all, then the coroutines whose wait is over.</summary>
        public static void Frame()
        {
            time += Time.deltaTime;
            var due = routines.ToArray();
            foreach (Component component in Live().Where(component => !component.started))
            {
                component.started = true;
                Send(component, "Start");
            }
            foreach (Component component in Live().Where(component => component.started)) Send(component, "Update");
            routines.RemoveAll(routine => routine.owner.destroyed);
            foreach (var routine in due.Where(routine => !routine.owner.destroyed && routine.wakeAt <= time))
            {
                routines.Remove(routine);
                Run(routine.owner, routine.routine);
            }
        }

        /// <summary>Runs a coroutine to its next yield; null waits a frame, WaitForSeconds its time.</summary>
        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        /// <summary>Destroys every object and coroutine, for a new run in the same process.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            routines.Clear();
            quitting = false;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// Always 1/60 of a second, unlike Unity, where it is the real time since the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.SendAll("OnApplicationQuit");
            Engine.quitting = true;
        }
    }

    /// <summary>Kept as "key=value" lines in a plain text file, by default playerprefs.txt in the current folder.</summary>
    public static class PlayerPrefs
    {
        static string file = "playerprefs.txt";
        static Dictionary<string, string> values;

        /// <summary>Setting it reads that file on the next access.</summary>
        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadLines(file).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out string value) && int.TryParse(value, CultureInfo.InvariantCulture, out int result) ? result : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out string value) && float.TryParse(value, CultureInfo.InvariantCulture, out float result) ? result : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void SetFloat(string key, float value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll() => Values.Clear();

        public static void Save() => File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public readonly record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color green => new Color(0f, 1f, 0f, 1f);
        public static Color yellow => new Color(1f, 0.92f, 0.016f, 1f);

        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})");
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
