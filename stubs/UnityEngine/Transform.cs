// Stand-in for Unity's Transform (UnityEngine): a hierarchy whose local position, rotation and scale
// compose with the parent's.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        Transform Parent;

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Transform()
        {
        }

        //! keeps the world position, rotation and scale, as Unity does
        public Transform parent
        {
            get
            {
                return Parent;
            }
            set
            {
                Vector3 Pos = position;
                Quaternion Rot = rotation;
                Vector3 Scale = lossyScale;
                AttachTo(value);
                position = Pos;
                rotation = Rot;
                Vector3 P = Parent != null ? Parent.lossyScale : Vector3.one;
                localScale = new Vector3(Scale.x / P.x, Scale.y / P.y, Scale.z / P.z);
                Scene.Refresh(this);
            }
        }

        internal void AttachTo(Transform NewParent)
        {
            if (Parent != null)
            {
                Parent.Children.Remove(this);
            }
            Parent = NewParent;
            if (Parent != null)
            {
                Parent.Children.Add(this);
            }
        }

        public Vector3 lossyScale
        {
            // Here the lossy scale multiplies local scales per axis and ignores the parent's
            // rotation. Unity derives lossyScale from the world matrix, so the two give different
            // results under a rotated parent whose scale is uneven.
            get { return Parent == null ? localScale : Vector3.Scale(Parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get
            {
                return Parent == null ? localPosition : Parent.position + Parent.rotation * Vector3.Scale(Parent.lossyScale, localPosition);
            }
            set
            {
                if (Parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 Local = Quaternion.Inverse(Parent.rotation) * (value - Parent.position);
                Vector3 S = Parent.lossyScale;
                localPosition = new Vector3(Local.x / S.x, Local.y / S.y, Local.z / S.z);
            }
        }

        public Quaternion rotation
        {
            get { return Parent == null ? localRotation : Parent.rotation * localRotation; }
            set { localRotation = Parent == null ? value : Quaternion.Inverse(Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        //! about the local axes
        public void Rotate(Vector3 eulerAngles)
        {
            localRotation = localRotation * Quaternion.Euler(eulerAngles);
        }

        //! about an axis given in local space
        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public int childCount { get { return Children.Count; } }

        public int GetChildCount()
        {
            return Children.Count;
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }
    }
}
