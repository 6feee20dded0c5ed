/*
 * When the animator exits the state this behaviour is attached to, deactivates the game manager's
 * rubyfly object and then calls its Reset.
 */
using UnityEngine;

public class Ani_RubyFly : StateMachineBehaviour { 

    override public void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex) {
        GameManager.instance.rubyfly.obj_rubyfly.SetActive(false);
        GameManager.instance.rubyfly.Reset();
    }
}
