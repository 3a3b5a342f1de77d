// Stand-in for the Unity engine: Physics queries (rays and box casts against collider bounds), RaycastHit, Physics2D.
using System;

namespace UnityEngine
{
    public struct RaycastHit
    {
        Vector3 m_point, m_normal;
        float m_distance;
        Collider m_collider;

        public Vector3 point { get { return m_point; } set { m_point = value; } }
        public Vector3 normal { get { return m_normal; } set { m_normal = value; } }
        public float distance { get { return m_distance; } set { m_distance = value; } }
        public Collider collider { get { return m_collider; } set { m_collider = value; } }
        public Transform transform { get { return m_collider != null ? m_collider.transform : null; } }
        public Rigidbody rigidbody { get { return m_collider != null ? m_collider.attachedRigidbody : null; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static readonly Vector3 defaultGravity = new Vector3(0f, -9.81f, 0f);
        static Vector3 s_gravity = defaultGravity;

        static Physics() { Host.reset += () => { s_gravity = defaultGravity; }; }

        public static Vector3 gravity { get { return s_gravity; } set { s_gravity = value; } }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(null, ray, Vector3.zero, out hitInfo, maxDistance, layerMask);
        }
        public static bool Raycast(Ray ray, float maxDistance, int layerMask)
        {
            RaycastHit h;
            return Cast(null, ray, Vector3.zero, out h, maxDistance, layerMask);
        }

        internal static bool RaycastExcept(Collider self, Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(self, ray, Vector3.zero, out hitInfo, maxDistance, layerMask);
        }

        // The box is swept as its world AABB (Minkowski sum with each collider's bounds).
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo,
            Quaternion orientation, float maxDistance, int layerMask)
        {
            Vector3 ext = Vector3.zero;
            for (int i = 0; i < 8; i++)
                ext = Vector3.Max(ext, Abs(orientation * new Vector3((i & 1) != 0 ? halfExtents.x : -halfExtents.x,
                    (i & 2) != 0 ? halfExtents.y : -halfExtents.y, (i & 4) != 0 ? halfExtents.z : -halfExtents.z)));
            return Cast(null, new Ray(center, direction), ext, out hitInfo, maxDistance, layerMask);
        }

        static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        // Nearest enabled collider on an active object in the mask; a cast starting inside a collider does not hit it.
        static bool Cast(Collider except, Ray ray, Vector3 grow, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (c == except || !c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                b.extents += grow;
                float d;
                if (b.Contains(ray.origin) || !b.IntersectRay(ray, out d) || d > maxDistance) continue;
                if (found && d >= hitInfo.distance) continue;
                found = true;
                hitInfo.distance = d;
                hitInfo.collider = c;
                hitInfo.normal = FaceNormal(b, ray.GetPoint(d));
                hitInfo.point = ray.GetPoint(d) - Vector3.Scale(hitInfo.normal, grow);
            }
            return found;
        }

        static Vector3 FaceNormal(Bounds b, Vector3 p)
        {
            Vector3 rel = p - b.center, e = b.extents;
            int axis = 0;
            float best = -1f;
            for (int i = 0; i < 3; i++)
            {
                float f = e[i] > 0f ? Math.Abs(rel[i]) / e[i] : float.MaxValue;
                if (f > best) { best = f; axis = i; }
            }
            Vector3 n = Vector3.zero;
            n[axis] = rel[axis] >= 0f ? 1f : -1f;
            return n;
        }
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// A Collider2D kind without an override never reports an overlap in this stub; in Unity
        /// every collider shape answers point overlap tests.
        /// </summary>
        internal virtual bool OverlapPoint(Vector2 p) { return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;

        internal override bool OverlapPoint(Vector2 p)
        {
            Vector3 local = transform.InverseTransformPoint(p);
            return Math.Abs(local.x - offset.x) <= size.x * 0.5f && Math.Abs(local.y - offset.y) <= size.y * 0.5f;
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            // The first match in scene order is returned here; Unity returns the overlapping
            // collider with the lowest Z coordinate when several overlap the point.
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider2D)))
            {
                Collider2D c = (Collider2D)o;
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(point)) return c;
            }
            return null;
        }
    }
}
