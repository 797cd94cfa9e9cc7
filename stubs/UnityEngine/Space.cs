// Stand-in for the game engine's Space (UnityEngine).
namespace UnityEngine
{
    public enum Space
    {
        Self = 1
    }
}
