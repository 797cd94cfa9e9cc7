// Stand-in for the game engine's Matrix4x4 (UnityEngine): only handed to Gizmos, which draw nothing.
namespace UnityEngine
{
    public struct Matrix4x4
    {
    }
}
