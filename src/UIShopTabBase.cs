/*
 * Shows one shop tab. Init picks the icon for its tab kind and stores a click callback. SetSelect
 * records whether this is the current tab, and FixedUpdate feeds that flag to the Animator's
 * isSelect parameter. Clicks pass this tab to the stored callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIShopTabBase : MonoBehaviour
{
	[HideInInspector]
	public EnumShopTab theTab;
	public GameObject iconGame;
    public GameObject iconFashion;
    public GameObject iconMisc;
    public Image strip;

	private Animator animator;
	private bool isSelect;
	private Action<UIShopTabBase> onBaseClick;

    private void Awake()
    {
        // The click arrives through EventTriggerListener rather than a Button, and the Animator is
        // optional.
        EventTriggerListener.Get(gameObject).onClick = OnClick;
        animator = GetComponent<Animator>();
    }

    private void FixedUpdate()
    {
        // The flag is pushed every physics step, but only once the Animator is initialized, so a
        // SetSelect made earlier takes effect later.
        if (null != animator)
        {
            if (animator.isInitialized)
            {
                animator.SetBool("isSelect", isSelect);
            }
        }
    }

	public void Init(EnumShopTab setTab, Action<UIShopTabBase> callback)
	{
        theTab = setTab;
        iconGame.SetActive(false);
        iconFashion.SetActive(false);
        iconMisc.SetActive(false);

        // Exactly one icon shows for Game, Fashion or Misc; any other tab value leaves all three
        // hidden.
        switch (theTab)
        {
            case EnumShopTab.Game:
                iconGame.SetActive(true);
                break;

            case EnumShopTab.Fashion:
                iconFashion.SetActive(true);
                break;

            case EnumShopTab.Misc:
                iconMisc.SetActive(true);
                break;
        }
		
		onBaseClick = callback;
	}

	public void SetSelect(EnumShopTab nowTab)
	{
		if(nowTab == theTab)
		{
			isSelect = true;
		}
		else
		{
			isSelect = false;
		}
	}

	private void OnClick(GameObject obj) 
	{
		if(null != onBaseClick)
		{
			onBaseClick(this);
		}
	}
}
