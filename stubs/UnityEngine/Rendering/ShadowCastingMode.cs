// Stand-in for the game engine's ShadowCastingMode (UnityEngine.Rendering).
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On,
        TwoSided,
        ShadowsOnly
    }
}
