// Stand-in for the Unity engine: Rigidbody (moves by its velocity each fixed step), ConstantForce, Collision, ContactPoint.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic, detectCollisions = true;
        public RigidbodyConstraints constraints;
        public Vector3 centerOfMass;
        public Vector3 inertiaTensor = Vector3.one;
        Vector3 m_velocity, m_angularVelocity, accel, angularAccel;
        bool sleeping;

        static Rigidbody() { Host.fixedStep += Step; }

        public Vector3 velocity { get { return m_velocity; } set { m_velocity = value; sleeping = false; } }
        public Vector3 angularVelocity { get { return m_angularVelocity; } set { m_angularVelocity = value; sleeping = false; } }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
        }

        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }

        public void Sleep() { sleeping = true; m_velocity = Vector3.zero; m_angularVelocity = Vector3.zero; }
        public void WakeUp() { sleeping = false; }
        public bool IsSleeping() { return sleeping; }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            sleeping = false;
            if (mode == ForceMode.Force) accel += force / mass;
            else if (mode == ForceMode.Acceleration) accel += force;
            else if (mode == ForceMode.Impulse) m_velocity += force / mass;
            else m_velocity += force;
        }
        public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }
        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }

        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic) return;
            sleeping = false;
            Quaternion r = transform.rotation;
            Vector3 t = mode == ForceMode.Force || mode == ForceMode.Impulse
                ? r * Divide(Quaternion.Inverse(r) * torque, inertiaTensor) : torque;
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) angularAccel += t;
            else m_angularVelocity += t;
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForceAtPosition(force, position, ForceMode.Force); }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }

        // Pushes away from the explosion (lowered by upwardsModifier), falling off linearly to zero at the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 c = worldCenterOfMass;
            float dist = Vector3.Distance(c, explosionPosition);
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float scale = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            Vector3 dir = (c - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            AddForce(dir * (explosionForce * scale), mode);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x != 0f ? a.x / b.x : 0f, b.y != 0f ? a.y / b.y : 0f, b.z != 0f ? a.z / b.z : 0f);
        }

        static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Object o in FindObjectsOfType(typeof(ConstantForce)))
            {
                ConstantForce cf = (ConstantForce)o;
                Rigidbody rb = cf.GetComponent<Rigidbody>();
                if (!cf.enabled || rb == null) continue;
                rb.AddForce(cf.force);
                rb.AddRelativeForce(cf.relativeForce);
                rb.AddTorque(cf.torque);
            }
            foreach (Object o in FindObjectsOfType(typeof(Rigidbody)))
            {
                Rigidbody rb = (Rigidbody)o;
                if (!rb.destroyed) rb.Integrate(dt);
            }
        }

        void Integrate(float dt)
        {
            Vector3 a = accel, aa = angularAccel;
            accel = Vector3.zero;
            angularAccel = Vector3.zero;
            if (isKinematic || sleeping) return;
            if (useGravity) a += Physics.gravity;
            m_velocity = (m_velocity + a * dt) * Mathf.Clamp01(1f - drag * dt);
            m_angularVelocity = (m_angularVelocity + aa * dt) * Mathf.Clamp01(1f - angularDrag * dt);
            for (int i = 0; i < 3; i++)
            {
                if (((int)constraints & (2 << i)) != 0) m_velocity[i] = 0f;
                if (((int)constraints & (16 << i)) != 0) m_angularVelocity[i] = 0f;
            }
            transform.position += m_velocity * dt;
            float w = m_angularVelocity.magnitude;
            if (w > 0f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, m_angularVelocity) * transform.rotation;
        }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force, relativeForce, torque;
    }

    public struct ContactPoint
    {
        public ContactPoint(Vector3 point, Vector3 normal) : this() { this.point = point; this.normal = normal; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
    }

    // Built by the caller of the frame loop and delivered with OnCollisionEnter/Stay/Exit.
    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];
        public Vector3 relativeVelocity;

        public Collision() { }
        public Collision(Collider collider, params ContactPoint[] contacts) { this.collider = collider; this.contacts = contacts; }

        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public GameObject gameObject { get { Rigidbody r = rigidbody; return r != null ? r.gameObject : collider != null ? collider.gameObject : null; } }
        public Transform transform { get { GameObject g = gameObject; return g != null ? g.transform : null; } }
    }
}
