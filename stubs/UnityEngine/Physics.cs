// Stand-in for the engine's physics: no dynamics, world-axis boxes that report overlaps as
// trigger/collision Enter/Exit after each fixed step, and raycasts against the same boxes. A
// moving body is only pushed back out of a static solid box, as a car is kept off a wall.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                {
                    Rigidbody r = t.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }
        /// <summary>
        /// Only BoxCollider overrides this. Other collider shapes give no box here, so they never
        /// touch, trigger or stop a ray, unlike Unity, where every collider shape takes part.
        /// </summary>
        internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override bool Box(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
            // The extent takes the lossy scale but not the rotation, so a turned BoxCollider stays
            // aligned to the world axes here; in Unity the box turns with its transform.
            Vector3 h = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            min = c - h;
            max = c + h;
            return true;
        }
    }

    /// <summary>
    /// Carries only the other collider and its Rigidbody, while Unity's Collision also gives
    /// contact points, impulse and relative velocity.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => rigidbody != null ? rigidbody.transform : collider.transform;
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        sealed class Body
        {
            internal Collider c;
            internal Rigidbody rb;
            internal Vector3 min, max;
        }

        static bool On(Collider c) => !c.dead && c.enabled && c.gameObject.activeInHierarchy && !c.gameObject.asleep;

        static List<Body> Bodies()
        {
            colliders.RemoveAll(c => c.dead);
            var l = new List<Body>();
            foreach (Collider c in colliders)
                if (On(c) && c.Box(out Vector3 min, out Vector3 max))
                    l.Add(new Body { c = c, rb = c.attachedRigidbody, min = min, max = max });
            return l;
        }

        static bool Overlap(Body a, Body b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

        internal static void Step()
        {
            List<Body> bodies = Bodies();
            var now = new Dictionary<(Collider, Collider), Body[]>();
            int k = Axis(bodies);
            bodies.Sort((a, b) => a.min[k].CompareTo(b.min[k]));
            for (int i = 0; i < bodies.Count; i++)
                for (int j = i + 1; j < bodies.Count && bodies[j].min[k] <= bodies[i].max[k]; j++)
                {
                    Body a = bodies[i], b = bodies[j];
                    if ((a.rb == null && b.rb == null) || a.rb == b.rb || !Overlap(a, b)) continue;
                    if (a.c.GetInstanceID() > b.c.GetInstanceID()) (a, b) = (b, a);
                    now[(a.c, b.c)] = new[] { a, b };
                    if (!a.c.isTrigger && !b.c.isTrigger) PushOut(a, b);
                }
            var enter = new List<(Body, Body, bool)>();
            foreach (var kv in now)
                if (!contacts.ContainsKey(kv.Key))
                {
                    bool trig = kv.Key.Item1.isTrigger || kv.Key.Item2.isTrigger;
                    contacts[kv.Key] = trig;
                    enter.Add((kv.Value[0], kv.Value[1], trig));
                }
            var exit = new List<((Collider, Collider), bool)>();
            foreach (var kv in contacts)
                if (!now.ContainsKey(kv.Key)) exit.Add((kv.Key, kv.Value));
            foreach (var e in exit)
            {
                contacts.Remove(e.Item1);
                Collider a = e.Item1.Item1, b = e.Item1.Item2;
                if (e.Item2) { Trigger(a, b, m => m.OnTriggerExit); Trigger(b, a, m => m.OnTriggerExit); }
                else { Hit(a, b, m => m.OnCollisionExit); Hit(b, a, m => m.OnCollisionExit); }
            }
            foreach (var (a, b, trig) in enter)
            {
                if (trig) { Trigger(a.c, b.c, m => m.OnTriggerEnter); Trigger(b.c, a.c, m => m.OnTriggerEnter); }
                else { Hit(a.c, b.c, m => m.OnCollisionEnter); Hit(b.c, a.c, m => m.OnCollisionEnter); }
            }
        }

        // A non-kinematic Rigidbody leaves a box with no Rigidbody by the shorter way along x or z,
        // ending touching it, so the contact stays.
        static void PushOut(Body a, Body b)
        {
            if (a.rb == null) (a, b) = (b, a);
            if (b.rb != null || a.rb.isKinematic) return;
            float left = a.max.x - b.min.x, right = b.max.x - a.min.x, back = a.max.z - b.min.z, front = b.max.z - a.min.z;
            float m = Math.Min(Math.Min(left, right), Math.Min(back, front));
            a.rb.transform.position += m == left ? new Vector3(-left, 0, 0) : m == right ? new Vector3(right, 0, 0)
                : m == back ? new Vector3(0, 0, -back) : new Vector3(0, 0, front);
        }

        // Sweep along the axis where the boxes spread most.
        static int Axis(List<Body> bodies)
        {
            Vector3 lo = Vector3.one * float.MaxValue, hi = -lo;
            foreach (Body b in bodies)
                for (int k = 0; k < 3; k++) { lo[k] = Math.Min(lo[k], b.min[k]); hi[k] = Math.Max(hi[k], b.min[k]); }
            Vector3 d = hi - lo;
            return d.x >= d.y && d.x >= d.z ? 0 : d.y >= d.z ? 1 : 2;
        }

        static void Trigger(Collider self, Collider other, Func<Engine.Messages, Engine.Msg> msg) => Deliver(self, msg, other);

        static void Hit(Collider self, Collider other, Func<Engine.Messages, Engine.Msg> msg)
        {
            var c = new Collision
            {
                collider = other,
                rigidbody = other.dead ? null : other.attachedRigidbody
            };
            Deliver(self, msg, c);
        }

        static void Deliver(Collider self, Func<Engine.Messages, Engine.Msg> msg, object arg)
        {
            if (self.dead) return;
            Engine.Send(self.gameObject, msg, arg);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.Send(rb.gameObject, msg, arg);
        }

        /// <summary>
        /// A ray that starts inside a box hits it at distance 0 here, whereas Unity does not report
        /// colliders that contain the ray's origin; no layer mask is taken either.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (Body b in Bodies())
            {
                float tmin = 0, tmax = best;
                bool miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    if (Math.Abs(d[k]) < 1e-9f) { miss = origin[k] < b.min[k] || origin[k] > b.max[k]; continue; }
                    float t1 = (b.min[k] - origin[k]) / d[k], t2 = (b.max[k] - origin[k]) / d[k];
                    tmin = Math.Max(tmin, Math.Min(t1, t2));
                    tmax = Math.Min(tmax, Math.Max(t1, t2));
                    miss = tmin > tmax;
                }
                if (miss) continue;
                best = tmin;
                found = true;
                hit = new RaycastHit { distance = tmin, collider = b.c };
            }
            return found;
        }
    }
}
