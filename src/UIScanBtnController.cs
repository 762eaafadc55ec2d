/*
 * Gates a HUD scan button: clicks reach the callback stored by Init only while canScan is true.
 * The ring colors and the Animator's "active" bool and "DOWN" trigger drive how it looks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIScanBtnController : MonoBehaviour {

    public Button scanBtn;
	public Image[] rings;

    private Animator animator;

	[HideInInspector]
    public bool canScan;

    private System.Action scanBtnCallback;

    void Awake()
    {
        scanBtn.onClick.AddListener(OnScanBtnClick);
        animator = GetComponent<Animator>();
    }

	public void Init(System.Action callback)
	{
		scanBtnCallback = callback;
        canScan = false;
	}

	public void SetScanColor(Color color)
	{
		for(int i=0; i<rings.Length; i++)
		{
			rings[i].color = color;
		}
	}

	public void EnableScan(bool enable)
	{
		canScan = enable;
	}

    public void EffectScan(bool isEffect)
    {
        if (null != animator)
        {
            animator.SetBool("active", isEffect);
        }
    }

    public void EffectScanDown()
    {
        if (null != animator)
        {
            animator.SetTrigger("DOWN");
        }
    }


	private void OnScanBtnClick()
	{
		// Init resets canScan to false, so clicks do nothing until EnableScan(true) is called.
		if(!canScan)
		{
			return;
		}

		if(null != scanBtnCallback)
		{
			scanBtnCallback();
		}
	}
}
