// Stand-in for the game engine's Vector2 (UnityEngine): real vector math.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A 2D float vector that does the engine's math for the members declared here.
    /// </summary>
    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float px, float py) { x = px; y = py; }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public static Vector2 one { get { return new Vector2(1f, 1f); } }
        public static Vector2 up { get { return new Vector2(0f, 1f); } }
        public static Vector2 right { get { return new Vector2(1f, 0f); } }

        public float sqrMagnitude { get { return x * x + y * y; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

        public static Vector2 operator -(Vector2 pa, Vector2 pb) { return new Vector2(pa.x - pb.x, pa.y - pb.y); }
        public static Vector2 operator *(Vector2 pa, float pd) { return new Vector2(pa.x * pd, pa.y * pd); }
        public static bool operator ==(Vector2 pa, Vector2 pb) { return (pa - pb).sqrMagnitude < 9.99999944E-11f; }
        public static bool operator !=(Vector2 pa, Vector2 pb) { return !(pa == pb); }

        /// <summary>
        /// Equals uses the approximate ==, unlike Unity, whose Equals compares the components
        /// exactly.
        /// </summary>
        public override bool Equals(object pother) { return pother is Vector2 && this == (Vector2)pother; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }
}
