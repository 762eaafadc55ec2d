/*
 * Two-state filter button: a click flips the on/off icons and reports the new state to the Init
 * callback, while ShowToggle sets the icons without reporting.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIFilterController : MonoBehaviour
{
    public Button toggleBtn;

    public GameObject offIcon;
    public GameObject onIcon;

    public GameObject tutorialObj;

    private Action<bool> onToggleClick;

    private void Awake()
    {
        toggleBtn.onClick.AddListener(OnToggleClick);
        tutorialObj.SetActive(false);
    }

    public void Init(Action<bool> toggleCallback)
    {
        onToggleClick = toggleCallback;
    }

    public void ShowToggle(bool isToggle)
    {
        onIcon.SetActive(isToggle);
        offIcon.SetActive(!isToggle);
    }

    public void ShowTutorial(bool isShow)
    {
        tutorialObj.SetActive(isShow);
    }

    //Click: Method
    public void OnToggleClick()
    {
        // The reported state is read from onIcon after flipping, so the icons are the only stored
        // toggle state.
        onIcon.SetActive(!onIcon.activeSelf);
        offIcon.SetActive(!offIcon.activeSelf);

        if (onToggleClick != null)
            onToggleClick(onIcon.activeSelf);
    }
}
