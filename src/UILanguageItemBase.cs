/*
 * Forwards both click and submit events on this item to the callback set by Init, passing the item
 * itself so the receiver can read its language.
 */
#define DEF_DISABLE_DEBUGLOG

using UnityEngine;


using DG.Tweening;

public class UILanguageItemBase : MonoBehaviour
{
    public EnumLanguage language;

    System.Action<UILanguageItemBase> onClick;

    void Awake()
    {
        EventTriggerListener.Get(gameObject).onClick = OnBtnClick;
        EventTriggerListener.Get(gameObject).onSubmit = OnBtnClick;
    }

    public void Init(System.Action<UILanguageItemBase> onClickCallback)
    {
        this.onClick = onClickCallback;
    }

    private void OnBtnClick(GameObject obj)
    {
        // Events that arrive before Init are ignored.
        if (null != onClick)
        {
            onClick(this);
        }
    }
}
