/*
 * Plays the star-scan result effect. ShowEffect picks an animator branch from the star type and
 * planet counts; for the good branch, EffectInit chooses which exo planet widgets appear and their
 * scores. When the animator enters WaitNumEffect, a coroutine flickers the percentages, reveals
 * the real ones and triggers a win or fail branch. Leaving StarScanEnd undoes the camera blur set
 * by the crosshair event, restores the crosshair, hides the object and runs the caller's callback.
 */
#define DEF_DISABLE_DEBUGLOG

using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using DG.Tweening.Plugins.Options;
using SolvoVik.Utilities;

public class UIStarScanController : TSBaseBehaviour {
    #region public data
    public Color normalColor = Color.white;
    public Color goodColor = Color.green;
    //text
    public Text scanProcessText;
    //ExoEase
    public List<ExoBase> exos;
    public UIStarScanStatusText textCtrl;
    public Text graphCText;
    #endregion

    #region private data
    private Animator animator;
    private System.Action starScanCallback = null;
    private bool isBlur = false;

    /// <summary>
    /// Index into exos of the numbered planet, or -1 when the star has none; it decides between the
    /// win and fail branches.
    /// </summary>
    private int goodPlanetIdx = -1;
    private List<StarScanPlanetInfo> showPlanets = new List<StarScanPlanetInfo>();
    #endregion
    #region unity functions

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }
    private void OnEnable() {
        StandardStateMachine stateMachine = animator.GetBehaviour<StandardStateMachine>();
        stateMachine.onStateEnter = OnSMEnter;
        stateMachine.onStateExit = OnSMExit;        
    }
    #endregion

    #region func
    private bool EffectInit(StarGoogleData starData) {
        showPlanets.Clear();
        goodPlanetIdx = -1;
        // Counts must satisfy total >= good >= number and total > 0; for example total 3, good 1,
        // number 2 is rejected and the scan ends badly.
        if (starData.planetTotal < starData.planetGood || starData.planetTotal <= 0 || starData.planetGood < starData.planetNumber) {
            Debug.LogError(string.Format("StarScan EffectInit Error: Total[{0}] Good[{1}] Num[{2}]", starData.planetTotal, starData.planetGood, starData.planetNumber));
            return false;
        }
        else {
            var total = starData.planetTotal;
            var good = starData.planetGood;
            //deal NumberPlanet
            if (starData.planetNumber > 0) {
                // planetNumber is one-based, so number 2 fixes exos[1] as the good planet and uses
                // up one slot and one good count.
                goodPlanetIdx = starData.planetNumber - 1;
                showPlanets.Add(new StarScanPlanetInfo(goodPlanetIdx, true));
                total--;
                good--;
            }

            //random rest planet
            for (var i = 0; i < 1000000; ++i) {
                if (total <= 0) {
                    break;
                }
                int randomIdx = UnityEngine.Random.Range(0, exos.Count);
                if (showPlanets.Exists(t => t.idx.Equals(randomIdx))) {
                    continue;
                }
                var planetIsGood = good > 0 ? true : false;
                showPlanets.Add(new StarScanPlanetInfo(randomIdx, planetIsGood));
                total--;
                good--;
            }
            //UI init
            for (var i = 0; i < exos.Count; i++) {
                exos[i].gameObject.SetActive(false);
                exos[i].SetColor(normalColor);
                // Only the numbered planet shows the star's planetScore; every other chosen planet
                // gets a random score in the no-good range, and unchosen widgets stay hidden.
                var planetInfo = showPlanets.Find(t => t.idx.Equals(i));
                exos[i].percentValue = 0;
                if (planetInfo != null) {
                    if (goodPlanetIdx == i) {
                        exos[i].percentValue = starData.planetScore;
                    }
                    else {
                        exos[i].percentValue = UnityEngine.Random.Range(ConstValue.NOGOOD_PLANET_SCORE_MIN, ConstValue.NOGOOD_PLANET_SCORE_MAX);
                    }
                    exos[i].gameObject.SetActive(true);
                }
            }
        }
        return true;
    }

    public void ShowEffect(StarBase starBase, StarGoogleData starData, System.Action callback) {
        // The callback runs when the animator leaves StarScanEnd; blur starts off until the
        // crosshair event sets it.
        starScanCallback = callback;
        isBlur = false;
        cacheGameObj.SetActive(true);
        textCtrl.ResetText();
        switch (starData.starType) {
            default:
                if (!EffectInit(starData)) {
                    PlayBadEnd();
                }
                else {
                    // A valid star with no good planets still takes the bad ending.
                    if (starData.planetGood == 0) {
                        PlayBadEnd();
                    }
                    else {
                        animator.SetTrigger("ScanGood");
                    }
                }
                break;
            case EnumStarType.Dead:
                PlayBadEnd();
                break;
            case EnumStarType.Unknown:
                animator.SetTrigger("ScanOther");
                var missionData = starData.missionData;
                if(missionData != null)
                {
                    string[] letters = new string[26]
                    { 
                        "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", 
                        "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"
                    };

                    CoordinateInfo coordinateInfo = TSRootBehaviour<GameController>.Instance.spaceCtrl.GetCoordinateInfoForMissionHint(starBase.starBaseData.worldPos);
                    // The code text is the two-digit area X and Y followed by three random
                    // letters, so cell 3,12 gives "0312" plus three letters.
                    graphCText.text = string.Format("{0:00}{1:00}{2}{3}{4}", coordinateInfo.areaX, coordinateInfo.areaY, letters[UnityEngine.Random.Range(0, letters.Length)],  
                        letters[UnityEngine.Random.Range(0, letters.Length)], letters[UnityEngine.Random.Range(0, letters.Length)]);
                }
                break;
        }
    }

    private void PlayBadEnd() {
        animator.SetTrigger("ScanBad");
    }
    #endregion

    #region private 動畫事件
    private void OnCloseCrosshair() {
        // Recording the blur lets OnSMExit undo it only if it was applied.
        isBlur = true;
        TSRootBehaviour<CameraGroupController>.Instance.BlurMainCamera(true);
        TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.FadeCrosshair(false);
    }
    #endregion
    #region private sm & functions
    private void OnSMEnter(AnimatorStateInfo info) {
        if (info.IsName("WaitNumEffect")) {
            // The same percent effect runs in both cases; only the trigger sent afterwards
            // differs.
            if (goodPlanetIdx != -1) {
                StartCoroutine(EffectStarLifePercent(() => {
                    animator.SetTrigger("ScanGoodWin");
                }));
            }
            else {
                StartCoroutine(EffectStarLifePercent(() => {
                    animator.SetTrigger("ScanGoodFail");
                }));
            }
        }
    }

    private void OnSMExit(AnimatorStateInfo info) {
        if (info.IsName("StarScanEnd")) {
            if (isBlur) {
                TSRootBehaviour<CameraGroupController>.Instance.BlurMainCamera(false);
            }
            TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.FadeCrosshair(true);
            cacheGameObj.SetActive(false);
            if(starScanCallback != null)
            {
                starScanCallback();
            }
        }
    }
    #endregion
    #region func
    private IEnumerator EffectStarLifePercent(Action callback)
    {
        for(var i = 0 ; i < showPlanets.Count ; ++i)
        {
            int idx = showPlanets[i].idx;
            var exo = exos[idx];
            // Every shown planet flickers random percentages for 0.8 seconds before its real value
            // is revealed.
            exo.EnableRandomPercent(true);
        }
		yield return new WaitForSeconds(0.8f);
        bool haveGood = false;
        //exo
        for(var i = 0 ; i < showPlanets.Count ; ++i)
        {
            int idx = showPlanets[i].idx;
            var exo = exos[idx];
            exo.EnableRandomPercent(false);
            exo.ShowRealPercent();
            // Only the numbered planet is recolored, and when it is among the shown ones the
            // result is held for another 0.8 seconds before the callback.
            if(idx == goodPlanetIdx)
            {
                haveGood = true;
                exo.SetColor(goodColor);
            }
        }
        if(haveGood)
        {
            yield return new WaitForSeconds(0.8f);
        }

        if(callback != null)
        {   
            callback();
        }
    }
    #endregion
}

/// <summary>
/// One chosen exo slot: idx indexes exos, and isGood records whether a good count was spent on it.
/// </summary>
public class StarScanPlanetInfo {
    public int idx;
    public bool isGood;

    public StarScanPlanetInfo(int setIdx, bool setIsGood) {
        idx = setIdx;
        isGood = setIsGood;
    }
}
