/*
 * Tracks one target-panel item's lock state and readiness: on enable it plays a locked or
 * lock-then-unlock animation, and the HUD controller waits for isReady on all items.
 */
#define DEF_DISABLE_DEBUGLOG

using UnityEngine;

public class UISpaceHUDTargetItemBase : MonoBehaviour 
{
	#region public data
	public EnumTargetDashboard dashboardType;
	public Animator animator;
	
	[HideInInspector]
	public bool isLock;
	[HideInInspector]
	public bool isShowUnlock;
	[HideInInspector]
	public bool isReady;
	#endregion

	#region private data
	private readonly string animatorLocked = "LOCKED";
	private readonly string animatorUnlock = "UNLOCK";
	#endregion

	#region unity functions
	private void OnEnable()
	{
		StandardStateMachine stateMachine = animator.GetBehaviour<StandardStateMachine>();
		stateMachine.onStateEnter = OnSMEnter;
		// The unlock sequence plays once, and the item stays not ready until the animator enters
		// NO MISSION.
		if(isShowUnlock)
		{
			animator.SetTrigger(animatorLocked);
			animator.SetTrigger(animatorUnlock);
			isShowUnlock = false;
			isReady = false;
		}
		else if(isLock)
		{
			animator.SetTrigger(animatorLocked);
			isReady = true;
		}
		else
		{
			isReady = true;
		}
	}
	#endregion

	#region private sm

	private void OnSMEnter(AnimatorStateInfo info)
	{
		if(info.IsName("NO MISSION"))
		{
			isReady = true;
		}
	}
	#endregion
}
