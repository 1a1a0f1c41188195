// Stand-in for UnityEngine.Transform and UnityEngine.RectTransform (the Unity engine is not available here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;

        public Transform parent => parentT;

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentT != null) t = t.parentT;
                return t;
            }
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            Vector3 pos = position, scl = lossyScale;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(Div(scl.x, ps.x), Div(scl.y, ps.y), Div(scl.z, ps.z));
            }
            Engine.EnterScene(go, p == null ? go.inScene : p.go.inScene);
            Engine.Refresh(go);
        }

        static float Div(float a, float b) => b == 0f ? a : a / b;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        /// <summary>
        /// Write-only in this stub, while Unity's localEulerAngles can also be read.
        /// </summary>
        public Vector3 localEulerAngles { set => localRot = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        /// <summary>
        /// Write-only here as well, unlike Unity's eulerAngles, which can be read.
        /// </summary>
        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }

        public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public int childCount => children.Count;

        // On a blank placeholder the missing children are made on first lookup.
        public Transform GetChild(int index)
        {
            while (go.blank && index >= children.Count) MakeChild("Child" + children.Count);
            // On an object that is not a placeholder, an index past the last child throws List's
            // ArgumentOutOfRangeException. Unity throws its own "Transform child out of bounds"
            // exception instead.
            return children[index];
        }

        // "a/b" path lookup; on a blank placeholder each missing segment is made.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = null;
                foreach (Transform c in t.children)
                    if (c.name == part && !c.destroyed)
                    {
                        found = c;
                        break;
                    }
                if (found == null)
                {
                    if (!t.go.blank) return null;
                    found = t.MakeChild(part);
                }
                t = found;
            }
            return t;
        }

        Transform MakeChild(string n)
        {
            var child = new GameObject(n, true);
            child.blank = true;
            child.layer = go.layer;
            child.transformField.parentT = this;
            children.Add(child.transformField);
            Engine.EnterScene(child, go.inScene);
            return child.transformField;
        }

        public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            if (parentT == null) return;
            List<Transform> list = parentT.children;
            list.Remove(this);
            list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), this);
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // AddComponent<RectTransform> on a plain object turns its Transform into a RectTransform.
        internal void BecomeRect()
        {
            var r = new RectTransform { go = go, parentT = parentT, children = children, localPos = localPos, localRot = localRot, localScl = localScl };
            foreach (Transform c in children) c.parentT = r;
            if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = r;
            go.components[go.components.IndexOf(this)] = r;
            go.transformField = r;
            destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        // Pivot in the middle.
        public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);

        // Anchors are not laid out here: the upper-right corner relative to the parent; the lower-left one stays put.
        public Vector2 offsetMax
        {
            get => new Vector2(localPos.x + sizeDelta.x / 2f, localPos.y + sizeDelta.y / 2f);
            set
            {
                Vector2 min = new Vector2(localPos.x - sizeDelta.x / 2f, localPos.y - sizeDelta.y / 2f);
                sizeDelta = value - min;
                localPos = new Vector3(min.x + sizeDelta.x / 2f, min.y + sizeDelta.y / 2f, localPos.z);
            }
        }

        internal void CopyRect(RectTransform o) => sizeDelta = o.sizeDelta;
    }
}
