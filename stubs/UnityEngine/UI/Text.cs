// Stand-in for the game engine's UI Text (UnityEngine.UI): plain state.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }
}
