// Stand-in for the game engine's Rigidbody (UnityEngine): plain state; only triggers are simulated.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public CollisionDetectionMode collisionDetectionMode;
        public Vector3 velocity;

        public void AddExplosionForce(float pexplosionForce, Vector3 pexplosionPosition, float pexplosionRadius)
        {
            if (isKinematic)
                return;
            Vector3 d = transform.position - pexplosionPosition;
            velocity += (d.sqrMagnitude > 0f ? d.normalized : Vector3.up) * pexplosionForce;
        }
    }
}
