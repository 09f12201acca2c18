// Stand-in for Unity's Collision2D and RaycastHit2D: what a contact message or a 2D query reports.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D(Collider2D collider, Collider2D otherCollider, Rigidbody2D rigidbody)
        {
            this.collider = collider; this.otherCollider = otherCollider; this.rigidbody = rigidbody;
        }
        // The incoming (other) collider and its body; otherCollider is the receiver's own.
        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }
        public Rigidbody2D rigidbody { get; }
        // The incoming object: its body's object when it has one, else its collider's.
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }
}
