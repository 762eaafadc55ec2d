// Stand-ins for UnityEngine.Rigidbody, Rigidbody2D, Collider and BoxCollider (engine physics).
// No collisions and no gravity: a rigidbody of mass 1 keeps a velocity that forces change, slowed
// by drag, and moves its object by it once per fixed step while the object is active.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        [NonSerialized] private bool m_Stepping;
        [NonSerialized] private Vector3 m_Velocity;

        public float drag { get; set; }
        public bool useGravity { get; set; } = true;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force:
                case ForceMode.Acceleration: m_Velocity += force * Time.fixedDeltaTime; break;
                default: m_Velocity += force; break;
            }
            Step();
        }

        private void Step()
        {
            if (m_Stepping) return;
            m_Stepping = true;
            StandInTick.Add(dt =>
            {
                if (this == null || m_Velocity == Vector3.zero) { m_Stepping = false; return false; }
                if (!gameObject.activeInHierarchy) return true;
                m_Velocity *= Mathf.Clamp01(1f - drag * dt);
                transform.position += m_Velocity * dt;
                return true;
            });
        }
    }

    public class Rigidbody2D : Component
    {
        [NonSerialized] private bool m_Stepping;
        [NonSerialized] private Vector2 m_Velocity;
        // Added forces wait for the next step, as in the engine, so setting the velocity does not drop them.
        [NonSerialized] private Vector2 m_Pending;

        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; Step(); } }
        public float drag { get; set; }

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            m_Pending += mode == ForceMode2D.Force ? force * Time.fixedDeltaTime : force;
            Step();
        }

        private void Step()
        {
            if (m_Stepping) return;
            m_Stepping = true;
            StandInTick.Add(dt =>
            {
                if (this == null || (m_Velocity == Vector2.zero && m_Pending == Vector2.zero)) { m_Stepping = false; return false; }
                if (!gameObject.activeInHierarchy) return true;
                m_Velocity += m_Pending;
                m_Pending = Vector2.zero;
                m_Velocity *= 1f / (1f + dt * drag);
                transform.position += (Vector3)(m_Velocity * dt);
                return true;
            });
        }
    }

    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class BoxCollider : Collider
    {
    }
}
