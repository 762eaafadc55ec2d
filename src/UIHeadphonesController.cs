/*
 * Fades the headphones notice out after a hold (by default 1.5 s hold, 0.3 s fade), then calls the
 * callback and destroys its own GameObject.
 */
using UnityEngine;
using DG.Tweening;

public class UIHeadphonesController : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public float stayDuration = 1.5f;
    public float duration = 0.3f;

    public void Show(System.Action callback)
    {
        canvasGroup.DOFade(0, duration).
            SetDelay(stayDuration).
            OnComplete(() =>
            {
                if (null != callback)
                    callback();
                Destroy(this.gameObject);
            });
    }
}
