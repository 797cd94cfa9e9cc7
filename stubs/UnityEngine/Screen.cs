// Stand-in for the game engine's Screen (UnityEngine); Engine.SetScreen sets the device's screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;
        public static float dpi { get; internal set; } = 320f;
        public static int sleepTimeout { get; set; }
    }
}
