// A stand-in for the Unity engine, not the engine: only the members the game's scripts call,
// and a plain frame step (Engine.Frame) that does the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public enum KeyCode { W, A, S, D, LeftShift, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, Mouse0 }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 forward => new(0, 0, 1);
        public static Vector3 back => new(0, 0, -1);
        public static Vector3 left => new(-1, 0, 0);
        public static Vector3 right => new(1, 0, 0);
        public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
        internal N.Vector3 Num => new(x, y, z);
        internal static Vector3 From(N.Vector3 v) => new(v.X, v.Y, v.Z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        internal N.Quaternion q;
        public static Quaternion Euler(float x, float y, float z) => new() { q = N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Rad, x * Mathf.Rad, z * Mathf.Rad) };
        public static Quaternion operator *(Quaternion a, Quaternion b) => new() { q = a.q * b.q };
    }

    public static class Mathf
    {
        internal const float Rad = MathF.PI / 180;
        public static float Clamp(float v, float min, float max) => Math.Clamp(v, min, max);
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion localRotation = Quaternion.Euler(0, 0, 0);

        // Degrees in [0, 360), pitch x, yaw y, roll z, as Unity applies them: z, then x, then y.
        public Vector3 eulerAngles
        {
            get
            {
                var m = N.Matrix4x4.CreateFromQuaternion(localRotation.q);
                float c = MathF.Sqrt(m.M31 * m.M31 + m.M33 * m.M33);
                bool locked = c < 1e-4f;
                return new Vector3(Deg(MathF.Atan2(-m.M32, c)), Deg(locked ? MathF.Atan2(-m.M13, m.M11) : MathF.Atan2(m.M31, m.M33)),
                    locked ? 0 : Deg(MathF.Atan2(m.M12, m.M22)));
            }
            set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        static float Deg(float r) => (r / Mathf.Rad + 360) % 360;
        public void Translate(Vector3 v) => position = Vector3.From(position.Num + N.Vector3.Transform(v.Num, localRotation.q));
        public void Rotate(float x, float y, float z) => localRotation *= Quaternion.Euler(x, y, z);
    }

    public class GameObject
    {
        public string name;
        public Transform transform = new Transform();
        internal List<Component> components;

        public GameObject(string name, params Component[] components)
        {
            this.name = name;
            this.components = components.ToList();
            foreach (var c in components)
                c.gameObject = this;
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Camera : Component
    {
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(string name) => Engine.StartCoroutine(this, name);
        /// <summary>
        /// Removes the object at once, so later Update calls and trigger checks in the same frame
        /// skip it; Unity destroys it only after the current Update loop.
        /// </summary>
        public static void Destroy(GameObject o) => Engine.objects.Remove(o);
        internal object Send(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/60 s per frame, where Unity measures the real frame time; 60 frames make
        /// exactly one second.
        /// </summary>
        public static float deltaTime = 1f / 60;
    }

    // Input that the start sets before each frame.
    public static class Input
    {
        public static HashSet<KeyCode> held = new();
        public static float mouseX, mouseY;
        public static Vector3 mousePosition;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        /// <summary>
        /// Any axis name but "Mouse X" reads mouseY, and no input settings are consulted, unlike
        /// Unity, which reads the named axis from the project's input settings.
        /// </summary>
        public static float GetAxis(string axis) => axis == "Mouse X" ? mouseX : mouseY;
        /// <summary>
        /// Same value as GetAxis here; in Unity, GetAxis smooths keyboard and joystick axes and
        /// GetAxisRaw does not.
        /// </summary>
        public static float GetAxisRaw(string axis) => GetAxis(axis);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool quitting;
        public static void Quit() => quitting = true;
    }

    // The engine's part: the loaded scene's objects, the running coroutines and one frame step.
    public static class Engine
    {
        internal class Coroutine
        {
            public IEnumerator steps;
            public float wake;
        }

        public static List<GameObject> objects = new();
        internal static List<Coroutine> coroutines = new();
        static HashSet<(Collider, Collider)> touching = new();
        static float time;

        static List<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>().ToList();
        static bool Alive(Component c) => objects.Contains(c.gameObject);

        internal static void StartCoroutine(MonoBehaviour owner, string name)
        {
            var c = new Coroutine { steps = (IEnumerator)owner.Send(name) };
            coroutines.Add(c);
            Resume(c);
        }

        static void Resume(Coroutine c)
        {
            if (c.steps.MoveNext())
                c.wake = time + ((c.steps.Current as WaitForSeconds)?.seconds ?? 0);
            else
                coroutines.Remove(c);
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            var behaviours = All<MonoBehaviour>();
            foreach (var b in behaviours.Where(b => !b.started && Alive(b)))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in behaviours.Where(Alive))
                b.Send("Update");
            foreach (var c in coroutines.ToList().Where(c => c.wake <= time && coroutines.Contains(c)))
                Resume(c);
            foreach (var agent in All<AI.NavMeshAgent>())
                agent.Move();

            // Trigger contacts: both objects hear of each pair of colliders that begins to overlap.
            var colliders = All<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (N.Vector3.Distance(a.transform.position.Num, b.transform.position.Num) >= a.radius + b.radius)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || !Alive(a) || !Alive(b))
                        continue;
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                        m.Send("OnTriggerEnter", b);
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                        m.Send("OnTriggerEnter", a);
                }
            }
            touching = now;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public float speed;
        Vector3? destination;

        public void SetDestination(Vector3 target) => destination = target;

        // Straight toward the destination at speed units a second.
        internal void Move()
        {
            if (destination == null)
                return;
            var to = destination.Value.Num - transform.position.Num;
            float step = speed * Time.deltaTime;
            // Moves at full speed from the first frame, unlike Unity's agent, which accelerates,
            // follows a path on the navmesh and slows near the destination.
            transform.position = to.Length() <= step ? destination.Value : Vector3.From(transform.position.Num + N.Vector3.Normalize(to) * step);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Scene layouts, registered by the start.
        public static Dictionary<string, Action> scenes = new();
        public static string loaded;

        /// <summary>
        /// Swaps the scene immediately, so the caller's remaining code runs in the new scene; Unity
        /// loads it in the next frame.
        /// </summary>
        public static void LoadScene(string name)
        {
            Engine.objects.Clear();
            Engine.coroutines.Clear();
            loaded = name;
            if (scenes.TryGetValue(name, out var layOut))
                layOut();
        }
    }
}
