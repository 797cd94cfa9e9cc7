// Stand-in for the game engine's SerializeField attribute (UnityEngine): Instantiate copies such fields.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute
    {
    }
}
