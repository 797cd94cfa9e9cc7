// Stand-in for the game engine's Mathf (UnityEngine).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Abs(float pf) { return Math.Abs(pf); }
        public static float Min(float pa, float pb) { return pa < pb ? pa : pb; }
        public static int Min(int pa, int pb) { return pa < pb ? pa : pb; }
        public static float Max(float pa, float pb) { return pa > pb ? pa : pb; }
        public static int Max(int pa, int pb) { return pa > pb ? pa : pb; }
        public static float Sqrt(float pf) { return (float)Math.Sqrt(pf); }
        public static float Atan2(float py, float px) { return (float)Math.Atan2(py, px); }
        public static float Sign(float pf) { return pf >= 0f ? 1f : -1f; }
        public static float Round(float pf) { return (float)Math.Round(pf); }
        public static float Repeat(float pt, float plength) { return Clamp(pt - (float)Math.Floor(pt / plength) * plength, 0f, plength); }
        public static float PingPong(float pt, float plength) { pt = Repeat(pt, plength * 2f); return plength - Abs(pt - plength); }

        public static float Clamp(float pvalue, float pmin, float pmax)
        {
            if (pvalue < pmin) return pmin;
            if (pvalue > pmax) return pmax;
            return pvalue;
        }

        public static int Clamp(int pvalue, int pmin, int pmax)
        {
            if (pvalue < pmin) return pmin;
            if (pvalue > pmax) return pmax;
            return pvalue;
        }

        public static float Clamp01(float pvalue) { return Clamp(pvalue, 0f, 1f); }

        public static float Lerp(float pa, float pb, float pt) { return pa + (pb - pa) * Clamp01(pt); }

        public static float MoveTowards(float pcurrent, float ptarget, float pmaxDelta)
        {
            if (Abs(ptarget - pcurrent) <= pmaxDelta)
                return ptarget;
            return pcurrent + Sign(ptarget - pcurrent) * pmaxDelta;
        }
    }
}
