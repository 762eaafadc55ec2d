/*
 * Drives a clickable pet that wanders left and right within a local x band of -5 to 5. FixedUpdate
 * counts down a rest timer while no walk tween exists and calls Walk when the timer runs out. It
 * also restarts Walk whenever the pet is past the border it is heading toward. Walk picks a
 * direction, speed and duration, flips the sprite and tweens x. When the tween completes it picks
 * an idle or sit pose and clears walkTw, which every method reads to tell walking from resting.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class PetController : TSBaseBehaviour
{

    /// <summary>
    /// Speed and duration are each drawn with Random.Range between their min and max, so equal
    /// values give a fixed walk; the distance walked is speed times duration.
    /// </summary>
    [Range(0.1f, 5)] public float walkSpeedMin = 3;
    [Range(0.1f, 5)] public float walkSpeedMax = 3;
    [Range(0.1f, 5)] public float walkDurationMin = 3;
    [Range(0.1f, 5)] public float walkDurationMax = 3;

    [Range(1f, 20f)] public float stayDuration = 3f;
    public float nowStayTime = 0;

    /// <summary>
    /// Walk turns the pet around when it starts within this distance of the border on the side it
    /// picked.
    /// </summary>
    private const float borderOffset = 1.5f;
    private const float borderMaxX = 5;
    private const float borderMinX = -5;
    public string useStoryId;

    public Animator animator;
    private Tweener walkTw;
    private  bool goRight = false;

    private void Awake()
    {
        // Clicking the pet starts a walk if it is resting, then runs its story.
        EventTriggerListener.Get(cacheGameObj).onClick = OnPetClick;
        var sortingGroups = cacheGameObj.GetComponentsInChildren<SortingGroup>();
        for (int i = 0; i < sortingGroups.Length; i++)
        {
            sortingGroups[i].enabled = false;
        }
    }

    private void OnDisable()
    {
        StopWalk();
    }

    private void FixedUpdate()
    {
        if (walkTw == null)
        {
            // Counts down only while resting. Walk also resets this to stayDuration, so each rest
            // lasts that long after a walk ends.
            nowStayTime -= Time.fixedDeltaTime;
            if (nowStayTime <= 0)
            {
                nowStayTime = stayDuration;
                Walk();
            }
        }

        #region 判定是否超出活动范围
        // Runs even while resting, so a pet left past a border and still facing outward is sent on
        // a new walk on the next step.
        if (goRight && cacheTrans.localPosition.x >= borderMaxX)
        {
            Walk();
        }
        else if (!goRight && cacheTrans.localPosition.x <= borderMinX)
        {
            Walk();
        }
        #endregion
    }

    /// <summary>
    /// 閒置or坐著
    /// </summary>
    private void IdleOrSit()
    {

        // 如果活動停止的時候 GameObject 被關閉的話 就不進行
        if (!cacheGameObj.activeInHierarchy)
            return;

        // Random.Range(0, 100) returns 0 to 99, so 51 of the 100 values pick Act 0 and 49 pick Act
        // 2.
        if (Random.Range(0, 100) <= 50)
        {
            animator.SetInteger("Act", 0);
        }
        else
        {
            animator.SetInteger("Act", 2);
        }
    }

    /// <summary>
    /// 停止走路
    /// </summary>
    private void StopWalk()
    {
        if (walkTw != null)
        {
            // Kill(false) stops the tween without completing it, so the OnComplete pose change is
            // skipped and walkTw has to be cleared here.
            walkTw.Kill(false);
            walkTw = null;
        }
    }

    /// <summary>
    /// 走路
    /// </summary>
    public void Walk()
    {
        StopWalk();

        nowStayTime = stayDuration;

        if (Random.Range(0, 100) <= 50)
        {
            goRight = true;
            if (cacheTrans.localPosition.x > 0)
            {
                // Example: at x = 4 the gap to 5 is 1, which is within borderOffset 1.5, so the
                // pet heads left instead.
                if (Mathf.Abs(cacheTrans.localPosition.x - borderMaxX) <= borderOffset)
                {
                    goRight = false;
                }
            }
        } else
        {
            goRight = false;
            if (cacheTrans.localPosition.x < 0)
            {
                if (Mathf.Abs(cacheTrans.localPosition.x - borderMinX) <= borderOffset)
                {
                    goRight = true;
                }
            }
        }

        var timeDur = Random.Range(walkDurationMin, walkDurationMax);
        var walkSpeed = Random.Range(walkSpeedMin, walkSpeedMax);

        // Example: speed 3 for 3 seconds gives 9 units, negated to -9 when going left.
        var offset = walkSpeed * timeDur;

        if (goRight)
        {
            // A negative x scale mirrors the sprite so it faces right.
            cacheTrans.localScale = new Vector3(-1, 1, 1);
        } else
        {
            offset = -offset;
            cacheTrans.localScale = Vector3.one;
        }

        animator.SetInteger("Act", 1);

        // SetRelative makes offset an amount added to the current x, not a target position.
        walkTw = cacheTrans.DOLocalMoveX(offset, timeDur).SetRelative(true).SetAutoKill(true).
                 OnComplete(() =>
        {
            IdleOrSit();
            // Clearing walkTw lets FixedUpdate begin counting down the next rest.
            walkTw = null;
        });
    }

    private void OnPetClick(GameObject obj)
    {
        if (walkTw == null)
            Walk();


        Singleton<AnalyticManager>.Instance.SendRoomPropIAP(useStoryId);
        // Camera movement stays off until CheckStoryProgress runs the callback below.
        TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = false;
        TSRootBehaviour<GameController>.Instance.CheckStoryProgress(useStoryId, () =>
        {
            TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = true;
        }, false);
    }
}
