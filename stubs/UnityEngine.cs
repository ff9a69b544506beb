// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that the scripts, the console host and the tests call. PlayerLoop does the engine's part:
// it wakes and starts the scene's MonoBehaviours, updates them and runs Invokes, coroutines and tweens,
// frame by frame. Nothing is drawn and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float frame = 0.02f;
        public static bool quit;
        internal static double time;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(double due, Action act)> timers = new List<(double, Action)>();

        internal static void After(float seconds, Action act)
        {
            timers.Add((time + seconds, act));
        }

        // Runs frames for this much game time, or until Application.Quit.
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frame) && !quit; i++)
            {
                time += frame;
                MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
                // Awake runs on the first frame after a behaviour is added, not inside
                // AddComponent as in Unity, so static instances stay unset until Run.
                foreach (MonoBehaviour b in live.Where(b => !b.awoken))
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
                foreach (MonoBehaviour b in live.Where(b => b && !b.started))
                {
                    b.started = true;
                    b.Call("Start");
                }
                foreach (MonoBehaviour b in live.Where(b => b && b.gameObject.activeInHierarchy))
                    b.Call("Update");
                foreach (var t in timers.ToArray())
                    if (t.due <= time + frame / 2 && timers.Remove(t))
                        t.act();
                DG.Tweening.Tweener.StepAll(frame);
                Input.key = KeyCode.None;
            }
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

        // Copies the object with its children and their components' public fields, as a prefab is copied.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // The copy keeps the original's name, where Unity appends (Clone), and only public
            // instance fields are copied, with no remapping of references to the copy's own
            // objects as Unity does.
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component n = copy.Add((Component)Activator.CreateInstance(c.GetType()));
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    f.SetValue(n, f.GetValue(c));
            }
            foreach (Transform child in original.transform.children)
                Instantiate(child.gameObject, copy.transform);
            return copy;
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
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only a flag: no OnEnable or OnDisable is called, unlike Unity.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component c)
        {
            c.owner = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentof;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentof;
            set
            {
                parentof?.children.Remove(this);
                parentof = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Local offsets only add up; parent scale and rotation are ignored, unlike Unity's
            // world position.
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = parent ? value - parent.position : value;
        }

        public Transform Find(string n) => children.Find(c => c.gameObject.name == n);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        public void Invoke(string methodName, float time) => PlayerLoop.After(time, () => { if (this) Call(methodName); });

        public void StartCoroutine(IEnumerator routine)
        {
            // Only destruction stops a coroutine here, so it keeps running while its object is
            // inactive, whereas Unity stops it on deactivation.
            if (!this || !routine.MoveNext())
                return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            PlayerLoop.After(wait == null ? 0 : wait.seconds, () => StartCoroutine(routine));
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080, unlike Unity, which reports the real screen width.
        /// </summary>
        public static int width = 1080;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode key;
        public static bool GetKeyDown(KeyCode k) => key == k;

        // The host's: the key is down during the next frame.
        public static void Press(KeyCode k)
        {
            key = k;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            PlayerPrefs.Save();
            PlayerLoop.quit = true;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> prefs = new Dictionary<string, int>();
        static string file;

        public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        // The host's: drops what is held and reads the prefs file (a key and its value a line); null
        // keeps them in memory only.
        public static void Open(string path)
        {
            file = path;
            prefs.Clear();
            if (File.Exists(path))
                foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t')))
                    prefs[line[0]] = int.Parse(line[1]);
        }

        internal static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class AudioSource : Component
    {
        public AudioClip lastplayed;
        public void PlayOneShot(AudioClip clip) { lastplayed = clip; }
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
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active;

        public static Scene GetActiveScene() => new Scene { name = active };

        // Destroys the current scene's objects and makes the named scene, empty here, the active one.
        public static void LoadScene(string sceneName)
        {
            // Destruction happens at once, while Unity's LoadScene takes effect on the next frame.
            foreach (Component c in PlayerLoop.objects.SelectMany(o => o.components).ToArray())
            {
                c.destroyed = c.gameObject.destroyed = true;
                if (c is MonoBehaviour b && b.awoken)
                    b.Call("OnDestroy");
            }
            PlayerLoop.objects.Clear();
            PlayerLoop.timers.Clear();
            DG.Tweening.Tweener.running.Clear();
            active = sceneName;
        }
    }
}
