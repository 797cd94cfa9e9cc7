// Stand-in for the game engine's Physics (UnityEngine): raycasts against box colliders and trigger
// messages (enter, stay, exit) between box colliders, one side with a Rigidbody, every frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        private struct Box
        {
            public BoxCollider collider;
            public Rigidbody body;
            public Vector3 center;
            public Vector3[] axes;
            public float[] extents;
            public Vector3 min;
            public Vector3 max;
        }

        private static readonly bool[,] ignored = new bool[32, 32];
        private static Dictionary<long, KeyValuePair<BoxCollider, BoxCollider>> touching = new Dictionary<long, KeyValuePair<BoxCollider, BoxCollider>>();

        public static void IgnoreLayerCollision(int player1, int player2, bool pignore)
        {
            ignored[player1, player2] = pignore;
            ignored[player2, player1] = pignore;
        }

        public static bool Raycast(Ray pray, out RaycastHit phitInfo, float pmaxDistance, int playerMask)
        {
            phitInfo = new RaycastHit();
            bool hit = false;
            float best = pmaxDistance;
            // Only box colliders are tested here, while Unity casts against every collider shape.
            foreach (BoxCollider c in Engine.Colliders)
            {
                if (c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy || (playerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                Box b = ToBox(c);
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
                int axis = -1;
                float sign = 1f;
                Vector3 d = pray.origin - b.center;
                bool miss = false;
                for (int i = 0; i < 3; i++)
                {
                    float o = Vector3.Dot(d, b.axes[i]);
                    float v = Vector3.Dot(pray.direction, b.axes[i]);
                    if (Math.Abs(v) < 1E-08f)
                    {
                        if (Math.Abs(o) > b.extents[i])
                            miss = true;
                        continue;
                    }
                    float t1 = (-b.extents[i] - o) / v, t2 = (b.extents[i] - o) / v;
                    float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                    if (near > tmin)
                    {
                        tmin = near;
                        axis = i;
                        sign = v > 0f ? -1f : 1f;
                    }
                    tmax = Math.Min(tmax, far);
                }
                if (miss || axis < 0 || tmin > tmax || tmin < 0f || tmin > best)
                    continue;
                best = tmin;
                hit = true;
                phitInfo.point = pray.origin + pray.direction * tmin;
                phitInfo.normal = b.axes[axis] * sign;
            }
            return hit;
        }

        private static Box ToBox(BoxCollider pc)
        {
            Transform t = pc.transform;
            Quaternion r = t.rotation;
            Vector3 s = t.lossyScale;
            Box b = new Box();
            b.collider = pc;
            b.center = t.TransformPoint(pc.center);
            b.axes = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
            b.extents = new[] { Math.Abs(s.x * pc.size.x) / 2f, Math.Abs(s.y * pc.size.y) / 2f, Math.Abs(s.z * pc.size.z) / 2f };
            Vector3 e = Vector3.zero;
            for (int i = 0; i < 3; i++)
                e += new Vector3(Math.Abs(b.axes[i].x), Math.Abs(b.axes[i].y), Math.Abs(b.axes[i].z)) * b.extents[i];
            b.min = b.center - e;
            b.max = b.center + e;
            return b;
        }

        private static bool Overlap(Box pa, Box pb)
        {
            if (pa.max.x < pb.min.x || pb.max.x < pa.min.x || pa.max.y < pb.min.y || pb.max.y < pa.min.y || pa.max.z < pb.min.z || pb.max.z < pa.min.z)
                return false;
            float[,] r = new float[3, 3];
            float[,] ar = new float[3, 3];
            Vector3 d = pb.center - pa.center;
            float[] t = { Vector3.Dot(d, pa.axes[0]), Vector3.Dot(d, pa.axes[1]), Vector3.Dot(d, pa.axes[2]) };
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    r[i, j] = Vector3.Dot(pa.axes[i], pb.axes[j]);
                    ar[i, j] = Math.Abs(r[i, j]) + 1E-06f;
                }
            }
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(t[i]) > pa.extents[i] + pb.extents[0] * ar[i, 0] + pb.extents[1] * ar[i, 1] + pb.extents[2] * ar[i, 2])
                    return false;
            }
            for (int j = 0; j < 3; j++)
            {
                float ra = pa.extents[0] * ar[0, j] + pa.extents[1] * ar[1, j] + pa.extents[2] * ar[2, j];
                if (Math.Abs(t[0] * r[0, j] + t[1] * r[1, j] + t[2] * r[2, j]) > ra + pb.extents[j])
                    return false;
            }
            for (int i = 0; i < 3; i++)
            {
                int i1 = (i + 1) % 3, i2 = (i + 2) % 3;
                for (int j = 0; j < 3; j++)
                {
                    int j1 = (j + 1) % 3, j2 = (j + 2) % 3;
                    float ra = pa.extents[i1] * ar[i2, j] + pa.extents[i2] * ar[i1, j];
                    float rb = pb.extents[j1] * ar[i, j2] + pb.extents[j2] * ar[i, j1];
                    if (Math.Abs(t[i2] * r[i1, j] - t[i1] * r[i2, j]) > ra + rb)
                        return false;
                }
            }
            return true;
        }

        private static bool Live(BoxCollider pc) { return !pc.destroyed && pc.enabled && pc.gameObject.activeInHierarchy; }

        /// <summary>
        /// Only overlaps between box colliders where one side is a trigger are reported, and
        /// nothing is pushed apart, while Unity handles every collider shape and also resolves
        /// solid contacts with collision messages.
        /// </summary>
        internal static void Step()
        {
            List<Box> boxes = new List<Box>();
            foreach (BoxCollider c in Engine.Colliders)
            {
                if (!Live(c))
                    continue;
                Box b = ToBox(c);
                b.body = c.attachedRigidbody;
                boxes.Add(b);
            }
            Dictionary<long, KeyValuePair<BoxCollider, BoxCollider>> now = new Dictionary<long, KeyValuePair<BoxCollider, BoxCollider>>();
            for (int i = 0; i < boxes.Count; i++)
            {
                Box a = boxes[i];
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Box b = boxes[j];
                    if ((a.body == null && b.body == null) || (!a.collider.isTrigger && !b.collider.isTrigger) || (a.body != null && a.body == b.body))
                        continue;
                    if (ignored[a.collider.gameObject.layer, b.collider.gameObject.layer] || !Overlap(a, b))
                        continue;
                    long key = ((long)a.collider.GetInstanceID() << 32) | (uint)b.collider.GetInstanceID();
                    now[key] = new KeyValuePair<BoxCollider, BoxCollider>(a.collider, b.collider);
                }
            }
            Dictionary<long, KeyValuePair<BoxCollider, BoxCollider>> before = touching;
            touching = now;
            foreach (KeyValuePair<long, KeyValuePair<BoxCollider, BoxCollider>> p in before)
            {
                if (!now.ContainsKey(p.Key) && Live(p.Value.Key) && Live(p.Value.Value))
                    Send("OnTriggerExit", p.Value.Key, p.Value.Value);
            }
            foreach (KeyValuePair<long, KeyValuePair<BoxCollider, BoxCollider>> p in now)
                Send(before.ContainsKey(p.Key) ? "OnTriggerStay" : "OnTriggerEnter", p.Value.Key, p.Value.Value);
        }

        private static void Send(string pmessage, BoxCollider pa, BoxCollider pb)
        {
            Deliver(pmessage, pa, pb);
            Deliver(pmessage, pb, pa);
        }

        private static void Deliver(string pmessage, Collider pself, Collider pother)
        {
            if (pself.destroyed || pother.destroyed)
                return;
            GameObject go = pself.gameObject;
            go.SendMessage(pmessage, pother, SendMessageOptions.DontRequireReceiver);
            Rigidbody body = pself.attachedRigidbody;
            if (body != null && body.gameObject != go)
                body.gameObject.SendMessage(pmessage, pother, SendMessageOptions.DontRequireReceiver);
        }
    }
}
