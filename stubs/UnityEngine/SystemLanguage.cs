// Stand-in for the game engine's SystemLanguage (UnityEngine), with the languages told apart here.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        English = 10,
        French = 14,
        German = 15,
        Italian = 21,
        Unknown = 42
    }
}
