// Stand-in for UnityEngine.Events: the UnityAction delegate and UnityEvent with listeners added
// at run time (AddListener, RemoveAllListeners, Invoke). The listeners a scene file sets are
// persistent, as in Unity: RemoveAllListeners leaves them, and they run before the others.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> persistentListeners = new List<UnityAction>();
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        // A listener set in the scene file (the editor's UnityEventTools.AddPersistentListener).
        public void AddPersistentListener(UnityAction call)
        {
            persistentListeners.Add(call);
        }

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in persistentListeners.ToArray())
            {
                call();
            }
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}
