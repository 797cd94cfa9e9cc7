// Stand-in for the game engine's AudioClip (UnityEngine): a blank clip, since the art is missing.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
