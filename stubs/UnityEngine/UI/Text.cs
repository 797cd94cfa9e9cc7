// Stand-in for the game engine's UI Text (UnityEngine.UI), declared for the field that holds one.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
    }
}
