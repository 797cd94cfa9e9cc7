// Stand-in for the game engine's CursorLockMode (UnityEngine).
namespace UnityEngine
{
    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }
}
