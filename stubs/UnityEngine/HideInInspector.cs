// Stand-in for the game engine's HideInInspector attribute (UnityEngine): editor only.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class HideInInspector : System.Attribute
    {
    }
}
