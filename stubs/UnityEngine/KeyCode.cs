// Stand-in for the game engine's KeyCode (UnityEngine), with the keys a player can type here.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        A = 97,
        C = 99,
        H = 104,
        R = 114,
        V = 118
    }
}
