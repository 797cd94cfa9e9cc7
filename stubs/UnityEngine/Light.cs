// Stand-in for the game engine's Light (UnityEngine): plain state.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }
}
