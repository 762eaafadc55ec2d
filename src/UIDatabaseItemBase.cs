/*
 * Drives one cell of the database grid for a single collection entry. UpdateData looks the entry
 * up in save data, first as a collection info and then as a memory info, and sets one of three
 * label states: 0 unknown, 1 known, 2 newly found. Clicking a known entry hides the database panel
 * and opens either a memory cutscene or a star report, and each of these reopens the panel with
 * isEntry false when done. Joystick selection is forwarded to the controller through the callback
 * given to Init.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIDatabaseItemBase : MonoBehaviour
{
    public Button clickBtn;
    public Image labelImg;
    public Animator labelAnimator;
    public Text typeText;
    public Text nameText;

    public Text unknownText;

    public Animator animator;

    /// <summary>
    /// Label state: 0 not found, 1 found, 2 found and shown for the first time.
    /// </summary>
    public int nowState = 0;

    private CollectionData collectionData;
    private Action<GameObject> onSelect;

    private void Awake()
    {
        clickBtn.onClick.AddListener(OnBtnClick);
        // The navigation hook is optional; without a UGUINavigationCtrl this cell is never
        // reported for centering.
        var nav = gameObject.GetComponent<UGUINavigationCtrl>();
        if (null != nav)
        {
            nav.onSelect = OnItemSelect;
        }
    }

    private void OnEnable()
    {
        // The label animator gets the stored state again whenever the cell is reactivated, such as
        // when its tab is shown again.
        labelAnimator.SetInteger("STATE", nowState);
    }

    public void Init(CollectionData data, Action<GameObject> selectCallback)
    {
        onSelect = selectCallback;
        collectionData = data;
        typeText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(data.type);
    }

    /// <summary>
    /// Returns true only when this call finds the entry flagged new; the flag is cleared right
    /// away, so a second call returns false and shows state 1.
    /// </summary>
    public bool UpdateData(bool isEntry)
    {
        if (collectionData == null)
        {
            Debug.LogError("UIDatabaseItemBase UpdateData Error");
            return false;
        }

        var isNew = false;
        // 局內資料
        var colleInfo = Singleton<SaveInfoManager>.Instance.GetCollectionInfo(collectionData.id);
        // 或者是主選單記憶資料
        if (colleInfo == null) colleInfo = Singleton<SaveInfoManager>.Instance.GetMemoryInfo(collectionData.id);
        
        nameText.text = string.Empty;
        if (colleInfo != null)
        {
            if (!colleInfo.isNew) nowState = 1;
            else
            {
                colleInfo.isNew = false;
                nowState = 2;
                isNew = true;
            }
            nameText.text = colleInfo.planetName;
            typeText.gameObject.SetActive(true);
            nameText.gameObject.SetActive(true);
            unknownText.gameObject.SetActive(false);
        }
        else
        {
            nowState = 0;
            // Unknown cells reset the label tint to white and show the lock text instead of type
            // and name.
            labelImg.color = Color.white;
            typeText.gameObject.SetActive(false);
            nameText.gameObject.SetActive(false);
            unknownText.gameObject.SetActive(true);
            // With an empty typeLock the unknown text keeps whatever it already showed.
            if (collectionData.typeLock != string.Empty)
            {
                unknownText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(collectionData.typeLock);
            }
        }

        if (!isEntry)
        {
            // Animator calls are guarded by isInitialized, so a cell whose animator is not yet set
            // up is skipped without error.
            if (animator.isInitialized)
            {
                animator.SetTrigger("NO_ENTRY");
            }
        }

        if (labelAnimator.isInitialized)
        {
            labelAnimator.SetInteger("STATE", nowState);
        }

        return isNew;
    }

    /// <summary>
    /// Entries with no save info do nothing when clicked; Memory group entries play a cutscene, and
    /// all others open a star report.
    /// </summary>
    private void ShowCollectionReport()
    {
        if (collectionData == null)
        {
            Debug.LogError("UIDatabaseItemBase ShowCollectionReport Error");
            return;
        }

        var colleInfo = Singleton<SaveInfoManager>.Instance.GetCollectionInfo(collectionData.id);
        if (colleInfo == null) colleInfo = Singleton<SaveInfoManager>.Instance.GetMemoryInfo(collectionData.id);
        if (colleInfo == null)
        {
            Debug.LogWarning("UIDatabaseItemBase colleInfo null: " + collectionData.id);
            return;
        }

        if (collectionData.group == EnumStarGroup.Memory)
        {
            ShowMemoryReport(colleInfo);
        }
        else
        {
            ShowStarReport(colleInfo);
        }
    }

    private void ShowMemoryReport(CollectionInfo colleInfo)
    {
        if (collectionData == null)
        {
            Debug.LogError("UIDatabaseItemBase ShowMemoryReport Error");
            return;
        }

        Debug.Log(string.Format("MemoryReport: {0}", colleInfo.stardId));
        Singleton<AnalyticManager>.Instance.SendDatabase(colleInfo.stardId);
        TSRootBehaviour<UIRootController>.Instance.ShowTouchBlock(true);
        // The current BGM is kept so the cutscene's second callback can restore it; if the entry's
        // bgm name does not parse as AudioBGM.AudioCallType, music is muted instead.
        var originBgm = TSRootBehaviour<AudioController>.Instance.currentBgm;
        AudioBGM.AudioCallType bgmType;
        if (TSExtension.TryEnum(collectionData.bgm, out bgmType))
        {
            TSRootBehaviour<AudioController>.Instance.PlayBGM(bgmType, true, 0.5f);
        }
        else
        {
            TSRootBehaviour<AudioController>.Instance.MuteBGM();
        }
        // Show(false) only deactivates the panel, so the same controller is shown again when the
        // cutscene ends.
        TSRootBehaviour<UIRootController>.Instance.databaseCtrl.Show(false);
        Singleton<CinemaCutsceneController>.Instance.PlaySlideCutscene(colleInfo.stardId, () =>
        {
            // If the change panel is still visible when the cutscene ends, it fades out over 0.5 s
            // before the touch block lifts and the database returns; otherwise both happen at
            // once.
            if (TSRootBehaviour<UIRootController>.Instance.changePanel.color.a > 0f)
            {
                TSRootBehaviour<UIRootController>.Instance.changePanel.DOFade(0f, 0.5f).OnComplete(() => {
                    TSRootBehaviour<UIRootController>.Instance.ShowTouchBlock(false);
                    TSRootBehaviour<UIRootController>.Instance.databaseCtrl.Show(true, false);
                });
            }
            else
            {
                TSRootBehaviour<UIRootController>.Instance.ShowTouchBlock(false);
                TSRootBehaviour<UIRootController>.Instance.databaseCtrl.Show(true, false);
            }
        }, () =>
        {
            TSRootBehaviour<AudioController>.Instance.PlayBGM(originBgm, true, 0.5f);
        });
    }

    private void ShowStarReport(CollectionInfo colleInfo)
    {
        if (collectionData == null)
        {
            Debug.LogError("UIDatabaseItemBase ShowStarReport Error");
            return;
        }
            
        // Star data is looked up by the same id as the collection entry; without it nothing opens.
        var starData = GoogleDataManager.Instance.starGoogleDataView.GetData(collectionData.id);
        if (starData == null)
        {
            Debug.LogError("UIDatabaseItemBase starData null: " + collectionData.id);
            return;
        }

        Singleton<AnalyticManager>.Instance.SendDatabase(collectionData.id);
        TSRootBehaviour<UIRootController>.Instance.databaseCtrl.Show(false);
        // The report receives the saved planet and system names; its closing callback ignores both
        // strings and reopens the database without the entry animation.
        TSRootBehaviour<UIRootController>.Instance.ShowStarReportForRoom(starData, colleInfo.planetName, colleInfo.systemName, (string str1, string str2) =>
        {
            TSRootBehaviour<UIRootController>.Instance.databaseCtrl.Show(true, false);
        });
    }

    //Click: Method
    private void OnBtnClick()
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioMission(AudioMission.AudioCallType.MissionItem_Click);
        ShowCollectionReport();
    }

    //Joystick: Method
    private void OnItemSelect(GameObject obj)
    {
        // Reports this cell's own game object rather than the argument, so the controller centers
        // on the cell itself.
        if (onSelect != null) onSelect(gameObject);
    }
}
