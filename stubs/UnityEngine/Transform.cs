// Part of the plain stand-in for the Unity engine: Transform. A child's world position and rotation follow its
// parent (translation, no scaling by the parent); localScale is the object's own; children keep the order parented.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 mLocalPosition = Vector3.zero;
        internal Quaternion mLocalRotation = Quaternion.identity;
        internal Vector3 mLocalScale = Vector3.one;
        internal Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();

        internal override void PrepareCopy()
        {
            mParent = null;
            mChildren = new List<Transform>();
        }

        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.position + mLocalPosition; }
            set { mLocalPosition = mParent == null ? value : value - mParent.position; }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Quaternion localRotation
        {
            get { return mLocalRotation; }
            set { mLocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return mLocalScale; }
            set { mLocalScale = value; }
        }

        /// <summary>Setting it keeps the world position and rotation, as in Unity.</summary>
        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                if (mParent != null) mParent.mChildren.Remove(this);
                mParent = value;
                if (mParent != null) mParent.mChildren.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public int childCount { get { return mChildren.Count; } }

        public int GetChildCount()
        {
            return mChildren.Count;
        }

        public Transform GetChild(int index)
        {
            return mChildren[index];
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(mChildren).GetEnumerator();
        }

        /// <summary>Along the object's own axes, as Unity's default Space.Self.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        /// <summary>Euler angles in degrees around the object's own axes.</summary>
        public void Rotate(Vector3 eulerAngles)
        {
            mLocalRotation = mLocalRotation * Quaternion.Euler(eulerAngles);
        }

        /// <summary>Old API: angle in radians around a local axis.</summary>
        public void RotateAroundLocal(Vector3 axis, float angle)
        {
            mLocalRotation = mLocalRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
        }
    }
}
