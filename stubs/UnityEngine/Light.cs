// Stand-in for the game engine's Light (UnityEngine): nothing is lit here.
namespace UnityEngine
{
    public class Light : Behaviour
    {
    }
}
