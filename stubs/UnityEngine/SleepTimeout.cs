// Stand-in for the game engine's SleepTimeout (UnityEngine).
namespace UnityEngine
{
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
