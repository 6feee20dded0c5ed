/*
 * Animator state behaviour whose OnStateEnter body is empty.
 */
using UnityEngine;

public class Stand : StateMachineBehaviour
{
	public Stand()
	{
	}

	private void OnStateEnter()
	{
	}
}
