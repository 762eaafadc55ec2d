/*
 * Passes animator state enter and exit events on to optional callbacks. On every state entry it
 * also sets the animator float RANDOMPARM to a new random value between 0.5 and 3.
 */
using System;
using UnityEngine;

/// <summary>
/// 狀態機行為管理 UI動作介面
/// </summary>
public class RoomStateMachine : StateMachineBehaviour
{
	public Action<AnimatorStateInfo> onStateEnter;	//狀態機開始時 回調
	public Action<AnimatorStateInfo> onStateExit;	//狀態機結束時 回調

	//狀態機開始時 回調
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetFloat ("RANDOMPARM", UnityEngine.Random.Range (0.5f, 3f));
		if (null != onStateEnter) {
			onStateEnter (stateInfo);
		}
	}

	//狀態機結束時 回調
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (null != onStateExit) {
			onStateExit (stateInfo);
		}
	}
}
