// Stand-in for the game engine's Color32 (UnityEngine): RGBA bytes, converting to and from Color.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte pr, byte pg, byte pb, byte pa) { r = pr; g = pg; b = pb; a = pa; }

        public static implicit operator Color(Color32 pc) { return new Color(pc.r / 255f, pc.g / 255f, pc.b / 255f, pc.a / 255f); }

        public static implicit operator Color32(Color pc)
        {
            return new Color32(ToByte(pc.r), ToByte(pc.g), ToByte(pc.b), ToByte(pc.a));
        }

        private static byte ToByte(float pf) { return (byte)Math.Round(Mathf.Clamp01(pf) * 255f); }
    }
}
