// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform par;
        Vector3 lp = Vector3.zero, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        internal Transform() { }

        internal void SetLocal(Vector3 p, Quaternion r, Vector3 s) { lp = p; lr = r; ls = s; }
        internal void Attach(Transform p)
        {
            if (par != null) par.children.Remove(this);
            par = p;
            if (p != null) p.children.Add(this);
        }

        public Transform parent { get { return par; } set { SetParent(value, true); } }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Attach(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = p == null ? scale : Div(scale, p.lossyScale);
            }
            if (go != null) EngineHost.Sync(go);
        }

        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index out of range throws List's ArgumentOutOfRangeException here, where Unity throws
        /// its own UnityException.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
        public Vector3 position
        {
            get { return par == null ? lp : par.TransformPoint(lp); }
            set { lp = par == null ? value : par.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return par == null ? lr : par.rotation * lr; }
            set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// This multiplies the scales of the parents component by component and ignores their
        /// rotations. Unity's lossyScale comes from the whole world matrix, so under a rotated
        /// parent with non-uniform scale the two give different results.
        /// </summary>
        public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 m = Matrix4x4.TRS(lp, lr, ls);
                return par == null ? m : par.localToWorldMatrix * m;
            }
        }
        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            p = lr * Vector3.Scale(ls, p) + lp;
            return par == null ? p : par.TransformPoint(p);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (par != null) p = par.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(lr) * (p - lp), ls);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }
    }

    public enum Space { World, Self }
}
