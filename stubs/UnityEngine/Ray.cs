// Stand-in for the game engine's Ray (UnityEngine).
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 porigin, Vector3 pdirection)
        {
            origin = porigin;
            direction = pdirection.normalized;
        }
    }
}
