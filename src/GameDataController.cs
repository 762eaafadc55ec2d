/*
 * Holds the game's inspector-tuned values: object pools, colours, camera speeds and drags, standby
 * shake ranges, star distances, hint timings and notification delays. Most values are plain fields
 * read directly by other code. The HintV2 and timing properties instead forward to one of five
 * ModeSetting objects. GetModeSetting picks that object from the difficulty mode saved in
 * SaveInfoManager each time a property is read, so a change of difficulty takes effect on the next
 * read with nothing cached. The layer, group and star-name distance properties return the
 * serialized PC values.
 */
using UnityEngine;
using System;

public class GameDataController : TSRootBehaviour<GameDataController>
{
    public ObjectPool starNamePool;
    public ObjectPool starPool;
    public Color lockColor;

    /// <summary>
    /// Settings for the three mobile difficulty modes; GetModeSetting maps EASY, HARD and VERY_EASY
    /// to them.
    /// </summary>
    [Header("Mobile ModeSetting======")]
    public ModeSetting veryEasyHintV2Setting;
    public ModeSetting easyHintV2Setting;
    public ModeSetting hardHintV2Setting;

    /// <summary>
    /// Settings for the PC_2 and PC_3 difficulty modes.
    /// </summary>
    [Header("PC ModeSetting======")]
    public ModeSetting pc2Setting;
    public ModeSetting pc3Setting;

    [Header("Colors")]
    public Color missionColor;      //任務的顏色
    public Color alertColor;        //Alert的顏色

    [Header("Room Camera")]
    public float roomCamMouseSpeed = 5f;
    public float roomCamMouseDrag = 2f;
    public float roomCamMousescrollSpeed = 10f;
    public float roomCamMousescrollDrag = 2f;
    public float roomCamKeyboardSpeed = 10f;
    public float roomCamKeyboardDrag = 2f;
    public float roomCamShakeSpeed = 5f;
    public float roomCamShakeDrag = 2f;
    public float roomMoveDistance = 1f;

    [Header("Room StandBy Shake")]
    public float roomStandbyDisMin = 0.1f;
    public float roomStandbyDisMax = 0.2f;
    public float roomStandbyDurationMin = 2f;
    public float roomStandbyDurationMax = 2f;

    [Header("Space Camera")]
    public float spaceCamMoveDeltaMax = 0.4f;
    public float spaceCamMouseSpeed = 290f;
    public float spaceCamMouseDrag = 7f;
    public float spaceCamKeyboardSpeed = 100f;
    public float spaceCamKeyboardDrag = 7f;
    public float spaceCamJoystickSpeed = 100f;
    public float spaceCamJoystickDrag = 7f;

    [Header("Space Camera StandBy")]
    public float spaceCamStandbyDisMin = -0.15f;
    public float spaceCamStandbyDisMax = 0.15f;
    public float spaceCamStandbyDurationMin = 2f;
    public float spaceCamStandbyDurationMax = 3f;

    [SerializeField]
    [Header("Space Star Mobile")]
    float mob_sqrUpdateLayerDis = 160f;
    [SerializeField]
    float mob_groupDisX = 23f;
    [SerializeField]
    float mob_groupDisY = 23f;
    [SerializeField]
    float mob_sqrStarNameDis = 50;

    [SerializeField]
    [Header("Space Star Pc")]
    float pc_sqrUpdateLayerDis = 50f;
    [SerializeField]
    float pc_groupDisX = 25f;
    [SerializeField]
    float pc_groupDisY = 25f;
    [SerializeField]
    float pc_sqrStarNameDis = 169;

    [Header("Space Star General")]
    public float sqrLockDis = 1f;                   //鎖定模式靠近多少不會丟失
    /// <summary>
    /// A value of 100 stands for a plain distance of 10 units, and sqrDetectorCloseDis of 20 for
    /// about 4.47 units.
    /// </summary>
    public float sqrDetectorDis = 100f;             //星星靠近到多少會冒對話框  
    public float sqrDetectorCloseDis = 20f;
    public float lockTime = 0.5f;
    public float detectorConfusShowCd = 2f;
    public float remindNoTargetCD = 3f;

    [Header("Confused Star Setting")]
    public int confusedStarMaxCnt = 5;  // 撞到星星後 會往後推X顆星 不可設小於0
    [Range(0, 100)]
    public int confusedCreatePercent = 50;  // 觸發撞到星星後改為往後行進的機率
    public float confusedStarDisX = 5.4f;  // 往前往後撞星的時候複寫的距離x
    public float confusedStarDisY = 9.6f;  // 往前往後撞星的時候複寫的距離Y

