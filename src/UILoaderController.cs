/*
 * Controls a loading overlay: it fades the overlay in, animates a progress slider and destroys its
 * own object when freed.
 */
using UnityEngine;
using UnityEngine.UI;


using DG.Tweening;

public class UILoaderController : MonoBehaviour
{
    public CanvasGroup loaderCanvasGroup;

    Tweener loaderTweener;

    public Slider loadingBar;

    /// <summary>
    /// Starts fully transparent and calls the callback once the 0.3 second fade to opaque finishes.
    /// </summary>
    public void Show(System.Action callback)
    {
        loaderCanvasGroup.gameObject.SetActive(true);
        loaderCanvasGroup.alpha = 0f;

        loaderCanvasGroup.DOFade(1f, 0.3f).OnComplete(() =>
            {
                if (null != callback)
                {
                    callback();
                }
            }
        );
    }

    public void SetProgress(float percent)
    {
        // Kill(false) stops the previous tween where it is, so the bar moves from its current
        // value to the new percent over 0.2 seconds.
        if (null != loaderTweener)
        {
            loaderTweener.Kill(false);
        }

        loaderTweener = loadingBar.DOValue(percent, 0.2f, false);
    }

    /// <summary>
    /// Completing the tween jumps the bar to the last requested value.
    /// </summary>
    public void EndEffectProgress()
    {
        if (null != loaderTweener)
        {
            loaderTweener.Complete();
        }
    }

    public void Free()
    {
        GameObject.Destroy(gameObject);
    }
}
