// Stand-in for the game engine's Vector3 (UnityEngine): real vector math.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A 3D float vector that does the engine's math for the members declared here, with the same
    /// near-zero tolerances in Normalize, Angle and ==.
    /// </summary>
    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float px, float py, float pz) { x = px; y = py; z = pz; }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public Vector3 normalized { get { return Normalize(this); } }

        public static Vector3 Normalize(Vector3 pvalue)
        {
            float m = pvalue.magnitude;
            return m > 1E-05f ? pvalue / m : zero;
        }

        public static float Dot(Vector3 pa, Vector3 pb) { return pa.x * pb.x + pa.y * pb.y + pa.z * pb.z; }

        public static Vector3 Cross(Vector3 pa, Vector3 pb)
        {
            return new Vector3(pa.y * pb.z - pa.z * pb.y, pa.z * pb.x - pa.x * pb.z, pa.x * pb.y - pa.y * pb.x);
        }

        public static float Distance(Vector3 pa, Vector3 pb) { return (pa - pb).magnitude; }

        public static Vector3 Scale(Vector3 pa, Vector3 pb) { return new Vector3(pa.x * pb.x, pa.y * pb.y, pa.z * pb.z); }

        public static Vector3 Lerp(Vector3 pa, Vector3 pb, float pt)
        {
            pt = Mathf.Clamp01(pt);
            return pa + (pb - pa) * pt;
        }

        public static Vector3 MoveTowards(Vector3 pcurrent, Vector3 ptarget, float pmaxDelta)
        {
            Vector3 d = ptarget - pcurrent;
            float m = d.magnitude;
            if (m <= pmaxDelta || m == 0f)
                return ptarget;
            return pcurrent + d / m * pmaxDelta;
        }

        public static float Angle(Vector3 pfrom, Vector3 pto)
        {
            float d = (float)Math.Sqrt(pfrom.sqrMagnitude * pto.sqrMagnitude);
            if (d < 1E-15f)
                return 0f;
            return (float)Math.Acos(Mathf.Clamp(Dot(pfrom, pto) / d, -1f, 1f)) * Mathf.Rad2Deg;
        }

        public static Vector3 operator +(Vector3 pa, Vector3 pb) { return new Vector3(pa.x + pb.x, pa.y + pb.y, pa.z + pb.z); }
        public static Vector3 operator -(Vector3 pa, Vector3 pb) { return new Vector3(pa.x - pb.x, pa.y - pb.y, pa.z - pb.z); }
        public static Vector3 operator *(Vector3 pa, float pd) { return new Vector3(pa.x * pd, pa.y * pd, pa.z * pd); }
        public static Vector3 operator *(float pd, Vector3 pa) { return new Vector3(pa.x * pd, pa.y * pd, pa.z * pd); }
        public static Vector3 operator /(Vector3 pa, float pd) { return new Vector3(pa.x / pd, pa.y / pd, pa.z / pd); }
        public static bool operator ==(Vector3 pa, Vector3 pb) { return (pa - pb).sqrMagnitude < 9.99999944E-11f; }
        public static bool operator !=(Vector3 pa, Vector3 pb) { return !(pa == pb); }

        /// <summary>
        /// Equals uses the approximate == here, so vectors closer than about 1E-05 count as equal,
        /// unlike Unity, whose Equals compares x, y and z exactly.
        /// </summary>
        public override bool Equals(object pother) { return pother is Vector3 && this == (Vector3)pother; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }
}
