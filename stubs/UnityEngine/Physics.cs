// A stand-in for the Unity engine, not the engine: rigidbodies, sphere and box colliders (boxes
// stay upright), trigger messages, overlap and ray queries, and the camera's screen rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;

        /// <summary>
        /// The share of its velocity that the body loses each second, as on a rough floor.
        /// </summary>
        public float drag;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.Force)
                velocity += force * Time.fixedDeltaTime / mass;
            else if (mode == ForceMode.Acceleration)
                velocity += force * Time.fixedDeltaTime;
            else if (mode == ForceMode.Impulse)
                velocity += force / mass;
            else
                velocity += force;
        }

        public void MoveRotation(Quaternion rot)
        {
            transform.rotation = rot;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        /// <summary>
        /// Half the size of the box that holds the collider, in world units.
        /// </summary>
        internal virtual Vector3 Extents => Vector3.zero;

        /// <summary>
        /// How far the point lies outside the collider; 0 inside.
        /// </summary>
        internal virtual float Distance(Vector3 point) => (point - transform.position).magnitude;

        /// <summary>
        /// How far along the ray it first enters the collider, or -1.
        /// </summary>
        internal virtual float Enter(Ray ray) => -1;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override Vector3 Extents => Vector3.one * Radius;

        internal override float Distance(Vector3 point) => Math.Max(0, (point - transform.position).magnitude - Radius);

        internal override float Enter(Ray ray)
        {
            Vector3 m = ray.origin - transform.position;
            float b = Vector3.Dot(m, ray.direction);
            float c = m.sqrMagnitude - Radius * Radius;
            float disc = b * b - c;
            if (c <= 0 || disc < 0)
                return -1;
            float t = -b - (float)Math.Sqrt(disc);
            return t >= 0 ? t : -1;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Extents
        {
            get
            {
                // The extents ignore rotation, so a box stays aligned to the world axes however
                // its transform turns, unlike Unity's BoxCollider, which turns with its transform.
                Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal override float Distance(Vector3 point)
        {
            Vector3 d = point - transform.position;
            Vector3 e = Extents;
            return new Vector3(Math.Max(0, Math.Abs(d.x) - e.x), Math.Max(0, Math.Abs(d.y) - e.y), Math.Max(0, Math.Abs(d.z) - e.z)).magnitude;
        }

        internal override float Enter(Ray ray)
        {
            if (Distance(ray.origin) <= 0)
                return -1;
            Vector3 min = transform.position - Extents;
            Vector3 max = transform.position + Extents;
            float near = 0;
            float far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        return -1;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i];
                float t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static List<Collider> inPlay = new List<Collider>();
        private static int inPlayAt = -1;

        internal static void Clear()
        {
            touching.Clear();
        }

        private static List<Collider> Colliders()
        {
            if (inPlayAt != Host.changes)
            {
                inPlay = Host.Live().SelectMany(g => g.components).OfType<Collider>().ToList();
                inPlayAt = Host.changes;
            }
            return inPlay;
        }

        /// <summary>
        /// Every active collider that the sphere touches.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => c.Distance(position) <= radius).ToArray();
        }

        /// <summary>
        /// The nearest collider that is not a trigger along the ray within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            // Triggers are always skipped here, while Unity's Raycast hits triggers by default
            // unless queriesHitTriggers is off.
            foreach (Collider c in Colliders().Where(c => !c.isTrigger))
            {
                float t = c.Enter(ray);
                if (t >= 0 && t <= best)
                {
                    best = t;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        private static bool Touch(Collider a, Collider b)
        {
            if (a is SphereCollider sa)
                return b.Distance(a.transform.position) <= sa.Radius;
            if (b is SphereCollider sb)
                return a.Distance(b.transform.position) <= sb.Radius;
            return true;
        }

        /// <summary>
        /// Moves every rigidbody by its velocity, then sends OnTriggerEnter, OnTriggerStay and
        /// OnTriggerExit to both objects of each pair that touches where one is a trigger.
        /// </summary>
        internal static void Step()
        {
            foreach (Rigidbody rb in Host.Live().SelectMany(g => g.components).OfType<Rigidbody>())
            {
                if (rb.useGravity)
                    rb.velocity += new Vector3(0, -9.81f, 0) * Time.fixedDeltaTime;
                rb.velocity *= Math.Max(0, 1 - rb.drag * Time.fixedDeltaTime);
                // Bodies only move by their velocity: solid colliders do not stop them and no
                // OnCollision messages are sent, unlike Unity, which resolves contacts between
                // them.
                rb.transform.position += rb.velocity * Time.fixedDeltaTime;
            }

            List<Collider> colliders = Colliders();
            Vector3[] center = colliders.Select(c => c.transform.position).ToArray();
            Vector3[] extents = colliders.Select(c => c.Extents).ToArray();
            int[] order = Enumerable.Range(0, colliders.Count).OrderBy(i => center[i].x - extents[i].x).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < order.Length; i++)
            {
                int a = order[i];
                for (int j = i + 1; j < order.Length; j++)
                {
                    int b = order[j];
                    if (center[b].x - extents[b].x > center[a].x + extents[a].x)
                        break;
                    // Any pair with a trigger counts, whether or not either object has a
                    // Rigidbody, while Unity sends trigger messages only when at least one of the
                    // two has a Rigidbody.
                    if ((colliders[a].isTrigger || colliders[b].isTrigger)
                        && Math.Abs(center[a].y - center[b].y) <= extents[a].y + extents[b].y
                        && Math.Abs(center[a].z - center[b].z) <= extents[a].z + extents[b].z
                        && Touch(colliders[a], colliders[b]))
                        now.Add(a < b ? (colliders[a], colliders[b]) : (colliders[b], colliders[a]));
                }
            }

            foreach ((Collider a, Collider b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(a, b, message);
                Send(b, a, message);
            }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)).ToList())
            {
                Send(a, b, "OnTriggerExit");
                Send(b, a, "OnTriggerExit");
            }
            touching = now;
        }

        private static void Send(Collider to, Collider other, string message)
        {
            foreach (Component c in to.gameObject.components.ToList())
                Host.Send(c, message, other);
        }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;

        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// The ray from the camera through a point of the 800×600 screen, 0 0 at bottom left.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float t = (float)Math.Tan(fieldOfView * Math.PI / 360);
            Vector3 direction = transform.forward
                + transform.right * ((pos.x / 400 - 1) * t * 800 / 600)
                + transform.up * ((pos.y / 300 - 1) * t);
            return new Ray(transform.position, direction);
        }
    }
}
