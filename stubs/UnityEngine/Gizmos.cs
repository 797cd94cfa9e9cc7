// Stand-in for the game engine's Gizmos (UnityEngine): editor drawing, which does nothing here.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static Matrix4x4 matrix { get; set; }

        public static void DrawCube(Vector3 pcenter, Vector3 psize) { }
    }
}
