// Stand-in for the game engine's Rigidbody (UnityEngine): plain state; only triggers are simulated.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public CollisionDetectionMode collisionDetectionMode;

        public void AddExplosionForce(float pexplosionForce, Vector3 pexplosionPosition, float pexplosionRadius) { }
    }
}
