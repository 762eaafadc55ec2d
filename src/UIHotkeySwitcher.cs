/*
 * Shows the mouse or joystick hotkey icon to match the current control scheme and updates it on
 * every control switch.
 */
using UnityEngine;

public class UIHotkeySwitcher : MonoBehaviour
{
    public GameObject mouseImg;
    public GameObject joystickImg;

    void Awake()
    {
        // Removing before adding keeps this handler registered at most once; the call below then
        // applies the current control at once.
        Singleton<PlatformControllerManager>.Instance.onSwitchControl -= OnResetPlatformCtrl;
        Singleton<PlatformControllerManager>.Instance.onSwitchControl += OnResetPlatformCtrl;

        OnResetPlatformCtrl(Singleton<PlatformControllerManager>.Instance.nowControl);
    }

    void OnDestroy()
    {
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
            Singleton<PlatformControllerManager>.Instance.onSwitchControl -= OnResetPlatformCtrl;
    }

    private void OnResetPlatformCtrl(EnumPlatformControl ctrl)
    {
        // Both icons are hidden first, so any other control value leaves neither shown; the null
        // checks allow either icon to be absent.
        if (null != mouseImg) mouseImg.SetActive(false);
        if (null != joystickImg) joystickImg.SetActive(false);

        switch (ctrl)
        {
            case EnumPlatformControl.MOUSE_KEYBOARD:
                if (null != mouseImg) mouseImg.SetActive(true);
                break;

            case EnumPlatformControl.JOYSTICK:
                if (null != joystickImg) joystickImg.SetActive(true);
                break;
        }
    }
}
