// Stand-in for the Unity engine: colliders (world-space bounds only; no contact detection) and CharacterController.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_colliderEnabled = true;
        public bool isTrigger;

        public bool enabled { get { return m_colliderEnabled; } set { m_colliderEnabled = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        // World AABB of a local box given by its centre and size.
        internal Bounds WorldBox(Vector3 localCenter, Vector3 localSize)
        {
            Vector3 h = localSize * 0.5f;
            Bounds b = new Bounds(transform.TransformPoint(localCenter - h), Vector3.zero);
            for (int i = 1; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(localCenter + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds { get { return WorldBox(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        public override Bounds bounds
        {
            get
            {
                Vector3 size = Vector3.one * (2f * radius);
                size[direction] = Math.Max(height, 2f * radius);
                return WorldBox(center, size);
            }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public override Bounds bounds
        {
            get { return sharedMesh == null ? base.bounds : WorldBox(sharedMesh.bounds.center, sharedMesh.bounds.size); }
        }
    }

    // Move translates; a downward move stops on the first collider below (ray from the foot).
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        /// <summary>
        /// This uses Unity's default skin width, but as a constant; Unity lets skinWidth be set.
        /// </summary>
        const float skinWidth = 0.08f;
        Vector3 m_velocity;
        bool m_grounded;

        public Vector3 velocity { get { return m_velocity; } }
        public bool isGrounded { get { return m_grounded; } }
        public override Bounds bounds { get { return WorldBox(center, new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius)); } }

        /// <summary>
        /// This returns nothing, where Unity returns CollisionFlags, and moves up or sideways pass
        /// through colliders; Unity blocks and slides along them.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            Vector3 foot = new Vector3(bounds.center.x, bounds.min.y, bounds.center.z);
            m_grounded = false;
            if (motion.y <= 0f)
            {
                RaycastHit hit;
                Ray down = new Ray(foot + Vector3.up * skinWidth, Vector3.down);
                if (Physics.RaycastExcept(this, down, out hit, -motion.y + 2f * skinWidth, Physics.DefaultRaycastLayers))
                {
                    m_grounded = true;
                    motion.y = Math.Min(0f, hit.point.y - foot.y);
                }
            }
            transform.position = start + motion;
            m_velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
        }
    }
}
