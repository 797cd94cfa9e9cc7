// Stand-in for the game engine's MeshRenderer (UnityEngine).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
