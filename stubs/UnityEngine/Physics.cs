// Stand-in for the Unity engine: plain physics. Colliders are boxes around their transform
// (rotation ignored), triggers send enter and exit messages, rays hit the nearest solid collider,
// rigidbodies move by their velocity, nav agents walk straight to their destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { VelocityChange = 2 }

    public class Collider : Component
    {
        static int next;
        [NonSerialized] int idField;
        internal int id => idField != 0 ? idField : (idField = ++next);
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        internal virtual Vector3 Extents => Vector3.zero;
        internal Vector3 Center => transform.position + center;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Extents => size * 0.5f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Extents => new Vector3(radius, radius, radius);
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 Extents => new Vector3(radius, Math.Max(height / 2, radius), radius);
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 Extents => new Vector3(radius, Math.Max(height / 2, radius), radius);

        // Adds the motion, then keeps the bottom on the flat ground at y = 0.
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            p.y = Extents.y - center.y;
            transform.position = p;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// The mode is ignored and the force is added to the velocity as it stands, which Unity
        /// does only for VelocityChange; other modes scale by mass or time step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float stoppingDistance;
        public Vector3 destination;
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        internal void Walk(float dt)
        {
            if (!hasPath) return;
            Vector3 to = destination - transform.position;
            to.y = 0;
            float d = to.magnitude;
            if (d <= Math.Max(stoppingDistance, 0f) || d < 1e-4f) return;
            float step = Math.Min(speed * dt, d - Math.Max(stoppingDistance, 0f));
            transform.position += to / d * step;
            // The agent faces its way at once, whereas Unity turns it at angularSpeed degrees per
            // second.
            transform.rotation = Quaternion.LookRotation(to);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class LayerMask
    {
        public static int GetMask(params string[] names)
            => names.Aggregate(0, (m, n) => Engine.Layers.TryGetValue(n, out var l) ? m | (1 << l) : m);
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static Dictionary<(int, int), (Collider a, Collider b)> touching = new Dictionary<(int, int), (Collider, Collider)>();

        static (int, int) Key(Collider a, Collider b) => a.id < b.id ? (a.id, b.id) : (b.id, a.id);

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        public static void IgnoreCollision(Collider a, Collider b) => ignored.Add(Key(a, b));

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.Center - b.Center, e = a.Extents + b.Extents;
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
        }

        static List<Collider> Colliders() => Engine.Live<Collider>().Where(c => c.enabled).ToList();

        internal static void Step(float dt)
        {
            // Gravity is never added to a body's velocity, unlike Unity, where a rigidbody using
            // gravity falls.
            foreach (var r in Engine.Live<Rigidbody>()) r.transform.position += r.velocity * dt;
            foreach (var n in Engine.Live<NavMeshAgent>()) n.Walk(dt);

            var cols = Colliders();
            var now = new Dictionary<(int, int), (Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    // Trigger messages need no rigidbody here, unlike Unity, which sends them only
                    // when one of the pair has a rigidbody.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && !ignored.Contains(Key(a, b)) && Overlap(a, b))
                        now[Key(a, b)] = (a, b);
                }
            var live = new HashSet<Collider>(cols);
            foreach (var p in touching.Where(p => !now.ContainsKey(p.Key)).ToList())
                if (live.Contains(p.Value.a) && live.Contains(p.Value.b)) Message(p.Value.a, p.Value.b, "OnTriggerExit");
            var entered = now.Where(p => !touching.ContainsKey(p.Key)).ToList();
            touching = now;
            foreach (var p in entered) Message(p.Value.Item1, p.Value.Item2, "OnTriggerEnter");
        }

        static void Message(Collider a, Collider b, string name)
        {
            if (a.Alive && b.Alive) Engine.Send(a.gameObject, name, b);
            if (a.Alive && b.Alive) Engine.Send(b.gameObject, name, a);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = ~4)
        {
            hit = default;
            float best = float.MaxValue;
            // Trigger colliders are never hit, unlike Unity, where a raycast hits triggers by
            // default.
            foreach (var c in Colliders().Where(c => !c.isTrigger && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 min = c.Center - c.Extents, max = c.Center + c.Extents;
                float t0 = float.MinValue, t1 = float.MaxValue;
                bool miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    float o = k == 0 ? ray.origin.x : k == 1 ? ray.origin.y : ray.origin.z;
                    float d = k == 0 ? ray.direction.x : k == 1 ? ray.direction.y : ray.direction.z;
                    float lo = k == 0 ? min.x : k == 1 ? min.y : min.z, hi = k == 0 ? max.x : k == 1 ? max.y : max.z;
                    if (Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float a = (lo - o) / d, b = (hi - o) / d;
                    t0 = Math.Max(t0, Math.Min(a, b));
                    t1 = Math.Min(t1, Math.Max(a, b));
                }
                // A collider that holds the ray's origin is not hit.
                if (miss || t0 > t1 || t0 < 0 || t0 > maxDistance || t0 >= best) continue;
                best = t0;
                hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * t0, distance = t0 };
            }
            return hit.collider != null;
        }
    }
}
