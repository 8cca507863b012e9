// Stands in for the Unity engine: UnityEngine.Transform (parent tree, local/world position, rotation, scale).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        Vector3 mLocalPosition = Vector3.zero;
        Quaternion mLocalRotation = Quaternion.identity;
        Vector3 mLocalScale = Vector3.one;

        public bool hasChanged { get; set; }

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.mParent != null) t = t.mParent;
                return t;
            }
        }

        public int childCount { get { return mChildren.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= mChildren.Count) throw new UnityException("Transform child out of bounds");
            return mChildren[index];
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == mParent) return;
            for (Transform t = p; t != null; t = t.mParent)
            {
                if (t == this) throw new UnityException("Cannot make a transform a child of itself");
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = mGameObject.activeInHierarchy;
            if (mParent != null) mParent.mChildren.Remove(this);
            mParent = p;
            bool joined = false;
            if (p != null)
            {
                p.mChildren.Add(this);
                if (mGameObject.mIsAsset && !p.mGameObject.mIsAsset)
                {
                    Engine.MoveIntoScene(mGameObject);
                    joined = true;
                }
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                mLocalScale = new Vector3(SafeDiv(scale.x, ps.x), SafeDiv(scale.y, ps.y), SafeDiv(scale.z, ps.z));
            }
            hasChanged = true;
            bool nowActive = mGameObject.activeInHierarchy;
            // An asset object put under a scene object joins the scene and wakes up there.
            if (joined)
            {
                if (nowActive) Engine.HierarchyActiveChanged(mGameObject, true);
            }
            else if (wasActive != nowActive)
            {
                Engine.HierarchyActiveChanged(mGameObject, nowActive);
            }
        }

        static float SafeDiv(float a, float b) { return b == 0f ? a : a / b; }

        public void DetachChildren()
        {
            foreach (Transform c in mChildren.ToArray()) c.SetParent(null, true);
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.mParent)
            {
                if (t == p) return true;
            }
            return false;
        }

        // Child by name, or by path "a/b/c" below this transform.
        public Transform Find(string n)
        {
            if (n == null) return null;
            string[] parts = n.Split('/');
            Transform cur = this;
            foreach (string part in parts)
            {
                if (part.Length == 0) continue;
                Transform next = null;
                if (part == "..")
                {
                    next = cur.mParent;
                }
                else
                {
                    foreach (Transform c in cur.mChildren)
                    {
                        if (c.name == part)
                        {
                            next = c;
                            break;
                        }
                    }
                }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }

        public Transform FindChild(string n) { return Find(n); }

        public int GetSiblingIndex() { return mParent != null ? mParent.mChildren.IndexOf(this) : Engine.RootIndex(mGameObject); }

        public void SetSiblingIndex(int index)
        {
            // On a root transform this returns without moving anything, while Unity reorders the
            // scene's root objects.
            if (mParent == null) return;
            List<Transform> list = mParent.mChildren;
            list.Remove(this);
            if (index < 0) index = 0;
            if (index > list.Count) index = list.Count;
            list.Insert(index, this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

        public Vector3 localPosition
        {
            get { return mLocalPosition; }
            set { mLocalPosition = value; hasChanged = true; }
        }

        public Quaternion localRotation
        {
            get { return mLocalRotation; }
            set { mLocalRotation = Quaternion.Normalize(value); hasChanged = true; }
        }

        public Vector3 localScale
        {
            get { return mLocalScale; }
            set { mLocalScale = value; hasChanged = true; }
        }

        public Vector3 localEulerAngles
        {
            get { return mLocalRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.localToWorldMatrix.MultiplyPoint3x4(mLocalPosition); }
            set { localPosition = mParent == null ? value : mParent.worldToLocalMatrix.MultiplyPoint3x4(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (mParent == null) return mLocalScale;
                return Vector3.Scale(mParent.lossyScale, mLocalScale);
            }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(mLocalPosition, mLocalRotation, mLocalScale);
                return mParent == null ? local : mParent.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint3x4(p); }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint3x4(p); }
        public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        public Vector3 InverseTransformDirection(float x, float y, float z) { return InverseTransformDirection(new Vector3(x, y, z)); }
        public Vector3 TransformVector(Vector3 v) { return localToWorldMatrix.MultiplyVector(v); }
        public Vector3 InverseTransformVector(Vector3 v) { return worldToLocalMatrix.MultiplyVector(v); }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.World) position += translation;
            else position += TransformDirection(translation);
        }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

        public void Translate(Vector3 translation, Transform relativeTo)
        {
            if (relativeTo != null) position += relativeTo.TransformDirection(translation);
            else position += translation;
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = rotation * (Quaternion.Inverse(rotation) * q * rotation);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target) { if (target != null) LookAt(target.position, Vector3.up); }
        public void LookAt(Transform target, Vector3 worldUp) { if (target != null) LookAt(target.position, worldUp); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public void SetPositionAndRotation(Vector3 p, Quaternion r)
        {
            position = p;
            rotation = r;
        }

        // Copies the local placement (used by Instantiate).
        internal void CopyLocal(Transform from)
        {
            mLocalPosition = from.mLocalPosition;
            mLocalRotation = from.mLocalRotation;
            mLocalScale = from.mLocalScale;
        }
    }
}
