/*
 * Calls OnClose on the assigned lock panel when the animator leaves the UISpaceHUDLockOnOut state,
 * if a panel is set.
 */
using UnityEngine;

/// <summary>
/// 1 -OnClose 關閉收尾
/// </summary>
public class LockStateMachine : StateMachineBehaviour
{
	public UILockBase lockBase;

	//狀態機結束時 回調
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (null == lockBase) {
			return;
		}

		if(stateInfo.IsName("UISpaceHUDLockOnOut")) {
			lockBase.OnClose ();
		}
	}
}
