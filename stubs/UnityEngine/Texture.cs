// Stand-in for the game engine's Texture (UnityEngine): plain state.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }
}
