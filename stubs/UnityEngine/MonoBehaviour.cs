// Stand-in for UnityEngine's MonoBehaviour: coroutines and Invoke; the runtime calls its
// Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy found by reflection.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Lifecycle state kept by the runtime.
        internal bool awoken;
        internal bool enableCalled;
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Runtime.StartCoroutine(this, routine);
        }

        // Starts the IEnumerator method of that name (any access, no parameters).
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Runtime.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = m.Invoke(this, null) as IEnumerator;
            return Runtime.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Runtime.StopCoroutines(this, c => c.root == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Runtime.StopCoroutines(this, c => c == routine);
        }

        public void StopAllCoroutines()
        {
            Runtime.StopCoroutines(this, c => true);
        }

        public void Invoke(string methodName, float time)
        {
            Runtime.AddInvoke(this, methodName, time);
        }
    }
}
