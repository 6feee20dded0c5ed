// Stand-in for UnityEngine's Component and Behaviour: the owner GameObject, component lookups
// and the enabled flag.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform
        {
            get { return owner != null ? owner.transform : null; }
        }

        public override string name
        {
            get { return owner != null ? owner.name : base.name; }
            set
            {
                if (owner != null)
                {
                    owner.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public T GetComponent<T>()
        {
            return owner != null ? owner.GetComponent<T>() : default(T);
        }

        public T GetComponentInChildren<T>()
        {
            return owner != null ? owner.GetComponentInChildren<T>() : default(T);
        }

        public Component GetComponent(Type type)
        {
            return owner != null ? owner.GetComponent(type) : null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner != null ? owner.GetComponentsInChildren<T>() : new T[0];
        }

        public T GetComponentInParent<T>()
        {
            return owner != null ? owner.GetComponentInParent<T>() : default(T);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                // Only a MonoBehaviour's change reaches the runtime; for a Camera or AudioSource
                // the flag is merely stored, whereas in Unity disabling them stops drawing or
                // sound.
                if (this is MonoBehaviour && owner != null)
                {
                    Runtime.RefreshBehaviour((MonoBehaviour)this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && owner != null && owner.activeInHierarchy; }
        }
    }
}
