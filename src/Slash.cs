/*
 * Animator state behaviour that logs a debug message from OnStateExit.
 */
using UnityEngine;

public class Slash : StateMachineBehaviour
{
    private void OnStateExit()
    {
        Debug.Log("OVER");
    }
}
