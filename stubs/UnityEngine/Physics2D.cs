// Stand-in for the Unity engine's 2D physics, plain: bodies keep velocities and each fixed step moves simulated,
// non-static bodies (no gravity, no contact detection: contacts come from the host); forces change velocities.
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public RigidbodyType2D bodyType { get; set; }
        public bool simulated { get; set; } = true;

        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { transform.rotation = Quaternion.Euler(0, 0, value); }
        }

        public void AddForce(Vector2 force)
        {
            // Velocity changes at once by force / mass × fixedDeltaTime, whereas Unity applies
            // accumulated forces during the next physics step.
            if (bodyType == RigidbodyType2D.Dynamic) velocity += force / mass * Time.fixedDeltaTime;
        }

        public void AddForceAtPosition(Vector2 force, Vector2 position)
        {
            AddForce(force);
            Vector2 arm = position - (Vector2)transform.position;
            AddTorque(arm.x * force.y - arm.y * force.x);
        }

        public void AddTorque(float torque)
        {
            // Divides by mass where Unity divides by the body's rotational inertia.
            if (bodyType == RigidbodyType2D.Dynamic) angularVelocity += torque / mass * Time.fixedDeltaTime * Mathf.Rad2Deg;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public struct JointAngleLimits2D
    {
        public float min { get; set; }
        public float max { get; set; }
    }

    public class HingeJoint2D : Behaviour
    {
        public bool useLimits { get; set; }
        public JointAngleLimits2D limits { get; set; }
        public Rigidbody2D connectedBody { get; set; }
        public Vector2 anchor { get; set; }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            // Tests only each enabled collider's transform position against the radius, ignoring
            // shape, size and layers, unlike Unity's shape overlap.
            return World.FindAll(typeof(Collider2D)).Cast<Collider2D>()
                .Where(c => c.enabled && Vector2.Distance(c.transform.position, point) <= radius).ToArray();
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in World.FindAll(typeof(Rigidbody2D)).Cast<Rigidbody2D>().ToArray())
            {
                if (!body.simulated || body.bodyType == RigidbodyType2D.Static) continue;
                body.transform.position += (Vector3)(body.velocity * dt);
                if (body.angularVelocity != 0f) body.rotation += body.angularVelocity * dt;
            }
        }
    }
}
