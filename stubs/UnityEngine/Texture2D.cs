// Stand-in for the game engine's Texture2D (UnityEngine): a blank image of the given size.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int pwidth, int pheight)
        {
            width = pwidth;
            height = pheight;
        }

        public byte[] EncodeToPNG() { return new byte[0]; }
    }
}
