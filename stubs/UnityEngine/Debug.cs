// Stand-in for the game engine's Debug (UnityEngine): prints to the console.
namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object pmessage) { System.Console.WriteLine(pmessage); }

        public static void LogError(object pmessage) { System.Console.WriteLine("[error] " + pmessage); }
    }
}
