// Stand-in for the game engine's CollisionDetectionMode (UnityEngine).
namespace UnityEngine
{
    public enum CollisionDetectionMode
    {
        Discrete,
        Continuous,
        ContinuousDynamic
    }
}
