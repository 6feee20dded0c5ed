// Stand-in for UnityEngine's Transform and RectTransform: parent and children, positions
// (world = parent world + local), Euler angles, scale and the rect values the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        internal Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return parentTransform; }
        }

        internal Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 eulerAngles
        {
            get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        // The local axes after the rotation around z (the only turn a 2D scene uses).
        public Vector3 up
        {
            get
            {
                double a = eulerAngles.z * Math.PI / 180.0;
                return new Vector3((float)-Math.Sin(a), (float)Math.Cos(a), 0f);
            }
        }

        public Vector3 right
        {
            get
            {
                double a = eulerAngles.z * Math.PI / 180.0;
                return new Vector3((float)Math.Cos(a), (float)Math.Sin(a), 0f);
            }
        }

        // The world position and angles stay, as Unity's default.
        public void SetParent(Transform p)
        {
            if (p == parentTransform)
            {
                return;
            }
            Vector3 worldPos = position;
            Vector3 worldAngles = eulerAngles;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            position = worldPos;
            eulerAngles = worldAngles;
            Runtime.Refresh(gameObject);
        }

        // A local point in world space; like position, scale and turn are left out.
        public Vector3 TransformPoint(Vector3 p)
        {
            return position + p;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Finds a child by name, or by a path of names separated by '/'.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children)
                {
                    if (c.gameObject.name == part)
                    {
                        found = c;
                        break;
                    }
                }
                if (found == null)
                {
                    return null;
                }
                t = found;
            }
            return t;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 offsetMin;
        public Vector3 anchoredPosition3D;

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
        }
    }
}
