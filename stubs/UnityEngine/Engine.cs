// A plain stand-in for the Unity engine: the objects, the frame and the input that the scripts use, driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The host's side: the scene's objects and one frame of play.
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<GameObject> dead = new HashSet<GameObject>();
        static List<(MonoBehaviour b, IEnumerator e, double until)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static double now;

        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            now += dt;
            foreach (var b in Live())
                if (!b.started) { b.started = true; Call(b, "Start"); }
            // Update is called whether or not the behaviour is enabled, unlike Unity, which skips
            // Update for disabled behaviours.
            foreach (var b in Live())
                if (b.started) Call(b, "Update");
            foreach (var r in routines.ToList())
                if (r.until <= now + 1e-4) { routines.Remove(r); Run(r.b, r.e); }
            foreach (var a in All<NavMeshAgent>()) a.Move(dt);
            foreach (var r in All<Rigidbody>()) r.transform.position += r.velocity * dt;
            Contacts();
            objects.RemoveAll(Gone);
            dead.Clear();
            routines.RemoveAll(r => !objects.Contains(r.b.gameObject));
            Input.key = KeyCode.None;
            if (SceneManager.pending < 0) return;
            objects.Clear();
            routines.Clear();
            touching.Clear();
            SceneManager.active = SceneManager.pending;
            SceneManager.pending = -1;
            SceneManager.builders[SceneManager.active]();
        }

        // Calls the named message on every MonoBehaviour of the object, private ones included.
        public static void Send(GameObject o, string message, object arg = null)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Call(b, message, arg);
        }

        static void Call(MonoBehaviour b, string message, object arg = null) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);

        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

        internal static List<T> All<T>() where T : Component =>
            objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();

        static bool Gone(GameObject o) => dead.Contains(o) || o.transform.parent != null && Gone(o.transform.parent.gameObject);

        internal static void Run(MonoBehaviour b, IEnumerator e)
        {
            if (e.MoveNext()) routines.Add((b, e, now + ((e.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static void Contacts()
        {
            var cs = All<Collider>();
            var overlapping = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
                    overlapping.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger) { Send(a.gameObject, "OnTriggerEnter", b); Send(b.gameObject, "OnTriggerEnter", a); }
                    else { Send(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject)); Send(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject)); }
                }
            touching = overlapping;
        }
    }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var o = new GameObject(original.name) { tag = original.tag };
            // Only the object's own components are copied, as shallow copies. Unity also clones
            // the children and repoints references inside the copied hierarchy.
            foreach (var c in original.components) o.components.Add(c.CopyTo(o));
            o.transform.position = position;
            o.transform.rotation = rotation;
            return o;
        }

        /// <summary>
        /// Destroying a component here throws on the cast, whereas Unity removes just that
        /// component. Objects are removed at the end of the frame, children with them.
        /// </summary>
        public static void Destroy(Object o) => Engine.dead.Add((GameObject)o);

        public static T FindObjectOfType<T>() where T : Component => Engine.All<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// No OnEnable or OnDisable message is sent here, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);

        internal Component CopyTo(GameObject o)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = o;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    }

    public class Transform
    {
        public Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        internal GameObject gameObject;
        List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 pos;

        // Children keep their offset as the parent moves.
        public Vector3 position
        {
            get => pos;
            set { foreach (var c in children) c.position += value - pos; pos = value; }
        }

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public void Translate(Vector3 v) => position += rotation * v;
        public void Rotate(Vector3 axis, float angle) =>
            rotation = new Quaternion(rotation.q * System.Numerics.Quaternion.CreateFromAxisAngle(axis.N, angle / Mathf.Rad2Deg));
        public void Rotate(Vector3 eulers) => rotation = new Quaternion(rotation.q * Quaternion.Euler(eulers).q);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        internal float magnitude => MathF.Sqrt(Dot(this, this));
        internal System.Numerics.Vector3 N => new System.Numerics.Vector3(x, y, z);
    }

    public struct Quaternion
    {
        internal System.Numerics.Quaternion q;
        internal Quaternion(System.Numerics.Quaternion q) => this.q = q;

        // Unity's Z, X, Y order, in degrees.
        public static Quaternion Euler(Vector3 e) => new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(
            e.y / Mathf.Rad2Deg, e.x / Mathf.Rad2Deg, e.z / Mathf.Rad2Deg));

        public static Vector3 operator *(Quaternion r, Vector3 v)
        {
            var n = System.Numerics.Vector3.Transform(v.N, r.q);
            return new Vector3(n.X, n.Y, n.Z);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { None, Mouse1 }

    // Set by the host: the axes, the pointer, and the key pressed in this frame.
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static KeyCode key;
        public static float GetAxis(string axis) => axes.GetValueOrDefault(axis);
        public static bool GetKeyDown(KeyCode k) => key == k;
    }

    public struct Color
    {
        public static Color red, white;
    }

    public static class Debug
    {
        static string last;

        public static void Log(object message)
        {
            var text = message?.ToString();
            // A message equal to the previous one is dropped here, whereas Unity logs every call.
            if (text != last) Console.WriteLine(text);
            last = text;
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static bool quitting;
        public static void Quit() => quitting = true;
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    // The host hands in one builder per build index; a load happens at the end of the frame.
    public static class SceneManager
    {
        public static Action[] builders;
        internal static int pending = -1, active = -1;
        public static void LoadScene(int buildIndex) => pending = buildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
    }
}
