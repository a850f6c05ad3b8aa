// Stand-in for Unity's 3D physics API (Rigidbody, colliders, Physics queries, RaycastHit, Ray): queries test rays against the colliders' boxes; no simulation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    /// <summary>Keeps velocity and the flags; a force changes the velocity (mass 1), nothing is integrated.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        /// <summary>
        /// Unity queues the force and changes velocity at the next physics step, scaled by the
        /// body's mass. Here velocity changes at once with mass fixed at 1, so Force acts like
        /// Acceleration and Impulse acts like VelocityChange.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            bool once = mode == ForceMode.Impulse || mode == ForceMode.VelocityChange;
            velocity += once ? force : force * Time.fixedDeltaTime;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>World-space box of the collider (rotation ignored).</summary>
        internal virtual Bounds box { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds box { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin { get; }
        public Vector3 direction { get; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    /// <summary>Queries run against the boxes of the enabled colliders of active objects.</summary>
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        static RaycastHit[] Cast(Ray ray, float radius, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Engine.FindObjects(typeof(Collider), false).Cast<Collider>())
            {
                if (!c.enabled || c.gameObject.layer == 2) continue; // layer 2: Ignore Raycast
                Bounds b = c.box;
                // A sphere cast is approximated by growing the box by the radius on every axis.
                // Near box corners it can therefore hit where Unity's swept sphere misses.
                b.extents += Vector3.one * radius;
                if (b.Contains(ray.origin)) continue; // as in the engine, a cast starting inside a collider does not hit it
                if (IntersectRay(b, ray, out float d) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            RaycastHit[] hits = Cast(new Ray(origin, direction), 0f, maxDistance);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }
        /// <summary>
        /// Hits come sorted nearest first, while Unity returns them in no particular order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity) { return Cast(ray, 0f, maxDistance); }
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity)
        { return Cast(new Ray(origin, direction), radius, maxDistance); }

        /// <summary>Slab test; distance is where the ray enters the box.</summary>
        static bool IntersectRay(Bounds b, Ray ray, out float distance)
        {
            float tMin = 0f, tMax = float.MaxValue;
            Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                tMin = Mathf.Max(tMin, t1); tMax = Mathf.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            distance = tMin;
            return true;
        }
    }
}
