/*
 * Fires Animator triggers named by an EnumRoomAni value or a string, doing nothing without an
 * Animator. It caches the BoxCollider of a descendant named "BlackLight" when one exists.
 */
using UnityEngine;

public class RoomTileBase_AniState : MonoBehaviour {

	[ReadOnly]
	public Animator animator;
	[ReadOnly]
	public BoxCollider roomCollider;

	void Awake(){
		animator = GetComponent<Animator>();
		Transform blackLight = this.transform.FindGrandChild("BlackLight");
		if(null != blackLight){
			roomCollider = blackLight.GetComponent<BoxCollider>();
		}
	}

	public void ShowRoomAnimation(EnumRoomAni ani){
		if(animator == null){return;}
		animator.SetTrigger(ani.ToString());
	}

	public void ShowRoomAnimation(string animation){
		if(animator == null){return;}
		animator.SetTrigger(animation);
	}
}