    [Header("HintV2")]
    public float sqrHintV2CloseDis = 35f;           // Hint2太近就不會顯示
    public float screenUniteX = 5.4f;
    public float screenUniteY = 9.6f;
    public float hintFilterShowTime = 2f;           //過濾多次點擊的timer時間



    #region 本機推播
    [Header("LocalNotification")]
    /// <summary>[主任務星球] 本機推播第一次推播時間. 單位: 小時</summary>
    public double notificationTimeState1 = 5;
    /// <summary> [主任務星球]本機推播第二次推播時間. 單位: 小時</summary>
    public double notificationTimeState2 = 15;
    #endregion

    void Start()
    {
    }

    #region CircleView/StarTimeLineView
    /// <summary>
    /// Has no mode switch; it always returns the serialized PC value, and the mobile field of the
    /// same meaning is not read by these properties.
    /// </summary>
    public float sqrUpdateLayerDis
    {
        get
        {
            return (pc_sqrUpdateLayerDis);
        }
    }

    public float groupDisX
    {
        get
        {
            return (pc_groupDisX);
        }
    }

    public float groupDisY
    {
        get
        {
            return (pc_groupDisY);
        }
    }
    #endregion

    /// <summary>星球名稱顯示的Raius距離</summary>
    public float sqrStarNameDis
    {
        get
        {
            return (pc_sqrStarNameDis);
        }
    }


    // 以下為HintV2各模式時間設定
    public HintV2Setting[] hintV2Setting
    {
        // Like every property below, this reads through GetModeSetting, so the array comes from
        // whichever ModeSetting matches the saved difficulty at the moment of the call.
        get
        {
            return GetModeSetting().hintV2Setting;
        }
    }

    public float directMinTime
    {
        get
        {
            return GetModeSetting().directMinTime;
        }
    }

    public float directMaxTime
    {
        get
        {
            return GetModeSetting().directMaxTime;
        }
    }

    public float lockState2MinTime
    {
        get
        {
            return GetModeSetting().lockState2MinTime;
        }
    }

    public float lockState2MaxTime
    {
        get
        {
            return GetModeSetting().lockState2MaxTime;
        }
    }

    public float lockState3MinTime
    {
        get
        {
            return GetModeSetting().lockState3MinTime;
        }
    }

    public float lockState3MaxTime
    {
        get
        {
            return GetModeSetting().lockState3MaxTime;
        }
    }

    // 這個星球距離上次來已經過多久了
    // 超過此時間  會顯示書本特效
    public double foundStarIntervalSec
    {
        get
        {
            return GetModeSetting().foundStarIntervalSec;
        }
    }

    public float guideBtnCooldown {
        get {
            return GetModeSetting().guideBtnCooldown;
        }
    }

    // mode不同給定不同ModeSetting
    ModeSetting GetModeSetting()
    {
        // Reads the saved option every time rather than caching the mode.
        switch (Singleton<SaveInfoManager>.Instance.optionInfo.difficultyMode)
        {
            // The default label shares the EASY case, so any mode value not listed here falls back
            // to easyHintV2Setting.
            default:
            case EnumDifficultyMode.EASY:
                return easyHintV2Setting;

            case EnumDifficultyMode.HARD:
                return hardHintV2Setting;

            // For example a saved mode of VERY_EASY makes every forwarding property read
            // veryEasyHintV2Setting.
            case EnumDifficultyMode.VERY_EASY:
                return veryEasyHintV2Setting;
            case EnumDifficultyMode.PC_2:
                return pc2Setting;
            case EnumDifficultyMode.PC_3:
                return pc3Setting;
        }
    }
}

/// <summary>
/// One difficulty mode's set of HintV2 and timing values, edited in the inspector and returned
/// whole by GetModeSetting.
/// </summary>
[Serializable]
public class ModeSetting
{
    // 這個星球距離上次來已經過多久了
    // 當 foundStarIntervalSec 超過此時間  會顯示書本特效
    public double foundStarIntervalSec = 86400;

    // HintV2設定
    public HintV2Setting[] hintV2Setting;

    public float directMinTime;     // HintV2指向設定 最小值
    public float directMaxTime;     // HintV2指向設定 最大值

    public float lockState2MinTime; // HintV2螢幕剩餘約1/3 HintV2指向設定 最小值
    public float lockState2MaxTime; // HintV2螢幕剩餘約1/3 HintV2指向設定 最大值

    public float lockState3MinTime; // HintV2螢幕內但超出半徑 HintV2指向設定 最小值
    public float lockState3MaxTime; // HintV2螢幕內但超出半徑 HintV2指向設定 最大值

    /// <summary>
    /// The Range attribute clamps the value only in the inspector, not when it is set from code.
    /// </summary>
    [Range(1, 100)]
    public float guideBtnCooldown = 30;
}
