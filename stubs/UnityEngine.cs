// Stand-in for the Unity engine (UnityEngine), which this machine cannot have. It is not an engine:
// it only holds the types and members that src/, example/ and tests/ call, with the behaviour they
// rely on (message order, active objects, parent-relative transforms, Invoke and coroutines on game
// time, trigger boxes, PlayerPrefs in a file). Host is the host program's side: the scene's objects,
// the frame loop and the messages it sends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion { public static Quaternion identity => default; }
    public struct Ray { public Vector3 origin; }
    public struct Bounds { public Vector3 size; }
    public struct Rect
    {
        public float width, height;
        public Vector2 size => new Vector2(width, height);
    }

    public enum KeyCode { Escape }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
        public static float Round(float f) => (float)Math.Round(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Screen
    {
        public static int width = 720, height = 1280;
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held, down;
        static KeyCode? key;
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButton(int button) => held;
        public static bool GetKeyDown(KeyCode k) => key == k;

        /// <summary>The host's touch for the next frame: a press is "down" in the frame it starts.</summary>
        public static void setMouse(bool press, Vector3 position)
        {
            down = press && !held;
            held = press;
            mousePosition = position;
        }

        public static void setKeyDown(KeyCode k) => key = k;

        internal static void endFrame()
        {
            down = false;
            key = null;
        }
    }

    /// <summary>Kept in a JSON file in the working folder, written on every change.</summary>
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.json";
        static Dictionary<string, string> values;

        static Dictionary<string, string> all => values ??= File.Exists(path)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => all.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static string GetString(string key, string defaultValue = "") => all.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            all[key] = value;
            File.WriteAllText(path, JsonSerializer.Serialize(all));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(path);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, List<Object>> loaded = new Dictionary<string, List<Object>>();

        /// <summary>The host registers each asset under its folder.</summary>
        public static void add(string path, Object asset)
        {
            if (!loaded.ContainsKey(path)) loaded[path] = new List<Object>();
            loaded[path].Add(asset);
        }

        public static T[] LoadAll<T>(string path) where T : Object =>
            loaded.TryGetValue(path, out List<Object> list) ? list.FindAll(o => o is T).ConvertAll(o => (T)o).ToArray() : new T[0];
    }

    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.objects)
            {
                if (go.activeInHierarchy && go.GetComponent<T>() is T found) return found;
            }
            return null;
        }

        /// <summary>Copies the prefab with its children, components and active flags; references
        /// inside the prefab point at the copy's own objects.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.copy(parent, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            foreach (Object o in map.Values)
            {
                if (!(o is Component) || o is Transform) continue;
                for (System.Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(o) is Object value && map.TryGetValue(value, out Object mapped)) f.SetValue(o, mapped);
                    }
                }
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        /// <summary>
        /// Only the flag changes. Unity would also send OnEnable or OnDisable to the object's
        /// scripts, which this stub never does.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake on a new script of an active object before AddComponent returns.
            // Here Awake waits for the next Host.frame.
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)components.Find(c => c is T);

        /// <summary>
        /// Matches the name only. Unity's GameObject.Find also accepts a path with slashes, which
        /// here finds nothing.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.Find(go => go.name == name && go.activeInHierarchy);

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                // Scripts without the method are skipped silently. Unity's SendMessage, by
                // default, logs an error when no component receives the message.
                if (c is MonoBehaviour b) Host.send(b, methodName, value);
            }
        }

        internal GameObject copy(Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = go;
            map[transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = transform.localPosition;
            go.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component k = c.clone();
                k.gameObject = go;
                go.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in transform.children) child.gameObject.copy(go.transform, map);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++) found = transform.GetChild(i).GetComponentInChildren<T>();
            return found;
        }

        /// <summary>
        /// A shallow copy: a list, array or dictionary field is shared between the prefab and its
        /// copy, where Unity's Instantiate copies serialized data.
        /// </summary>
        internal Component clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string n) => children.Find(c => c.gameObject.name == n);

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.target == this && i.method == methodName);

        public void StartCoroutine(IEnumerator routine) => Host.resume(routine);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;

        public static Camera main => Host.objects.Find(go => go.tag == "MainCamera" && go.activeInHierarchy)?.GetComponent<Camera>();

        /// <summary>Maps a screen pixel through the orthographic view onto the camera's plane.</summary>
        public Ray ScreenPointToRay(Vector3 point)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Ray { origin = new Vector3(c.x + (point.x * 2 / Screen.width - 1) * halfWidth, c.y + (point.y * 2 / Screen.height - 1) * orthographicSize, c.z) };
        }
    }

    public class Sprite : Object
    {
        public readonly float width, height;
        public Sprite(string name, float width, float height) { this.name = name; this.width = width; this.height = height; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Bounds bounds => new Bounds { size = new Vector3(sprite.width * transform.localScale.x, sprite.height * transform.localScale.y) };
    }

    public class RectTransform : Component
    {
        public Rect rect;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools;
        public void SetBool(string name, bool value) => (bools ??= new Dictionary<string, bool>())[name] = value;
        public bool GetBool(string name) => bools != null && bools.TryGetValue(name, out bool v) && v;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No sound plays. isPlaying stays true until Stop, while in Unity it turns false when the
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            // Axis-aligned boxes around world positions, with the size not scaled by localScale
            // and no offset, unlike a Unity box collider.
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Builds the named scene; set by the host program.</summary>
        public static Action<string> build;
        public static bool quit;
        internal static string sceneToLoad;
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(IEnumerator routine, float time)> routines = new List<(IEnumerator, float)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void load(string scene)
        {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            touching.Clear();
            build(scene);
        }

        /// <summary>Takes a built object out of the scene, to serve as a prefab.</summary>
        public static GameObject prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) prefab(child.gameObject);
            return go;
        }

        public static void frame(float deltaTime)
        {
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                load(scene);
            }
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            each(b => { if (!b.awoken) { b.awoken = true; send(b, "Awake"); } });
            each(b => { if (!b.started && b.enabled) { b.started = true; send(b, "Start"); } });
            triggers();
            each(b => { if (b.enabled) send(b, "Update"); });
            foreach (var i in invokes.FindAll(i => i.time <= Time.time))
            {
                if (invokes.Remove(i)) send(i.target, i.method);
            }
            foreach (var r in routines.FindAll(r => r.time <= Time.time))
            {
                routines.Remove(r);
                resume(r.routine);
            }
            Input.endFrame();
        }

        /// <summary>Sends a message such as OnApplicationFocus to every active script.</summary>
        public static void broadcast(string message, object value) => each(b => send(b, message, value));

        static void each(Action<MonoBehaviour> action)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject go = objects[i];
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && go.activeInHierarchy) action(b);
                }
            }
        }

        internal static void send(MonoBehaviour target, string message, object value = null)
        {
            MethodInfo m = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void resume(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        /// <summary>OnTriggerEnter2D goes to both sides when two enabled boxes start to overlap.</summary>
        static void triggers()
        {
            // Any two enabled boxes on active objects count. Unity sends OnTriggerEnter2D only
            // when one collider is a trigger and at least one of them has a Rigidbody2D.
            var boxes = new List<BoxCollider2D>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy && go.GetComponent<BoxCollider2D>() is BoxCollider2D box && box.enabled) boxes.Add(box);
            }
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var entered = new List<(BoxCollider2D a, BoxCollider2D b)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (!boxes[i].overlaps(boxes[j])) continue;
                    now.Add((boxes[i], boxes[j]));
                    if (!touching.Contains((boxes[i], boxes[j]))) entered.Add((boxes[i], boxes[j]));
                }
            }
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (a.enabled && b.enabled) a.gameObject.SendMessage("OnTriggerEnter2D", b);
                if (a.enabled && b.enabled) b.gameObject.SendMessage("OnTriggerEnter2D", a);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is replaced at the start of the next frame by the one the host builds.</summary>
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 spacing, cellSize;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }

        /// <summary>The host's tap: it reaches the listeners only while the button is active and
        /// interactable.</summary>
        public bool click()
        {
            // Checks active and interactable but not enabled, while a Unity Button whose component
            // is disabled takes no clicks.
            if (!gameObject.activeInHierarchy || !interactable) return false;
            onClick.Invoke();
            return true;
        }
    }
}
