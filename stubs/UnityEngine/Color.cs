// Stand-in for the game engine's Color (UnityEngine): RGBA floats with real blending.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float pr, float pg, float pb, float pa) { r = pr; g = pg; b = pb; a = pa; }
        public Color(float pr, float pg, float pb) { r = pr; g = pg; b = pb; a = 1f; }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

        public static Color Lerp(Color pa, Color pb, float pt)
        {
            pt = Mathf.Clamp01(pt);
            return new Color(pa.r + (pb.r - pa.r) * pt, pa.g + (pb.g - pa.g) * pt, pa.b + (pb.b - pa.b) * pt, pa.a + (pb.a - pa.a) * pt);
        }

        public static Color operator *(Color pa, float pb) { return new Color(pa.r * pb, pa.g * pb, pa.b * pb, pa.a * pb); }
        /// <summary>
        /// Colors are compared exactly here, while the engine converts both to Vector4 and counts
        /// them equal when their difference is below a small epsilon.
        /// </summary>
        public static bool operator ==(Color pa, Color pb) { return pa.r == pb.r && pa.g == pb.g && pa.b == pb.b && pa.a == pb.a; }
        public static bool operator !=(Color pa, Color pb) { return !(pa == pb); }

        public override bool Equals(object pother) { return pother is Color && this == (Color)pother; }
        public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }
}
