// Stand-in for the Unity engine: bodies move by their velocity; no gravity, drag or contact solving (the host sends contacts).
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float drag, angularDrag = 0.05f, gravityScale = 1f, mass = 1f;
        public Vector2 velocity;
        public bool isKinematic;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void MovePosition(Vector2 position) => this.position = position;

        public void AddForce(Vector2 force)
        {
            if (!isKinematic) velocity += force * (Time.fixedDeltaTime / mass);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }

    public class CompositeCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collision2D(GameObject gameObject) { this.gameObject = gameObject; }
    }

    public static class Physics2D
    {
        // No contacts are solved here: the host sends them, so there is no pair of layers to keep apart.
        public static void IgnoreLayerCollision(int layer1, int layer2) { }
    }
}
