// Stand-in for the game engine's SendMessageOptions (UnityEngine).
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
