/*
 * Passes the animator's state enter and exit events to whichever callbacks a listener has
 * assigned; a null callback just skips the call.
 */
using System;
using UnityEngine;

public class StandardStateMachine : StateMachineBehaviour
{
	public Action<AnimatorStateInfo> onStateEnter;
	public Action<AnimatorStateInfo> onStateExit;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (null != onStateEnter) {
			onStateEnter (stateInfo);
		}
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (null != onStateExit) {
			onStateExit (stateInfo);
		}
	}
}
