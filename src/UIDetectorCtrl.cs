/*
 * Shows or hides the detector HUD and sets its animator State from the requested detector type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDetectorCtrl : TSBaseBehaviour
{
    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        var imgs = GetComponentsInChildren<Image>();
        // Every second Image found under this object, starting at index 1, gets the alert color;
        // the order is the one GetComponentsInChildren returns.
        for (var i = 1; i < imgs.Length; i = i + 2)
        {
            imgs[i].color = TSRootBehaviour<GameDataController>.Instance.alertColor;
        }
    }

    public void ShowDetector(EnumHUDDetector type)
    {
        // States: IDLE 0, NORMAL and TUTORIALENTRY 1, CLOSE 2; TUTORIALENTRY also fires its own
        // trigger, and any other type hides the detector.
        switch (type)
        {
            case EnumHUDDetector.TUTORIALENTRY:
                cacheGameObj.SetActive(true);
                animator.SetTrigger("TUTORIALENTRY");
                animator.SetInteger("State", 1);
                break;
            case EnumHUDDetector.NORMAL:
                cacheGameObj.SetActive(true);
                animator.SetInteger("State", 1);
                break;
            case EnumHUDDetector.CLOSE:
                cacheGameObj.SetActive(true);
                animator.SetInteger("State", 2);
                break;
            case EnumHUDDetector.IDLE:
                cacheGameObj.SetActive(true);
                animator.SetInteger("State", 0);
                break;
            default:
                cacheGameObj.SetActive(false);
                break;
        }
    }
}
