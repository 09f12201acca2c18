// Stand-in for Unity's Rigidbody2D: keeps the body's values; Physics2D.Step moves it each fixed step (no solver).
namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    [System.Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public float mass = 1f, gravityScale = 1f, drag, angularDrag = 0.05f;
        public RigidbodyConstraints2D constraints;
        public bool simulated = true;
        // Like Unity, a clone starts at rest: motion and pending forces are not serialized.
        [System.NonSerialized] public Vector2 velocity;
        [System.NonSerialized] public float angularVelocity; // degrees per second
        [System.NonSerialized] float forceX, forceY, torque;

        // Rotational inertia is taken as the mass (no shape-based inertia in the stand-in).
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity = new Vector2(velocity.x + force.x / mass, velocity.y + force.y / mass);
            else { forceX += force.x; forceY += force.y; }
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) angularVelocity += torque / mass * Mathf.Rad2Deg;
            else this.torque += torque;
        }

        // One fixed step: gravity and accumulated forces, then drag, then constraints, then the move.
        internal void Integrate(float dt, Vector2 gravity)
        {
            float vx = velocity.x + (gravity.x * gravityScale + forceX / mass) * dt;
            float vy = velocity.y + (gravity.y * gravityScale + forceY / mass) * dt;
            float w = angularVelocity + torque / mass * Mathf.Rad2Deg * dt;
            forceX = forceY = torque = 0f;
            vx /= 1f + dt * drag; vy /= 1f + dt * drag; w /= 1f + dt * angularDrag;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) vx = 0f;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) vy = 0f;
            if ((constraints & RigidbodyConstraints2D.FreezeRotation) != 0) w = 0f;
            velocity = new Vector2(vx, vy);
            angularVelocity = w;
            if (vx != 0f || vy != 0f)
            {
                Vector3 p = transform.position;
                transform.position = new Vector3(p.x + vx * dt, p.y + vy * dt, p.z);
            }
            if (w != 0f) transform.rotation = Quaternion.AngleAxis(w * dt, new Vector3(0f, 0f, 1f)) * transform.rotation;
        }
    }
}
