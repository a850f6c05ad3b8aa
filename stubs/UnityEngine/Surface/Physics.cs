// Stand-in for Unity's 3D physics API (Rigidbody, colliders, Physics queries, RaycastHit, Ray): queries test rays against the colliders' boxes; no simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    /// <summary>Keeps velocity and the flags; forces change the velocity (mass 1), nothing is integrated.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
                case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
                default: velocity += force * Time.fixedDeltaTime; break;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        /// <summary>World-space box of the collider (rotation ignored).</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * radius * transform.lossyScale.x)); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(new Vector3(2f * radius, height, 2f * radius), transform.lossyScale)); } }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
        public Vector3 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public struct Ray
    {
        Vector3 m_Direction;
        public Vector3 origin { get; set; }
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; m_Direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + m_Direction * distance; }
    }

    /// <summary>Queries run against the boxes of the active, enabled colliders of live objects.</summary>
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public const int DefaultRaycastLayers = -5;

        static RaycastHit[] Cast(Ray ray, float radius, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Engine.FindObjects(typeof(Collider), false).Cast<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                if (radius > 0f) b.extents += Vector3.one * radius;
                if (b.Contains(ray.origin)) continue; // as in the engine, a cast starting inside a collider does not hit it
                if (IntersectRay(b, ray, out float d) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(origin, direction, out RaycastHit _); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = Cast(ray, 0f, maxDistance, layerMask);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return Cast(ray, 0f, maxDistance, layerMask); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return Cast(new Ray(origin, direction), 0f, maxDistance, layerMask); }
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        { return Cast(new Ray(origin, direction), radius, maxDistance, layerMask); }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Engine.FindObjects(typeof(Collider), false).Cast<Collider>()
                .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(ClosestPoint(c.bounds, position), position) <= radius).ToArray();
        }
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
        static Vector3 ClosestPoint(Bounds b, Vector3 p) { return Vector3.Max(b.min, Vector3.Min(b.max, p)); }
    }
}
