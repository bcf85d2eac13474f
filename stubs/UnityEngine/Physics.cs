// Stand-in for the Unity engine: plain physics with axis-aligned shapes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        internal virtual void Bounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }

        internal bool Live => enabled && !destroyed && go.activeInHierarchy;

        internal Rigidbody Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                Vector3 p = transform.TransformPoint(center + Vector3.Scale(corner, size));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            Vector3 c = transform.TransformPoint(center);
            min = c - Vector3.one * r;
            max = c + Vector3.one * r;
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        Vector3 v;
        Vector3 pending;
        public Vector3 velocity { get { return v; } set { v = value; } }

        public void AddForce(Vector3 force)
        {
            pending += force / mass * Physics.Step;
        }

        internal void Move(List<Collider> colliders)
        {
            v += pending;
            pending = Vector3.zero;
            if (useGravity) v += new Vector3(0, -9.81f, 0) * Physics.Step;
            v *= 1 - drag * Physics.Step;
            transform.position += v * Physics.Step;
            foreach (Collider own in GetComponents<Collider>())
            {
                if (!own.Live || own.isTrigger) continue;
                foreach (Collider other in colliders)
                {
                    if (other.isTrigger || other.go == go) continue;
                    Rigidbody body = other.Body;
                    // Dynamic bodies are pushed out only of static or kinematic colliders, so two
                    // dynamic bodies pass through each other. No OnCollision messages are sent,
                    // unlike Unity.
                    if (body != null && !body.isKinematic) continue;
                    PushOut(own, other);
                }
            }
        }

        void PushOut(Collider own, Collider other)
        {
            own.Bounds(out Vector3 a0, out Vector3 a1);
            other.Bounds(out Vector3 b0, out Vector3 b1);
            float ox = Math.Min(a1.x, b1.x) - Math.Max(a0.x, b0.x);
            float oy = Math.Min(a1.y, b1.y) - Math.Max(a0.y, b0.y);
            float oz = Math.Min(a1.z, b1.z) - Math.Max(a0.z, b0.z);
            if (ox <= 0 || oy <= 0 || oz <= 0) return;
            if (oy <= ox && oy <= oz)
            {
                transform.position += Vector3.up * (a0.y + a1.y > b0.y + b1.y ? oy : -oy);
                v.y = 0;
            }
            else if (ox <= oz)
            {
                transform.position += Vector3.right * (a0.x + a1.x > b0.x + b1.x ? ox : -ox);
                v.x = 0;
            }
            else
            {
                transform.position += Vector3.forward * (a0.z + a1.z > b0.z + b1.z ? oz : -oz);
                v.z = 0;
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        internal const float Step = 0.02f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static List<Collider> All()
        {
            return Engine.Active<Collider>().FindAll(c => c.enabled);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in All())
            {
                // Rays here test each collider's axis-aligned bounds, so a sphere or a rotated box
                // counts as its enclosing box. Unity tests the true shape.
                c.Bounds(out Vector3 min, out Vector3 max);
                if (origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y && origin.z > min.z && origin.z < max.z)
                    continue;
                float enter = 0, exit = float.MaxValue;
                if (!Slab(origin.x, d.x, min.x, max.x, ref enter, ref exit) || !Slab(origin.y, d.y, min.y, max.y, ref enter, ref exit)
                    || !Slab(origin.z, d.z, min.z, max.z, ref enter, ref exit))
                    continue;
                if (enter <= maxDistance && enter < best)
                {
                    best = enter;
                    hitInfo = new RaycastHit { collider = c, distance = enter, point = origin + d * enter };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
            float t0 = (min - o) / d, t1 = (max - o) / d;
            enter = Math.Max(enter, Math.Min(t0, t1));
            exit = Math.Min(exit, Math.Max(t0, t1));
            return enter <= exit;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var list = new List<Collider>();
            foreach (Collider c in All())
            {
                // Like Raycast, this tests axis-aligned bounds rather than the collider's true
                // shape, as Unity would.
                c.Bounds(out Vector3 min, out Vector3 max);
                var near = new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
                if ((near - position).magnitude <= radius) list.Add(c);
            }
            return list.ToArray();
        }

        internal static void Simulate()
        {
            List<Collider> colliders = All();
            foreach (Rigidbody rb in Engine.Active<Rigidbody>())
            {
                if (!rb.isKinematic) rb.Move(colliders);
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.go == b.go || !(a.isTrigger || b.isTrigger) || (a.Body == null && b.Body == null)) continue;
                    a.Bounds(out Vector3 a0, out Vector3 a1);
                    b.Bounds(out Vector3 b0, out Vector3 b1);
                    if (a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z) now.Add((a, b));
                }
            }
            foreach (var pair in now)
            {
                string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(pair.Item1, pair.Item2, message);
            }
            foreach (var pair in touching)
            {
                if (!now.Contains(pair)) Send(pair.Item1, pair.Item2, "OnTriggerExit");
            }
            touching = now;
        }

        static void Send(Collider a, Collider b, string message)
        {
            if (a.Live && b.Live) a.gameObject.SendMessage(message, b);
            if (a.Live && b.Live) b.gameObject.SendMessage(message, a);
        }

        internal static void Reset()
        {
            touching.Clear();
        }
    }
}
