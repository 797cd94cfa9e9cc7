// Stand-in for the game engine's Transform (UnityEngine): hierarchy with local and world poses.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [SerializeField] private Vector3 m_LocalPosition = Vector3.zero;
        [SerializeField] private Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] private Vector3 m_LocalScale = Vector3.one;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 position
        {
            get { return parentTransform == null ? m_LocalPosition : parentTransform.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? m_LocalRotation : parentTransform.rotation * m_LocalRotation; }
            set { m_LocalRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? m_LocalScale : Vector3.Scale(parentTransform.lossyScale, m_LocalScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        /// <summary>
        /// Always an all-zero matrix in this stub, whereas Unity gives the transform's real
        /// local-to-world matrix.
        /// </summary>
        public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4(); } }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null)
                    t = t.parentTransform;
                return t;
            }
        }

        /// <summary>
        /// With pworldPositionStays this stub keeps world position and rotation but leaves the
        /// local scale as it was, whereas Unity also adjusts the scale.
        /// </summary>
        public void SetParent(Transform pparent, bool pworldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = pparent;
            if (pparent != null)
                pparent.children.Add(this);
            if (pworldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            Engine.ActiveChanged(gameObject, was);
        }

        public Vector3 TransformPoint(Vector3 ppoint)
        {
            Vector3 p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, ppoint);
            return parentTransform == null ? p : parentTransform.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 ppoint)
        {
            if (parentTransform != null)
                ppoint = parentTransform.InverseTransformPoint(ppoint);
            Vector3 p = Quaternion.Inverse(m_LocalRotation) * (ppoint - m_LocalPosition);
            return new Vector3(Div(p.x, m_LocalScale.x), Div(p.y, m_LocalScale.y), Div(p.z, m_LocalScale.z));
        }

        private static float Div(float pa, float pb) { return pb == 0f ? 0f : pa / pb; }

        public Vector3 TransformDirection(Vector3 pdirection) { return rotation * pdirection; }

        public Vector3 InverseTransformDirection(Vector3 pdirection) { return Quaternion.Inverse(rotation) * pdirection; }

        public void Translate(Vector3 ptranslation) { Translate(ptranslation, Space.Self); }

        /// <summary>
        /// The space is ignored here and the move always follows this transform's rotation, unlike
        /// Unity, which moves along world axes for Space.World.
        /// </summary>
        public void Translate(Vector3 ptranslation, Space prelativeTo)
        {
            position += TransformDirection(ptranslation);
        }

        public void Rotate(Vector3 peulers) { Rotate(peulers, Space.Self); }

        /// <summary>
        /// The space is ignored here and the rotation is always applied locally, unlike Unity,
        /// which turns about world axes for Space.World.
        /// </summary>
        public void Rotate(Vector3 peulers, Space prelativeTo)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(peulers);
        }

        public void LookAt(Transform ptarget) { LookAt(ptarget.position); }

        public void LookAt(Vector3 pworldPosition) { rotation = Quaternion.LookRotation(pworldPosition - position, Vector3.up); }

        public Transform Find(string pname)
        {
            Transform t = this;
            foreach (string part in pname.Split('/'))
            {
                Transform found = null;
                foreach (Transform child in t.children)
                {
                    if (child.name == part)
                    {
                        found = child;
                        break;
                    }
                }
                if (found == null)
                    return null;
                t = found;
            }
            return t;
        }

        public Transform FindChild(string pname) { return Find(pname); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
