// Stand-in for the game engine's MeshFilter (UnityEngine).
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh mesh;
    }
}
