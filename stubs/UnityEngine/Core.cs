// Stand-in for Unity's object model: Object, GameObject, Component, MonoBehaviour, Transform,
// coroutines, the attributes, Debug, Time, Screen, Input and PlayerPrefs. EngineHost runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }

        public static T Instantiate<T>(T original) where T : Object => EngineHost.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            EngineHost.Clone(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            EngineHost.Clone(original, position, rotation, parent);

        /// <summary>The object goes at the end of the frame.</summary>
        public static void Destroy(Object obj) => EngineHost.Destroy(obj);

        public static void DontDestroyOnLoad(Object target) => EngineHost.Root(target).persistent = true;

        /// <summary>The components of that type on the active objects of the loaded scenes, whether or
        /// not their Awake has run yet.</summary>
        public static Object[] FindObjectsOfType(Type type) => EngineHost.Loaded(type).ToArray();

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, persistent;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            EngineHost.Register(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy =>
            active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) EngineHost.Activation(this, value);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            EngineHost.Added(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>Calls the method of that name on every script of this object.</summary>
        public void SendMessage(string methodName) => EngineHost.SendToObject(this, methodName);
    }

    public class Component : Object
    {
        internal bool awoken, enableCalled, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>What an engine component does as its object turns on and off.</summary>
        internal virtual void Enabled() { }
        internal virtual void Disabled() { }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method after that many seconds of scaled time, even while the object is
        /// inactive; nothing is called once the object is destroyed.</summary>
        public void Invoke(string methodName, float time) =>
            EngineHost.AddTimer(this, time, false, () => EngineHost.Send(this, methodName));

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => EngineHost.StopCoroutine(routine);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal float resumeAt;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localSc = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Moves under a new parent; by default the world position and rotation stay.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localSc; set => localSc = value; }
        public Vector3 lossyScale => parentTransform == null ? localSc : Vector3.Scale(parentTransform.lossyScale, localSc);

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
            set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 right => rotation * Vector3.right;

        /// <summary>The world box of a size and offset in this transform's space, scaled and not turned.</summary>
        internal Bounds WorldBounds(Vector2 size, Vector2 offset)
        {
            Vector3 scale = lossyScale;
            return new Bounds(position + Vector3.Scale(offset, scale),
                new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y)));
        }

        public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position), scale = lossyScale;
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height = 8) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Print(message + "");
        public static void LogError(object message) => EngineHost.Print("Error: " + message, true);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
    }

    public static class Time
    {
        /// <summary>Scaled seconds since the player started, across scene loads.</summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
    }

    /// <summary>Saved values, kept in a file as a device keeps them: the file named by the environment
    /// variable PLAYERPREFS_FILE, else playerprefs.txt in the user's local data folder, unity-standin.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        public static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string path && path != ""
            ? path
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "playerprefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] f = line.Split('\t');
                        if (f.Length != 3) continue;
                        values[f[1]] = f[0] == "i" ? int.Parse(f[2], CultureInfo.InvariantCulture)
                            : (object)float.Parse(f[2], CultureInfo.InvariantCulture);
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Save(key, value);
        public static void SetFloat(string key, float value) => Save(key, value);

        public static void DeleteAll()
        {
            Values.Clear();
            Save(null, null);
        }

        static void Save(string key, object value)
        {
            if (key != null) Values[key] = value;
            var lines = new List<string>();
            foreach (var pair in values)
                lines.Add((pair.Value is int ? "i\t" : "f\t") + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, lines);
        }

        /// <summary>Reads the file again at the next call, as a restarted player would.</summary>
        internal static void Reload() => values = null;
    }
}
