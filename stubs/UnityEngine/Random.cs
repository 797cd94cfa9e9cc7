// Stand-in for the game engine's Random (UnityEngine), seedable with InitState.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static void InitState(int pseed) { rng = new System.Random(pseed); }

        public static float Range(float pmin, float pmax) { return pmin + (float)rng.NextDouble() * (pmax - pmin); }

        public static int Range(int pmin, int pmax) { return pmax <= pmin ? pmin : rng.Next(pmin, pmax); }
    }
}
