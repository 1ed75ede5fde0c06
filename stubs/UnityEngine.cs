// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement,
// UnityEngine.Advertisements): only the members that the game's code calls, with no rendering,
// physics, input or sound output, and the host's part (Host.Play) that plays the frames.
// Vector3 and Quaternion are System.Numerics' own.
global using Vector3 = System.Numerics.Vector3;
global using Quaternion = System.Numerics.Quaternion;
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
        public string name;

        /// <summary>
        /// Only a GameObject can be cloned in this stub, unlike Unity, which also accepts a
        /// component and clones its whole object.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = (GameObject)(Object)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.components = source.components.Select(c => c.Copy(copy)).ToList();
            copy.SetActive(source.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }

        // The components of type T on active objects.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public Transform transform => GetComponent<Transform>();

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake and Start wait for Host.Play's next frame in this stub, while Unity runs Awake
            // at once for a component added to an active object.
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A method that no behaviour has is skipped silently here. Unity by default logs an error
        /// when a message finds no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Host.Call(behaviour, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.name = owner.name;
            if (copy is MonoBehaviour behaviour)
            {
                behaviour.awoken = behaviour.started = false;
            }
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Identity;

        // Turns the forward axis (+z) towards the point, keeping the world's up.
        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.CreateFromRotationMatrix(System.Numerics.Matrix4x4.CreateWorld(Vector3.Zero, position - worldPosition, Vector3.UnitY));
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.CreateFromAxisAngle(Vector3.Normalize(axis), angle * MathF.PI / 180);
            position = point + Vector3.Transform(position - point, turn);
            rotation = turn * rotation;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void Invoke(string methodName, float time)
        {
            Host.Schedule(time, () => Host.Call(this, methodName), (this, methodName));
        }

        public void CancelInvoke(string methodName)
        {
            Host.Cancel((this, methodName));
        }

        // Runs the routine to its first yield at once.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Host.Schedule(routine.Current is WaitForSeconds wait ? wait.seconds : 0, () => StartCoroutine(routine));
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

    public enum RigidbodyConstraints { None, FreezeAll }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static float Floor(float value)
        {
            return MathF.Floor(value);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("[Unity] Application.Quit");
            Host.quit = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[Unity] Application.OpenURL " + url);
        }
    }

    // Kept in PlayerPrefs.txt in the working directory, a key=value line each.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Each SetInt rewrites the file at once, while Unity writes its prefs on quit or on
            // PlayerPrefs.Save.
            File.WriteAllLines(path, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    // The host's part: plays the scene in frames of 0.1 s.
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<(double due, int frame, Action run, object tag)> pending = new List<(double, int, Action, object)>();
        static double clock;
        static int frame;
        public static double played;
        public static string loading;
        public static bool quit;

        public static void Play(float seconds)
        {
            // Frames stop as soon as a scene load is pending, where Unity would go on playing in
            // the new scene.
            for (int n = (int)Math.Round(seconds * 10); n > 0 && loading == null; n--)
            {
                frame++;
                played += 0.1;
                Time.deltaTime = 0.1f * Time.timeScale;
                List<MonoBehaviour> waking;
                while ((waking = Behaviours().Where(b => !b.awoken).ToList()).Count > 0)
                {
                    waking.ForEach(b => { b.awoken = true; Call(b, "Awake"); });
                }
                Behaviours().Where(b => !b.started).ToList().ForEach(b => { b.started = true; Call(b, "Start"); });
                Behaviours().Where(b => b.started).ToList().ForEach(b => Call(b, "Update"));
                clock += Time.deltaTime;
                foreach (var due in pending.Where(p => p.frame < frame && p.due <= clock + 1e-4).ToList())
                {
                    pending.Remove(due);
                    due.run();
                }
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Object.FindObjectsOfType<MonoBehaviour>();
        }

        internal static void Schedule(double delay, Action run, object tag = null)
        {
            pending.Add((clock + delay, frame, run, tag));
        }

        internal static void Cancel(object tag)
        {
            pending.RemoveAll(p => Equals(p.tag, tag));
        }

        // Finds the method by name, private ones too, as Unity does.
        internal static void Call(MonoBehaviour behaviour, string methodName, params object[] arguments)
        {
            behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);
        }

        internal static void Drop(string sceneName)
        {
            // LoadScene here only prints and empties the scene, building nothing of the named
            // scene. The old objects are gone at once, rather than at the frame's end as in Unity.
            objects.Clear();
            pending.Clear();
            loading = sceneName;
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
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("[Unity] SceneManager.LoadScene " + sceneName);
            Host.Drop(sceneName);
        }
    }
}

namespace UnityEngine.Advertisements
{
}
