/*
 * Represents one tab button: Init shows the icon for its group and stores the click callback, and
 * SetSelect drives the animator's isSelect flag while remembering it so OnEnable can reapply it.
 */
using System;
using UnityEngine;

public class UIDatabaseTabBase : MonoBehaviour
{
    public GameObject[] icons;
    [HideInInspector]
    public EnumStarGroup tab;

    private Animator animator;
    private Action<UIDatabaseTabBase> onTabClick;
    private bool nowSelect;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        EventTriggerListener.Get(gameObject).onClick = OnTabClick;
    }

    private void OnEnable()
    {
        SetSelect(nowSelect);
    }

    public void Init(EnumStarGroup setTab, Action<UIDatabaseTabBase> callback)
    {
        tab = setTab;
        // The icon is picked by the enum's integer value: value 1 activates icons[1] and hides the
        // rest, and a value beyond the array leaves every icon hidden.
        var index = (int) tab;
        for (var i = 0; i < icons.Length; i++)
        {
            if (index == i)
            {
                icons[i].SetActive(true);
            }
            else
            {
                icons[i].SetActive(false);
            }
        }
        onTabClick = callback;
    }

    public void SetSelect(bool isSelect)
    {
        nowSelect = isSelect;
        if (animator.isInitialized)
        {
            animator.SetBool("isSelect", isSelect);
        }
    }

    private void OnTabClick(GameObject obj)
    {
        if (onTabClick != null) onTabClick(this);
    }
}
