// Stand-in for the game engine's Keyframe (UnityEngine).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float ptime, float pvalue) : this(ptime, pvalue, 0f, 0f) { }

        public Keyframe(float ptime, float pvalue, float pinTangent, float poutTangent)
        {
            time = ptime;
            value = pvalue;
            inTangent = pinTangent;
            outTangent = poutTangent;
        }
    }
}
