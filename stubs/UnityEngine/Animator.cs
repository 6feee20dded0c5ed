// Stand-in for UnityEngine's Animator: parameters and the played state are stored; nothing is
// animated. StateMachineBehaviour has only its base methods.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void Play(int stateNameHash)
        {
            parameters["state:"] = stateNameHash;
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
