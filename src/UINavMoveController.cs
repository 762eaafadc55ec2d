/*
 * Draws a drag indicator for touch navigation and a compass for keyboard navigation, and drives
 * one shared movement loop sound from both. A touch Began places the indicator, the first Moved
 * shows it and starts the loop, and each later Moved sets line length, animation speed, volume,
 * rotation and the degree label from the offset. Keyboard input arrives as a direction vector
 * instead of a screen point. isMove and isKeyboardMove track the two inputs, so each Ended stops
 * the loop and hides the compass only when the other input is idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINavMoveController : TSBaseBehaviour
{
    public float directDisRate = 40f;
    [Range(40,400)]
    public float directDisMax = 400f;
    public float speedRate = 1f;
    public float speedMax = 5f;
    public RectTransform rectTrans;
    public Transform anchorTrans;
    [ReadOnly]
    public float sfxVolumeMax;
    public Text degreeText;
    public LayoutElement lineLayout;
    public Animator lineAnimator1;
    public Animator lineAnimator2;
    public GameObject compassRoot;
    public Transform compass;

    private bool isMove;
    private bool isKeyboardMove;
    AudioSpaceHUD.AudioCallType movementAudio;

    #region Unity內建
    void Awake()
    {
        sfxVolumeMax = directDisMax/2;
    }
    #endregion


    #region 方便外部呼叫
    public void ResetNavmove()
    {
        if (Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.ENABLE_BLACKOUT))
        { movementAudio = AudioSpaceHUD.AudioCallType.NavMovement_MoveBlockout; }
        else
        { movementAudio = AudioSpaceHUD.AudioCallType.NavMovement_Move; }
    }
    #endregion


    #region 接外部訊號
    /// <summary>
    /// Handles one phase of a touch drag, where now is a screen position. The indicator stays
    /// hidden from Began until the first Moved, and Ended hides it whether or not a drag happened.
    /// </summary>
    void UserTouchMove(TouchPhase touchPhase, Vector3 now, bool isTutorial = false)
    {
        switch (touchPhase)
        {
            case TouchPhase.Began:
                TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceHUD(AudioSpaceHUD.AudioCallType.NavMovement_Click);

                Vector3 startPos = new Vector3(now.x, now.y, 0);
                rectTrans.position = startPos;
                lineLayout.preferredHeight = 0;
                lineAnimator1.speed = 1;
                lineAnimator2.speed = 1;
                isMove = false;
                break;
            case TouchPhase.Ended:
                if(isMove == true)
                {
                    isMove = false;
                    // The loop sound is shared, so it goes on while keyboard movement does.
                    if (!isKeyboardMove)
                        TSRootBehaviour<AudioController>.Instance.StopSfxLoopAudio();
                }
                cacheGameObj.SetActive(false);
                if (!isKeyboardMove)
                {
                    compassRoot.SetActive(false);
                }
                break;
            case TouchPhase.Moved:
                Vector3 touchPos = new Vector3(now.x, now.y, 0);
                // Offset from the point placed at Began to the current touch; its squared length
                // drives line length and speed, so both grow quadratically with distance.
                Vector3 directVec = touchPos - cacheTrans.position;
                float sqr = directVec.sqrMagnitude;
                if (!isMove)
                {
                    cacheGameObj.SetActive(true);
                    if (!isTutorial)
                    {
                        compassRoot.SetActive(true);
                    }
                    TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceLoop(movementAudio);
                    isMove = true;
                }

                // With the defaults, sqr 4 gives 160, under the cap; sqr 25 gives 1000, clipped to
                // 400, which gives volume 400 * 0.5 / 200 = 1.
                float dis = sqr * directDisRate;
                if(dis >directDisMax)
                {
                    dis = directDisMax;
                }
                // Moves 20% of the way toward the target on each Moved, so the line eases to its
                // length rather than jumping.
                lineLayout.preferredHeight = Mathf.Lerp(lineLayout.preferredHeight, dis,0.2f);
                TSRootBehaviour<AudioController>.Instance.SetSfxLoopAudioVolume(dis * 0.5f / sfxVolumeMax);

                float speed = sqr * speedRate;
                if(speed > speedMax)
                {
                    speed = speedMax;
                }
                lineAnimator1.speed = speed;
                lineAnimator2.speed = speed;

                // LookAt yields a full 3D rotation; only its z angle is kept, with the sign
                // flipped, and the compass copies the result.
                anchorTrans.LookAt(now, Vector3.forward);
                anchorTrans.eulerAngles = new Vector3(0, 0, -anchorTrans.eulerAngles.z);
                compass.transform.eulerAngles = new Vector3(0, 0, anchorTrans.eulerAngles.z);
                degreeText.text = string.Format("{0}°", (int)GetVectorAngle(Vector3.up, directVec));
                break;
        }
    }

    /// <summary>
    /// Handles keyboard movement, where now is a direction vector. Moved starts the loop on its
    /// first call and then sets volume straight from the vector's squared length, with no clamp as
    /// on the touch path.
    /// </summary>
    void UserKeyboardMove(TouchPhase touchPhase, Vector3 now, bool isTutorial = false)
    {
        switch (touchPhase)
        {
            case TouchPhase.Began:
                isKeyboardMove = false;
                break;
            case TouchPhase.Ended:
                if (isKeyboardMove == true)
                {
                    isKeyboardMove = false;
                    if (!isMove)
                        TSRootBehaviour<AudioController>.Instance.StopSfxLoopAudio();
                }
                if (!isMove)
                {
                    compassRoot.SetActive(false);
                }
                break;
            case TouchPhase.Moved:

                if (!isKeyboardMove)
                {
                    if (!isTutorial)
                    {
                        compassRoot.SetActive(true);
                    }
                    TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceLoop(movementAudio);
                    isKeyboardMove = true;
                }

                float sqr = now.sqrMagnitude;
                TSRootBehaviour<AudioController>.Instance.SetSfxLoopAudioVolume(sqr);

                // Turned in the screen plane toward the input direction, clockwise from up.
                compass.transform.eulerAngles = new Vector3(0, 0, -GetVectorAngle(Vector3.up, now));
                degreeText.text = string.Format("{0}°", (int)GetVectorAngle(Vector3.up, now));
                break;
        }
    }

    public void OnTutorialTouchMove(TouchPhase touchPhase, Vector3 now)
    {
        UserTouchMove(touchPhase,now,true);
    }
    public void OnTutorialKeyboardMove(TouchPhase touchPhase, Vector3 now)
    {
        UserKeyboardMove(touchPhase, now,true);
    }
    public void OnUserTouchMove(TouchPhase touchPhase, Vector3 now)
    {
        UserTouchMove(touchPhase, now,false);
    }
    public void OnUserKeyboardMove(TouchPhase touchPhase, Vector3 now)
    {
        UserKeyboardMove(touchPhase, now,false);
    }
    #endregion


    /// <summary>
    /// Returns the clockwise angle from from to to in degrees, from 0 up to 360. Vector3.Angle is
    /// unsigned, so a positive cross z maps to 360 minus it: from up, right (1,0) gives cross z -1
    /// and 90, left (-1,0) gives cross z 1 and 270, down gives 180.
    /// </summary>
    float GetVectorAngle(Vector3 from, Vector3 to)
    {
        if (Vector3.Cross(from, to).z > 0)
        {
            return 180 * 2 - Vector3.Angle(from, to);
        }
        else
        {
            return Vector3.Angle(from, to);
        }
    }
}
