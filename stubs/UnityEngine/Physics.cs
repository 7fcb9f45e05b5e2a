// Stand-in for Unity's physics and navigation, plain: rigidbody motion with drag, forces, a
// sphere raycast and a straight-line NavMeshAgent. No collision detection. Not Unity's code.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Moves bodies by velocity and drag, casts rays at colliders and walks agents straight to
    /// their destination.
    /// </summary>
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum ObstacleAvoidanceType { NoObstacleAvoidance, HighQualityObstacleAvoidance }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public float drag;

        /// <summary>
        /// Velocity changes at once, with Force and Acceleration scaled by deltaTime, where Unity
        /// applies forces at its next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float dt = Time.deltaTime;
            velocity += mode == ForceMode.Force ? force * dt / mass : mode == ForceMode.Impulse ? force / mass
                : mode == ForceMode.Acceleration ? force * dt : force;
        }

        public void AddExplosionForce(float force, Vector3 position, float radius)
        {
            Vector3 away = transform.position - position;
            if (away.magnitude <= radius) AddForce(away.normalized * force * (1 - away.magnitude / radius));
        }

        public void Sleep() { velocity = Vector3.zero; }

        internal void Move(float dt)
        {
            transform.position += velocity * dt;
            velocity *= System.Math.Max(0f, 1 - drag * dt);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual float Reach { get { return 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Reach { get { return radius; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override float Reach { get { return System.Math.Max(size.x, System.Math.Max(size.y, size.z)) / 2; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            Vector3 d = direction.normalized;
            foreach (var c in Host.Live.Where(g => (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.components).OfType<Collider>())
            {
                Vector3 centre = c.transform.position, o = centre - origin;
                // Unlike Unity, each collider counts as a sphere of Reach about its position,
                // ignoring its shape and a box's center.
                float r = c.Reach, along = Vector3.Dot(o, d), miss = o.magnitude * o.magnitude - along * along;
                if (c.destroyed || !c.enabled || o.magnitude <= r || miss > r * r) continue;
                float at = along - (float)System.Math.Sqrt(r * r - miss);
                if (at < 0 || at > distance || at >= best) continue;
                best = at;
                hit = new RaycastHit { collider = c, point = origin + d * at };
            }
            return hit.collider != null;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Rigidbody rigidbody;
        public ContactPoint[] contacts;
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float acceleration = 8f;
        public bool updateRotation = true;
        public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        Vector3? destination;

        public bool hasPath { get { return destination.HasValue; } }
        public bool SetDestination(Vector3 target) { destination = target; return true; }
        public void Stop() { destination = null; }

        /// <summary>
        /// Unlike Unity, there is no NavMesh path, acceleration, avoidance or turning.
        /// </summary>
        internal void Move(float dt)
        {
            if (!enabled || !destination.HasValue) return;
            Vector3 gap = destination.Value - transform.position;
            if (gap.magnitude <= speed * dt) { transform.position = destination.Value; destination = null; }
            else transform.position += gap.normalized * speed * dt;
        }
    }
}
