/*
 * Acts as a tab for one star group. Init activates only the icon whose index equals the group's
 * enum value, and stores a callback that receives this tab on click. SetSelect remembers the
 * selected state and feeds the animator's isSelect flag only when the animator is initialized.
 * OnEnable reapplies the remembered state, so a selection made while the animator was not ready
 * still takes effect.
 */
using UnityEngine;

public class UIMissionTabBase : MonoBehaviour {

    public GameObject[] icons;
    [HideInInspector] public EnumStarGroup tab;

    private Animator animator;
    private System.Action<UIMissionTabBase> onTabClick;
    /// <summary>
    /// Remembered apart from the animator so that OnEnable can restore it.
    /// </summary>
    private bool nowSelect;

	private void Awake()    {
        animator = GetComponent<Animator>();
        EventTriggerListener.Get( gameObject ).onClick = OnTabClick;
    }

    private void OnEnable() {
        SetSelect( nowSelect );
    }

    public void Init( EnumStarGroup setTab, System.Action<UIMissionTabBase> callback ) {
        tab = setTab;

        var index = (int)tab;

        for ( int i = 0; i < icons.Length; i ++ ) {
            if ( index == i ) {
                icons[i].SetActive( true );
            }
            else {
                icons[i].SetActive( false );
            }
        }

        onTabClick = callback;
    }

    public void SetSelect( bool isSelect ) {
        nowSelect = isSelect;
        if ( animator.isInitialized ) {
            animator.SetBool( "isSelect", isSelect );
        }
    }

    private void OnTabClick( GameObject obj ) {
        if ( onTabClick != null ) {
            onTabClick( this );
        }
    }
}
