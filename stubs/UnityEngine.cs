// Stand-in for the Unity engine (UnityEngine): a plain stand-in, not a rebuilt engine. It keeps objects,
// their hierarchy and active state, and calls the scripts' messages in Unity's order on a game clock that
// Engine.Run moves forward; no rendering, no physics simulation, no sound output. Only what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool IsDead => destroyed;

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        /// <summary>
        /// An object is destroyed at once here, with OnDisable sent only for a whole active
        /// GameObject and OnDestroy never sent. Unity delays destruction until after the current
        /// Update loop and sends both OnDisable and OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g) g.DestroyNow();
            else if (obj is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            (a is null || a.IsDead) && (b is null || b.IsDead) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        private bool active = true;
        /// <summary>
        /// Any string is accepted, whereas Unity throws on setting a tag that is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            all.Add(this);
            foreach (Type type in types.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the whole name matches here; Unity also accepts a path of names split by '/'.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (activeInHierarchy != was) Engine.Activate(this, !was);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is MonoBehaviour m && activeInHierarchy && !Engine.loading) Engine.Wake(m);
            return c;
        }

        private Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Engine.Activate(this, false);
            destroyed = true;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            transform.SetParent(null);
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool IsDead => destroyed || gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(string methodName) => Engine.StartRoutine(this, methodName);

        public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The player loop: the start and the tests call Run to play frames of game time.</summary>
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator it; public float wake; public int frame; }

        public const float FrameTime = 1f / 60f;
        internal static bool loading;
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string name, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int frame, fixedSteps;

        /// <summary>Plays frames until that much game time has passed, one frame at least.</summary>
        public static void Run(float seconds)
        {
            int last = frame + Math.Max(1, (int)Math.Round(seconds / FrameTime));
            while (frame < last) Frame();
        }

        /// <summary>Forgets every object, timer and tween, and sets the clock back to 0.</summary>
        public static void Reset()
        {
            foreach (GameObject g in GameObject.all) g.destroyed = true;
            GameObject.all.Clear();
            routines.Clear();
            invokes.Clear();
            frame = fixedSteps = 0;
            Time.time = Time.deltaTime = 0;
            Input.SetPointer(false, 0, 0);
            Application.platform = RuntimePlatform.Android;
            DG.Tweening.Tweener.tweens.Clear();
            SceneManager.Reset();
        }

        private static void Frame()
        {
            frame++;
            Time.time = Time.realtimeSinceStartup = frame * FrameTime;
            for (List<MonoBehaviour> fresh; (fresh = Live().Where(m => !m.started).ToList()).Count > 0;)
            {
                foreach (MonoBehaviour m in fresh.Where(Runs)) { m.started = true; Call(m, "Start"); }
            }
            Time.deltaTime = Time.fixedDeltaTime;
            while ((fixedSteps + 1) * Time.fixedDeltaTime <= Time.time + 1e-4f)
            {
                fixedSteps++;
                Each("FixedUpdate");
            }
            Time.deltaTime = FrameTime;
            Each("Update");
            foreach (var call in invokes.Where(i => i.at <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(call);
                if (!call.owner.IsDead) Call(call.owner, call.name);
            }
            foreach (Routine r in routines.ToList())
            {
                if (routines.Contains(r) && r.frame < frame && Time.time >= r.wake - 1e-4f) Step(r);
            }
            DG.Tweening.Tweener.Step(FrameTime);
            SceneManager.EndOfFrame();
        }

        private static List<MonoBehaviour> Live() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.enabled).ToList();

        private static bool Runs(MonoBehaviour m) => m.enabled && m.gameObject.activeInHierarchy;

        private static void Each(string message)
        {
            foreach (MonoBehaviour m in Live()) if (m.started && Runs(m)) Call(m, message);
        }

        /// <summary>Awake once, then OnEnable, as an object first becomes active.</summary>
        internal static void Wake(MonoBehaviour m)
        {
            if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
            if (Runs(m)) Call(m, "OnEnable");
        }

        /// <summary>Sends OnEnable (Awake first) or OnDisable through an object and its active children.</summary>
        internal static void Activate(GameObject g, bool on)
        {
            if (loading) return;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (on) Wake(m);
                else if (m.awoken && m.enabled)
                {
                    Call(m, "OnDisable");
                    routines.RemoveAll(r => r.owner == m);
                }
            }
            foreach (Transform child in g.transform.children.ToList()) if (child.gameObject.activeSelf) Activate(child.gameObject, on);
        }

        internal static void Call(MonoBehaviour m, string name) => Call(m, name, out _);

        private static void Call(MonoBehaviour m, string name, out object result)
        {
            result = null;
            if (!methods.TryGetValue((m.GetType(), name), out MethodInfo method))
            {
                for (Type t = m.GetType(); t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(m.GetType(), name)] = method;
            }
            // As in Unity, a script's exception is logged and the frame goes on.
            try { result = method?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Debug.LogError(e); }
        }

        internal static void StartRoutine(MonoBehaviour m, string name)
        {
            Call(m, name, out object it);
            Routine r = new Routine { owner = m, name = name, it = (IEnumerator)it };
            routines.Add(r);
            Step(r);
        }

        private static void Step(Routine r)
        {
            r.frame = frame;
            bool more = false;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); }
            if (!more) { routines.Remove(r); return; }
            // Anything yielded other than WaitForSeconds waits one frame here. Unity waits for a
            // yielded coroutine to finish, and for WaitForEndOfFrame it waits until the frame's
            // end.
            r.wake = r.it.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform mParent;
        public Vector3 localPosition;
        /// <summary>
        /// The angles are kept as set, without the wrap to 0..360 that Unity applies when they are
        /// read back.
        /// </summary>
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => mParent; set => SetParent(value); }

        /// <summary>
        /// The local position is kept, so the world position moves with the new parent. Unity's
        /// SetParent and parent setter keep the world position by default.
        /// </summary>
        public void SetParent(Transform value)
        {
            mParent?.children.Remove(this);
            mParent = value;
            mParent?.children.Add(this);
        }

        // No rotation or scale in the sum: world = parent's world + local.
        public Vector3 position
        {
            get => mParent is null ? localPosition : mParent.position + localPosition;
            set => localPosition = mParent is null ? value : value - mParent.position;
        }

        public Quaternion rotation { get => new Quaternion { eulerAngles = localEulerAngles }; set => localEulerAngles = value.eulerAngles; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => mParent is null ? 0 : mParent.children.IndexOf(this);
        /// <summary>
        /// Adds to the stored angles, whereas Unity turns the current rotation about the object's
        /// own axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => localEulerAngles += new Vector3(xAngle, yAngle, zAngle);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>Only a value to save and restore: it holds the Euler angles.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Abs(float f) => Math.Abs(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        /// <summary>
        /// Math.Clamp throws when min is greater than max, whereas Unity's Mathf.Clamp returns one
        /// of the bounds instead.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        /// <summary>
        /// NextDouble is always below 1, so maxInclusive is never returned, though Unity's float
        /// Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// In this stub this follows the game clock, not the real time that Unity reports.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>In memory; written to a file once the start names one.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private static string file;

        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] pair = line.Split('=', 2);
                values[pair[0]] = pair[1];
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            values[key] = value;
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll() => values.Clear();
    }

    public enum RuntimePlatform { WindowsEditor, LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>The player this game is built for; a test may set another.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static int targetFrameRate { get; set; }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Does nothing here, whereas Unity switches the quality level.
        /// </summary>
        public static void SetQualityLevel(int index) { }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1080 by 1920, whereas Unity reports the real size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Input
    {
        private static bool down;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 can read as held here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && down;

        /// <summary>The start's pointer: held or not, at a viewport point.</summary>
        public static void SetPointer(bool held, float viewportX, float viewportY)
        {
            down = held;
            mousePosition = new Vector3(viewportX * Screen.width, viewportY * Screen.height, 0);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first camera on any active object, without checking the MainCamera tag or
        /// whether the camera is enabled, both of which Unity's Camera.main requires.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float mass = 1f;
        /// <summary>
        /// The move happens at once here, whereas Unity applies it during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Material : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class LODGroup : Component { }
    public class Canvas : Behaviour { }
    public class CanvasGroup : Component { public float alpha = 1f; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time = 5f; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that is not looping. In Unity it turns
        /// false when such a clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
