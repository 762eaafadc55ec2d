/*
 * Fills the end-of-game results screen from saved progress and analytics, then closes it with a
 * fade. Show writes the star name, play time, collection count and completion percent, and sets
 * the cat and dog bonus flags on entryLink from collection records. It shows the final images for
 * owned products, then activates the panel and selects the close button. The close handler accepts
 * one press per Show, fades to black, runs the caller's callback and destroys the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIResultsController : MonoBehaviour
{
    public UIResultsEntry entryLink;

    public Text earthText;

    public Text totalTime;
    public Text totalColle;
    public Text completePercent;

    public GameObject finalImgDog;
    public GameObject finalImgCat;

    public GameObject closeBtn;

    /// <summary>
    /// Set by the first accepted close and cleared in Show, so repeated clicks or submits during
    /// the fade do nothing.
    /// </summary>
    bool isCloseClick = false;
    private Action closeBtnCallback;

    private void Awake()
    {
        EventTriggerListener.Get(closeBtn).onClick = OnCloseBtnClick;
        EventTriggerListener.Get(closeBtn).onSubmit = OnCloseBtnClick;
    }
    public void Show(Action callback)
    {
        this.closeBtnCallback = callback;

        isCloseClick = false;

        // Example: if findStarCount plus DEFAULT_EARTHLIKE_CNT is 7, the name is SYSTEM_STAR_NAME
        // followed by -7. The line is that name, an equals sign and the localized text.
        string tmpStarName = string.Format("{0}-{1}",
            ConstValue.SYSTEM_STAR_NAME, SaveInfoManager.Instance.playerInfo.findStarCount + ConstValue.DEFAULT_EARTHLIKE_CNT);
        earthText.text = string.Format("{0} = {1}",
            tmpStarName,
            LocalizationManager.Instance.GetLocalizationString("UIResults_Earth"));

        Debug.Log("earthText: " + earthText.text);

        // Seconds are turned into minutes and shown with no decimals; for example, 130 seconds
        // gives 2.17 and shows as 2.
        totalTime.text = string.Format("{0:0} {1}",
            AnalyticManager.Instance.analyticInfo.playSec / 60f,
            LocalizationManager.Instance.GetLocalizationString("Minutes"));

        totalColle.text = string.Format("{0}", SaveInfoManager.Instance.playerInfo.totalCollectionCount);

        var missionMaxCnt = GoogleDataManager.Instance.missionDataView.completionMissionCount;

        // A zero or negative mission count is raised to 1 so the division cannot be by zero. The
        // ratio is then capped at 1, so 45 of 60 shows 75% and 70 of 60 shows 100%.
        if (missionMaxCnt <= 0)
        {
            missionMaxCnt = 1;
        }

        var nowCnt = SaveInfoManager.Instance.GetCompletionCollectionCount();

        float tmpPercent = (float)nowCnt / missionMaxCnt;

        if (tmpPercent > 1f)
        {
            tmpPercent = 1f;
        }

        completePercent.text = string.Format("{0:0}%", tmpPercent * 100f);

        // Bonus flags come from collection records, and the final images from owned products. Both
        // are reset first, so missing data leaves them off.
        entryLink.bonusCat = false;
        if (SaveInfoManager.Instance
            .GetCollectionInfo(ConstValue.CAT_STARID) != null)
        {
            entryLink.bonusCat = true;
        }

        finalImgCat.SetActive(false);

        if (SaveInfoManager.Instance.CheckProduct(EnumProduct.CAT))
        {
            finalImgCat.SetActive(true);
        }

        entryLink.bonusDog = false;
        if (SaveInfoManager.Instance
            .GetCollectionInfo(ConstValue.DOG_STARID) != null)
        {
            entryLink.bonusDog = true;
        }

        finalImgDog.SetActive(false);

        if (SaveInfoManager.Instance.CheckProduct(EnumProduct.DOG))
        {
            finalImgDog.SetActive(true);
        }

        gameObject.SetActive(true);

        PlatformControllerManager.Instance.SetSelectObject(closeBtn);
    }

    private void OnCloseBtnClick(GameObject obj)
    {
        // Presses are ignored while the close button is not active in the hierarchy, or after one
        // close has been accepted.
        if (!closeBtn.activeInHierarchy)
        {
            return;
        }

        if (isCloseClick)
        {
            return;
        }

        isCloseClick = true;

        AnalyticManager.Instance.SendGoogleEvent_EndResultScreen();

        // The callback runs and the panel is destroyed only inside the fade's completion action.
        TSRootBehaviour<UIRootController>.Instance.FadeToBlack(true, 5f,
        () =>
        {
            if (closeBtnCallback != null)
            {
                closeBtnCallback();
            }

            Destroy(gameObject);

        }, true);
    }
}
