/*
 * Drives a lock marker that follows a target transform each frame, plays lock audio and hands
 * itself to a LockStateMachine behaviour on the animator. EffectLock with true shows the marker
 * and attaches it to the target; with false it fires the Leave trigger. OnClose hides the marker
 * and drops the target.
 */
using UnityEngine;
using UnityEngine.UI;


public class UILockBase : TSBaseBehaviour {

    [HideInInspector]
    public Animator animator;

    LockStateMachine lockSMB;

    Transform targetTrans;

    [HideInInspector]
    public Image image;

    private void Awake()
    {
        animator = cacheGameObj.GetComponent<Animator>();
        image = GetComponent<Image>();
    }

    private void Update()
    {
        if (null != targetTrans)
        {
            cacheTrans.position = targetTrans.position;
        }
    }

    public void EffectLock(bool isLock, Transform target)
    {
        // The color resets on every call, whether locking or leaving.
        SetDefColor();

        if (isLock)
        {
            targetTrans = target;

            cacheGameObj.SetActive(true);

            lockSMB = animator.GetBehaviour<LockStateMachine>();
            lockSMB.lockBase = this;
            // The audio variant depends on whether the blackout progress flag is set.
            if (Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.ENABLE_BLACKOUT))
            {
                TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceHUDRandom(AudioSpaceHUD.AudioCallType.NavDial_LockBlockout);
            }
            else
            {
                TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceHUDRandom(AudioSpaceHUD.AudioCallType.NavDial_Lock);
            }
        }
        else
        {
            //邏輯等Leav SMB在關掉
            if (animator.gameObject.activeInHierarchy)
                animator.SetTrigger("Leave");
        }
    }

    public void OnClose()
    {
        targetTrans = null;
        cacheGameObj.SetActive(false);
    }

    public void SetDefColor()
    {
        image.color = Color.white;
    }

    public void SetLockColor()
    {
        // Moves 80% of the way from the current color toward lockColor. From white, one call gives
        // 0.2 white plus 0.8 lockColor, and repeated calls approach lockColor.
        image.color = Color.Lerp(image.color, TSRootBehaviour<GameDataController>.Instance.lockColor, 0.8f);
    }
}
