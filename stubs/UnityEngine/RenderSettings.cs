// Stand-in for the game engine's RenderSettings (UnityEngine): plain state.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color ambientSkyColor { get; set; } = Color.white;
        public static Color ambientEquatorColor { get; set; } = Color.white;
        public static Color ambientGroundColor { get; set; } = Color.white;
        public static float ambientIntensity { get; set; } = 1f;
    }
}
