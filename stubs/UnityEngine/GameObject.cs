// Stand-in for UnityEngine's GameObject: name, active state, components and hierarchy
// lookups; activation runs the lifecycle through the runtime.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isActive = true;
        internal bool keepOnLoad;
        internal bool isAsset;
        private Transform trans;

        // Every object gets a RectTransform, so UI code finds one wherever it looks.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // In Unity a GameObject built in code gets a plain Transform, so a cast to
            // RectTransform that passes here fails there.
            trans = new RectTransform();
            trans.gameObject = this;
            this.components.Add(trans);
            Runtime.Register(this);
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        // A registered prefab or a Resources placeholder: kept out of the live scene.
        internal bool IsAsset
        {
            get { return trans.root.gameObject.isAsset; }
        }

        public Transform transform
        {
            get { return trans; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return isActive; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!isActive || destroyed)
                {
                    return false;
                }
                Transform p = trans.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // A destroyed object silently ignores the call here; in Unity, touching a destroyed
            // GameObject throws MissingReferenceException.
            if (isActive == value || destroyed)
            {
                return;
            }
            isActive = value;
            Runtime.Refresh(this);
        }

        // Components

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return trans;
            }
            Component c = Runtime.CreateComponent(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour)
            {
                Runtime.AddBehaviour((MonoBehaviour)c);
                Runtime.RefreshBehaviour((MonoBehaviour)c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(this, typeof(T), list);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(this, typeof(T), includeInactive, list);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(this, typeof(T), includeInactive, list);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = trans; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    Component c = t.gameObject.GetComponent(typeof(T));
                    if (c != null)
                    {
                        return (T)(object)c;
                    }
                }
            }
            return default(T);
        }

        private static void Collect<T>(GameObject go, Type type, List<T> list)
        {
            foreach (Component c in go.components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    list.Add((T)(object)c);
                }
            }
        }

        // As Unity: the object asked is always searched; below it, an inactive child (and what is
        // under it) only with includeInactive.
        private static void CollectInChildren<T>(GameObject go, Type type, bool includeInactive, List<T> list)
        {
            Collect(go, type, list);
            foreach (Transform child in go.trans.children)
            {
                if (includeInactive || child.gameObject.activeSelf)
                {
                    CollectInChildren(child.gameObject, type, includeInactive, list);
                }
            }
        }

        // Finding objects

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Runtime.LiveObjects())
            {
                if (go.activeInHierarchy && Runtime.MatchesPath(go, name))
                {
                    return go;
                }
            }
            return null;
        }
    }
}
