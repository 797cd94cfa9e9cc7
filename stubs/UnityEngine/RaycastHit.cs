// Stand-in for the game engine's RaycastHit (UnityEngine).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
    }
}
