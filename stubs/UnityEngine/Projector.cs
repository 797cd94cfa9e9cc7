// Stand-in for the game engine's Projector (UnityEngine): plain state.
namespace UnityEngine
{
    public class Projector : Behaviour
    {
    }
}
