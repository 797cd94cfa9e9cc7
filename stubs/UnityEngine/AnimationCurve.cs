// Stand-in for the game engine's AnimationCurve (UnityEngine): Hermite curve through its keys.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        /// <summary>
        /// keys is a plain field that holds the caller's array, so later edits to that array change
        /// this curve; the engine's keys property copies the array on get and on set.
        /// </summary>
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] pkeys) { keys = pkeys; }

        public static AnimationCurve Linear(float ptimeStart, float pvalueStart, float ptimeEnd, float pvalueEnd)
        {
            float tangent = (pvalueEnd - pvalueStart) / (ptimeEnd - ptimeStart);
            return new AnimationCurve(new Keyframe(ptimeStart, pvalueStart, 0f, tangent), new Keyframe(ptimeEnd, pvalueEnd, tangent, 0f));
        }

        public static AnimationCurve EaseInOut(float ptimeStart, float pvalueStart, float ptimeEnd, float pvalueEnd)
        {
            return new AnimationCurve(new Keyframe(ptimeStart, pvalueStart), new Keyframe(ptimeEnd, pvalueEnd));
        }

        public float Evaluate(float ptime)
        {
            if (keys == null || keys.Length == 0)
                return 0f;
            if (ptime <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (ptime > b.time)
                    continue;
                float dt = b.time - a.time;
                float t = (ptime - a.time) / dt;
                float t2 = t * t, t3 = t2 * t;
                return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * a.outTangent * dt
                    + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * b.inTangent * dt;
            }
            return keys[keys.Length - 1].value;
        }
    }
}
