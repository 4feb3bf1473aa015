// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): not Unity, only the members that
// src/ calls, and the host's part that a start needs: making named objects with components, and the
// frame loop. Nothing is drawn or heard: sound, animation and quality show as lines on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { Escape, Delete }

    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // There is no hierarchy here, so an object's only child is itself.
        public T GetComponentInChildren<T>()
        {
            return GetComponent<T>();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.time + time));
        }

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    /// <summary>
    /// The host's part: the objects of the one scene there is, and the frame loop.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static double time;

        /// <summary>Drops the scene and starts afresh, as a new run of the game does.</summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            time = 0;
            Time.timeScale = 1;
            AudioListener.paused = false;
        }

        /// <summary>
        /// Runs one frame of that many seconds with those keys pressed and released: Awake, then Start,
        /// on what has not had them, then Update, on the active objects; then what Invoke has made due.
        /// </summary>
        public static void Frame(float seconds, params KeyCode[] pressed)
        {
            keys.UnionWith(pressed);
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            var behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.awoken))
            {
                b.awoken = true;
                b.Call("Awake");
            }
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in behaviours.Where(b => b.gameObject.activeSelf))
            {
                b.Call("Update");
            }
            // The small margin lets 30 frames of 0.1 s make the 3 s that they are.
            foreach (var due in invokes.Where(i => i.due <= time + 1e-4).ToList())
            {
                invokes.Remove(due);
                due.target.Call(due.method);
            }
            keys.Clear();
        }
    }

    public class Animation : Component
    {
        public void Play(string animation)
        {
            Console.WriteLine("animation " + animation);
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        public void Play()
        {
            Console.WriteLine("sound " + gameObject.name);
        }
    }

    public static class AudioListener
    {
        internal static bool paused;

        public static bool pause
        {
            get { return paused; }
            set
            {
                paused = value;
                Console.WriteLine("audio paused: " + value);
            }
        }
    }

    public static class QualitySettings
    {
        public static void SetQualityLevel(int index)
        {
            Console.WriteLine("quality " + index);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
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

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            float part = maxDistanceDelta / distance;
            return new Vector3(current.x + (target.x - current.x) * part, current.y + (target.y - current.y) * part, current.z + (target.z - current.z) * part);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    /// <summary>
    /// Keeps its ints in playerprefs.txt in the working directory, one key=value a line: read at
    /// first use, written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs
        {
            get
            {
                return prefs ??= !File.Exists(FileName) ? new Dictionary<string, int>() :
                    File.ReadAllLines(FileName).Select(l => l.Split('=')).Where(p => p.Length == 2)
                        .ToDictionary(p => p[0].Trim(), p => int.Parse(p[1]));
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
        }

        public static void Save()
        {
            File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount = 1;
    }
}
