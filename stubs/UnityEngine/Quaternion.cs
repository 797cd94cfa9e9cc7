// Stand-in for the game engine's Quaternion (UnityEngine): real rotation math, Euler order Z, X, Y.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float px, float py, float pz, float pw) { x = px; y = py; z = pz; w = pw; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion AngleAxis(float pangle, Vector3 paxis)
        {
            paxis = paxis.normalized;
            float h = pangle * Mathf.Deg2Rad * 0.5f;
            float s = (float)Math.Sin(h);
            return new Quaternion(paxis.x * s, paxis.y * s, paxis.z * s, (float)Math.Cos(h));
        }

        public static Quaternion Euler(float px, float py, float pz)
        {
            return AngleAxis(py, Vector3.up) * AngleAxis(px, Vector3.right) * AngleAxis(pz, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 peuler) { return Euler(peuler.x, peuler.y, peuler.z); }

        public Vector3 eulerAngles
        {
            get
            {
                float sinx = 2f * (w * x - y * z);
                float ex, ey, ez;
                if (Math.Abs(sinx) > 0.99999f)
                {
                    ex = (float)Math.Asin(Mathf.Clamp(sinx, -1f, 1f));
                    ey = (float)Math.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z));
                    ez = 0f;
                }
                else
                {
                    ex = (float)Math.Asin(sinx);
                    ey = (float)Math.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
                    ez = (float)Math.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
                }
                return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
            }
        }

        private static float Wrap(float pangle)
        {
            pangle %= 360f;
            if (pangle < 0f)
                pangle += 360f;
            return pangle >= 359.9999f ? 0f : pangle;
        }

        public static Quaternion Inverse(Quaternion pq) { return new Quaternion(-pq.x, -pq.y, -pq.z, pq.w); }

        public static float Dot(Quaternion pa, Quaternion pb) { return pa.x * pb.x + pa.y * pb.y + pa.z * pb.z + pa.w * pb.w; }

        public static Quaternion Lerp(Quaternion pa, Quaternion pb, float pt)
        {
            pt = Mathf.Clamp01(pt);
            if (Dot(pa, pb) < 0f)
                pb = new Quaternion(-pb.x, -pb.y, -pb.z, -pb.w);
            Quaternion r = new Quaternion(pa.x + (pb.x - pa.x) * pt, pa.y + (pb.y - pa.y) * pt, pa.z + (pb.z - pa.z) * pt, pa.w + (pb.w - pa.w) * pt);
            float m = (float)Math.Sqrt(Dot(r, r));
            return new Quaternion(r.x / m, r.y / m, r.z / m, r.w / m);
        }

        public static Quaternion LookRotation(Vector3 pforward) { return LookRotation(pforward, Vector3.up); }

        public static Quaternion LookRotation(Vector3 pforward, Vector3 pup)
        {
            // A zero forward gives identity silently here, while Unity also logs that the viewing
            // vector is zero.
            if (pforward.sqrMagnitude < 1E-12f)
                return identity;
            Vector3 f = pforward.normalized;
            Vector3 r = Vector3.Cross(pup, f);
            if (r.sqrMagnitude < 1E-12f)
                r = Vector3.Cross(Math.Abs(f.z) < 0.9f ? Vector3.forward : Vector3.right, f);
            r = r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            return FromBasis(r, u, f);
        }

        private static Quaternion FromBasis(Vector3 pr, Vector3 pu, Vector3 pf)
        {
            float m00 = pr.x, m01 = pu.x, m02 = pf.x;
            float m10 = pr.y, m11 = pu.y, m12 = pf.y;
            float m20 = pr.z, m21 = pu.z, m22 = pf.z;
            float trace = m00 + m11 + m22;
            Quaternion q;
            if (trace > 0f)
            {
                float s = (float)Math.Sqrt(trace + 1f) * 2f;
                q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            else if (m00 > m11 && m00 > m22)
            {
                float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
                q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            else if (m11 > m22)
            {
                float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
                q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            else
            {
                float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
                q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
            }
            float m = (float)Math.Sqrt(Dot(q, q));
            return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }

        public static Quaternion FromToRotation(Vector3 pfrom, Vector3 pto)
        {
            Vector3 a = pfrom.normalized;
            Vector3 b = pto.normalized;
            float d = Vector3.Dot(a, b);
            if (d > 0.999999f)
                return identity;
            if (d < -0.999999f)
            {
                Vector3 axis = Vector3.Cross(Vector3.right, a);
                if (axis.sqrMagnitude < 1E-06f)
                    axis = Vector3.Cross(Vector3.up, a);
                return AngleAxis(180f, axis);
            }
            return AngleAxis(Vector3.Angle(a, b), Vector3.Cross(a, b));
        }

        public static Quaternion operator *(Quaternion pa, Quaternion pb)
        {
            return new Quaternion(
                pa.w * pb.x + pa.x * pb.w + pa.y * pb.z - pa.z * pb.y,
                pa.w * pb.y + pa.y * pb.w + pa.z * pb.x - pa.x * pb.z,
                pa.w * pb.z + pa.z * pb.w + pa.x * pb.y - pa.y * pb.x,
                pa.w * pb.w - pa.x * pb.x - pa.y * pb.y - pa.z * pb.z);
        }

        public static Vector3 operator *(Quaternion pq, Vector3 pv)
        {
            Vector3 u = new Vector3(pq.x, pq.y, pq.z);
            Vector3 t = Vector3.Cross(u, pv) * 2f;
            return pv + t * pq.w + Vector3.Cross(u, t);
        }

        /// <summary>
        /// The absolute value makes q and -q equal here, while Unity tests the signed dot product,
        /// so it counts them as different.
        /// </summary>
        public static bool operator ==(Quaternion pa, Quaternion pb) { return Math.Abs(Dot(pa, pb)) > 0.999999f; }
        public static bool operator !=(Quaternion pa, Quaternion pb) { return !(pa == pb); }

        /// <summary>
        /// Uses the tolerant == here, while Unity's Equals compares the four components exactly.
        /// </summary>
        public override bool Equals(object pother) { return pother is Quaternion && this == (Quaternion)pother; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
    }
}
