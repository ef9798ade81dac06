// Stand-in for the Unity engine, not the engine itself: the frame loop, input, physics, layers and
// resources. The host builds the scene, sets the input and calls Engine.Frame() once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float deltaTime = .02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static int frame;

        /// <summary>Empties the scene, for a new one, and shows the cursor again.</summary>
        public static void Clear()
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            objects.Clear();
            started.Clear();
            touching.Clear();
            coroutines.Clear();
            frame = 0;
            Input.Clear();
        }

        /// <summary>
        /// One frame, in the engine's order: Start where not yet called, FixedUpdate, the physics step,
        /// Update, coroutines; then the frame's input is cleared.
        /// </summary>
        public static void Frame()
        {
            frame++;
            List<MonoBehaviour> behaviours = Components<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours) if (started.Add(behaviour)) Send(behaviour, "Start");
            foreach (MonoBehaviour behaviour in behaviours) Send(behaviour, "FixedUpdate");
            foreach (Rigidbody body in Components<Rigidbody>()) body.transform.position += body.velocity * deltaTime;
            Triggers();
            foreach (MonoBehaviour behaviour in behaviours) Send(behaviour, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (c.frame < frame && frame * deltaTime >= c.until - 1e-4f && c.owner.gameObject.activeSelf) Resume(c);
            Input.Clear();
        }

        internal static IEnumerable<T> Components<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>());

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Resume(new Coroutine { owner = owner, routine = routine });

        /// <summary>Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds its time.</summary>
        static void Resume(Coroutine c)
        {
            coroutines.Remove(c);
            if (!c.routine.MoveNext()) return;
            c.frame = frame;
            c.until = frame * deltaTime + (c.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            coroutines.Add(c);
        }

        /// <summary>
        /// OnTriggerEnter and OnTriggerExit to both objects where two active colliders, one of them with
        /// a Rigidbody, start or stop overlapping. One that drops out of physics is told nothing.
        /// </summary>
        static void Triggers()
        {
            List<SphereCollider> colliders = objects.SelectMany(o => o.components.OfType<SphereCollider>()).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    bool active = a.gameObject.activeSelf && b.gameObject.activeSelf;
                    bool now = active && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
                        && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
                    if (now == touching.Contains((a, b))) continue;
                    if (now) touching.Add((a, b));
                    else touching.Remove((a, b));
                    if (!active) continue;
                    string message = now ? "OnTriggerEnter" : "OnTriggerExit";
                    foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, message, b);
                    foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, message, a);
                }
        }

        /// <summary>Calls the script's own method of that name, private as it is, where its object is active.</summary>
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (behaviour.gameObject.activeSelf) method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        sealed class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
            public float until;
        }
    }

    /// <summary>The host sets the input; it holds for the next frame only.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetKeyUp(KeyCode key) => keysUp.Add(key);

        internal static void Clear()
        {
            axes.Clear();
            keysUp.Clear();
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask = ~0) =>
            SphereCastAll(origin, 0, direction, maxDistance, layerMask);

        /// <summary>The nearest hit; with none, false and a hit whose transform is null.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = SphereCastAll(origin, radius, direction, maxDistance).OrderBy(h => h.distance).FirstOrDefault();
            return hitInfo.transform != null;
        }

        /// <summary>
        /// Sweeps a sphere from origin along direction, up to maxDistance, against the active colliders
        /// on the mask's layers. A collider that the sphere already touches at the start is not hit.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask = ~0)
        {
            Vector3 d = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (SphereCollider c in Engine.Components<SphereCollider>())
            {
                Vector3 m = origin - c.transform.position;
                float reach = radius + c.radius, b = Vector3.Dot(m, d), outside = Vector3.Dot(m, m) - reach * reach;
                if ((layerMask >> c.gameObject.layer & 1) == 0 || outside < 0 || b * b < outside) continue;
                float distance = -b - MathF.Sqrt(b * b - outside);
                if (distance >= 0 && distance <= maxDistance) hits.Add(new RaycastHit { transform = c.transform, distance = distance });
            }
            return hits.ToArray();
        }
    }

    public static class LayerMask
    {
        static string[] layers;

        /// <summary>The mask of the named layers, numbered as in ProjectSettings/TagManager.asset.</summary>
        public static int GetMask(params string[] layerNames)
        {
            layers ??= File.ReadLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
                .SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.TrimStart().StartsWith('-'))
                .Select(l => l.Trim().Substring(1).Trim()).ToArray();
            return layerNames.Select(n => Array.IndexOf(layers, n)).Where(i => i >= 0).Sum(i => 1 << i);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Material> loaded = new Dictionary<string, Material>();

        /// <summary>
        /// The Material of Resources/path.mat beside the program, named after the file and the same
        /// object on every load; null where there is no such file.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".mat");
            if (!loaded.ContainsKey(path) && File.Exists(file)) loaded[path] = new Material { name = Path.GetFileNameWithoutExtension(file) };
            return loaded.GetValueOrDefault(path);
        }
    }
}
