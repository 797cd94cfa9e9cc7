// Stand-in for the game engine's WaitForSeconds (UnityEngine).
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float pseconds) { seconds = pseconds; }
    }
}
