/*
 * Shows one mission's header, description and location in a dialog with yes and no buttons, and
 * reports the choice through the callbacks given to Init. Show fills the texts by expanding
 * #id{key} tags through AnalyticMissionDescription, which calls ReplaceMissionKeyWord in a loop
 * until it returns -1. The location is drawn by a per-mission image prefab found by mission id,
 * or, when there is none, by the plain section and coordinate texts. Show pushes the platform
 * selection and each yes or no click pops it, while OnEnable and OnDisable tie back, submit and
 * scan input to the same handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using TypeSafe;

public class UIMissionContentCtrl : MonoBehaviour
{
    public Text headerText;
    public Text contentText;

    public GameObject imageMask;
    public Transform container;

    /// <summary>
    /// Instantiated mission image under container. Its name is compared with the mission id, so
    /// showing the same mission again reuses it instead of rebuilding it.
    /// </summary>
    [ReadOnly]
    public GameObject imageObj;

    public GameObject coordinateGroup;
    public Text section;
    public Text coordinateX;
    public Text coordinateY;

    public GameObject btnYes;
    public GameObject btnNo;

    /// <summary>
    /// Kept from the last Show so the yes callback receives the mission being displayed.
    /// </summary>
    MissionData showData;
    MissionInfo showInfo;

    System.Action<MissionData, MissionInfo> onBtnYesClick;
    System.Action onBtnNoClick;

    /// <summary>
    /// While true, both button handlers do nothing, including the selection pop; Show always resets
    /// it to false.
    /// </summary>
    public bool isTutorial;

    void Awake()
    {
        EventTriggerListener.Get(btnYes).onClick = OnBtnYesClick;
        EventTriggerListener.Get(btnNo).onClick = OnBtnNoClick;

        EventTriggerListener.Get(btnYes).onSubmit = OnBtnYesClick;
        EventTriggerListener.Get(btnNo).onSubmit = OnBtnNoClick;
    }

    private void OnEnable()
    {
        // Input hooks are registered only when the current control is not joystick, but OnDisable
        // deregisters them whenever the manager instance exists, whatever the control.
        if (Singleton<PlatformControllerManager>.Instance.nowControl != EnumPlatformControl.JOYSTICK)
        {
            Singleton<PlatformControllerManager>.Instance.RegisterOnBackDown(OnBtnNoDown);
            Singleton<PlatformControllerManager>.Instance.RegisterOnSubmit(OnBtnYesDown);
            Singleton<PlatformControllerManager>.Instance.onScanDown += OnBtnYesDown;
        }
    }

    private void OnDisable()
    {
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
        {
            Singleton<PlatformControllerManager>.Instance.DeregisterOnBackDown(OnBtnNoDown);
            Singleton<PlatformControllerManager>.Instance.DeregisterOnSubmit(OnBtnYesDown);
            Singleton<PlatformControllerManager>.Instance.onScanDown -= OnBtnYesDown;
        }
    }

    void OnBtnYesDown(bool isDown)
    {
        // Submit and scan confirm only while the yes button is active, so a done mission, whose
        // yes button is hidden, cannot be accepted by key.
        if (btnYes.activeInHierarchy)
        {
            OnBtnYesClick(this.gameObject);
        }
    }

    void OnBtnNoDown(bool isDown)
    {
        // Back input always routes to the no handler.
        OnBtnNoClick(btnNo);
    }

    public void Init(System.Action<MissionData, MissionInfo> onYesCallback, System.Action onNoCallback)
    {
        onBtnYesClick = onYesCallback;
        onBtnNoClick = onNoCallback;
    }

    public void ShowOff()
    {
        gameObject.SetActive(false);
    }

    public void Show(MissionData data, MissionInfo info)
    {
        // Pushes the current selection before any early return below, so the yes or no click that
        // closes the dialog can pop it.
        JoystickStart();

        showData = data;
        showInfo = info;

        isTutorial = false;

        gameObject.SetActive(true);

        headerText.text = AnalyticMissionDescription(data.missionHeader);
        contentText.text = AnalyticMissionDescription(data.missionDescription);

        // A done mission hides the yes button and moves selection to no.
        if (info.isDone)
        {
            btnYes.SetActive(false);
            Singleton<PlatformControllerManager>.Instance.SetSelectObject(btnNo);
        }
        else
        {
            btnYes.SetActive(true);
            Singleton<PlatformControllerManager>.Instance.SetSelectObject(btnYes);
        }

        // Same mission as the existing image: keep it, show the mask and hide the coordinates
        // without recomputing them.
        if (null != imageObj && imageObj.name == data.missionId)
        {
            imageMask.SetActive(true);
            coordinateGroup.SetActive(false);
        }
        else
        {
            // Drops any image from a different mission before looking up the new star.
            GameObject.Destroy(imageObj);
            imageObj = null;

            StarBaseData starBaseData = TSRootBehaviour<GameController>.Instance.spaceCtrl.GetStarBaseData(info.starId);

            if (null == starBaseData)
            {
                Debug.LogError("UIMissionContentCtrl starBaseData is null: " + info.starId);

                // Returns with the old image destroyed and the mask and coordinate group left in
                // whatever state they had.
                return;
            }

            CoordinateInfo starCoordinateInfo = GetStarCoordinateInfo(starBaseData);

            // Defaults used when the star has no coordinate info.
            string songBoLanSection = "??";
            string songBoLanX = ConstValue.STAR_POS_UNKNOW;
            string songBoLanY = ConstValue.STAR_POS_UNKNOW;

            if (null != starCoordinateInfo)
            {
                // Missions marked as having no section and stars whose area key is empty both show
                // the localized no-section text.
                if (data.missionSection.Equals(ConstValue.MISSION_SECTION_NO_SECTION))
                {
                    songBoLanSection = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(ConstValue.LOCKEY_NOSECTION);
                }
                else
                {
                    if (starCoordinateInfo.areaLocKey.Equals(string.Empty))
                    {
                        songBoLanSection = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(ConstValue.LOCKEY_NOSECTION);
                    }
                    else
                    {
                        songBoLanSection = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(starCoordinateInfo.areaLocKey);
                    }
                }
                // Each axis is shown only when the mission does not mark it unknown; {0:00} pads
                // to two digits, so an areaX of 7 becomes 07.
                if (!data.missionCoordinateX.Equals(ConstValue.STAR_POS_UNKNOW))
                {
                    songBoLanX = string.Format("{0:00}", starCoordinateInfo.areaX);
                }
                if (!data.missionCoordinateY.Equals(ConstValue.STAR_POS_UNKNOW))
                {
                    songBoLanY = string.Format("{0:00}", starCoordinateInfo.areaY);
                }
            }

            UIMissionImageBase uiMissionImageBase = null;
            // Searches the mission image prefabs for one named exactly like the mission id. A
            // prefab without UIMissionImageBase logs an error and the search goes on, leaving its
            // instance in imageObj.
            if (!data.missionImage.Equals(string.Empty))
            {
                List<Resource<GameObject>> rlist = SRResources.MissionItemImgPrefabs.GetContents<GameObject>();

                for (int i = 0; i < rlist.Count; i++)
                {
                    if (rlist[i].Name.Equals(data.missionId))
                    {
                        GameObject missionItemPrefab = rlist[i].Load();
                        imageObj = TSUtil.InstantiateForUGUI(missionItemPrefab, container);
                        uiMissionImageBase = imageObj.GetComponent<UIMissionImageBase>();

                        if (null == uiMissionImageBase)
                        {
                            Debug.LogError("Resource MissionItemImgPrefab UIMissionImageBase null: " + data.missionId);
                        }
                        else
                        {
                            imageMask.SetActive(true);
                            coordinateGroup.SetActive(false);

                            // The image prefab draws the section and coordinates itself, so the
                            // plain coordinate group is hidden.
                            uiMissionImageBase.Init(songBoLanSection, songBoLanX, songBoLanY);

                            break;
                        }
                    }
                }
            }

            // When no image was set up, hide the mask and write the section and coordinates into
            // the plain texts.
            if (null == uiMissionImageBase)
            {
                imageMask.SetActive(false);
                coordinateGroup.SetActive(true);

                section.text = songBoLanSection;
                coordinateX.text = songBoLanX;
                coordinateY.text = songBoLanY;
            }
        }
    }

    private void JoystickStart()
    {
        Singleton<PlatformControllerManager>.Instance.PushSelectObject();
    }

    private void JoystickEnd()
    {
        Singleton<PlatformControllerManager>.Instance.PopSelectObject();
    }

    /// <summary>
    /// Looks up the hint coordinates from the star's world position; the result may be null, and
    /// callers check for that.
    /// </summary>
    private CoordinateInfo GetStarCoordinateInfo(StarBaseData starBaseData)
    {
        return TSRootBehaviour<GameController>.Instance.spaceCtrl.GetCoordinateInfoForMissionHint(starBaseData.worldPos);
    }

    private string ReplaceLocalizationStr(string str)
    {
        try
        {
            int locStart = str.IndexOf(">") + 1;
            int locEnd = str.LastIndexOf("<");

            if (locStart != -1 && locEnd != -1 && locEnd > locStart)
            {
                string locStr = str.Substring(locStart, locEnd - locStart);

                string retStr = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(locStr);

                return str.Replace(locStr, retStr);
            }
            else
            {
                return TSSingleton<LocalizationManager>.Instance.GetLocalizationString(str);
            }
        }
        catch
        {
            Debug.LogError("ReplaceAnalyticRichText Exception: " + str);
        }

        return str;
    }

    /// <summary>
    /// Expands every tag in the description. Any exception, such as a non-numeric id between # and
    /// {, makes it log and return the untouched description.
    /// </summary>
    private string AnalyticMissionDescription(string description)
    {
        string retString = description;

        int findStart = 0;

        int idx = 0;

        try
        {
            // The counter caps the loop at 100000 passes, since an unresolved tag makes the next
            // pass start only one character later.
            while (findStart != -1 && idx < 100000)
            {
                findStart = ReplaceMissionKeyWord(ref retString, findStart);

                idx = idx + 1;
            }
        }
        catch
        {
            Debug.LogError("AnalyticMissionDescription FAIL: " + description);

            return description;
        }

        return retString;
    }

    /// <summary>
    /// Finds the first #id{key} tag at or after idx and replaces every copy of it with the value
    /// for key. For #12{LocX}, with star 12 at areaX 7, id is 12, key is LocX, source is #12{LocX},
    /// and all copies become 07. Returns -1 when no complete tag remains, 0 after a replacement so
    /// the scan restarts on the changed string, or idx+1 when the tag resolves to nothing.
    /// </summary>
    private int ReplaceMissionKeyWord(ref string str, int idx)
    {
        int start = str.IndexOf('#', idx);
        int alignStart = start;
        if (alignStart == -1)
            return -1;

        ++alignStart;

        int end = str.IndexOf('{', start);
        if (end == -1)
            return -1;

        // Convert.ToInt32 throws on text that is not a number; the caller catches it.
        int id = Convert.ToInt32(str.Substring(alignStart, end - alignStart));

        alignStart = end;
        ++alignStart;

        end = str.IndexOf('}', alignStart);
        if (end == -1)
            return -1;

        string key = str.Substring(alignStart, end - alignStart);
        string source = str.Substring(start, end - start + 1);

        string replacement = string.Empty;

        // An unknown star id or an unmatched key leaves replacement empty.
        StarBaseData starBaseData = TSRootBehaviour<GameController>.Instance.spaceCtrl.GetStarBaseData(id);
        if (null != starBaseData)
        {
            switch (key)
            {
                // The area becomes the coordinate icon in square brackets.
                case "LocArea":
                    {
                        CoordinateInfo starCoordinateInfo = GetStarCoordinateInfo(starBaseData);
                        if (null != starCoordinateInfo)
                        {
                            replacement = string.Format("[{0}]", starCoordinateInfo.icon);
                        }
                    }
                    break;

                case "LocX":
                    {
                        CoordinateInfo starCoordinateInfo = GetStarCoordinateInfo(starBaseData);
                        if (null != starCoordinateInfo)
                        {
                            replacement = string.Format("{0:00}", starCoordinateInfo.areaX);
                        }
                    }
                    break;
                case "LocY":
                    {
                        CoordinateInfo starCoordinateInfo = GetStarCoordinateInfo(starBaseData);
                        if (null != starCoordinateInfo)
                        {
                            replacement = string.Format("{0:00}", starCoordinateInfo.areaY);
                        }
                    }
                    break;
                // The name depends on the star type: the collected planet name, the system name or
                // the solar planet name, each in brackets. When the save info is not of the
                // expected type, the bracketed fixed text set first stays.
                case "Name":
                    {
                        StarGoogleData data = Singleton<GoogleDataManager>.Instance.starGoogleDataView.GetData(starBaseData.starId);
                        replacement = string.Format("[{0}]", "!^@*$");
                        switch (data.starType)
                        {
                            case EnumStarType.Exoplanet:
                            case EnumStarType.Unknown:
                                {
                                    CollectionInfo collectionInfo = Singleton<SaveInfoManager>.Instance.GetStarInfo(data, starBaseData) as CollectionInfo;
                                    if (null != collectionInfo)
                                    {
                                        replacement = string.Format("[{0}]", collectionInfo.planetName);
                                    }
                                }
                                break;
                            case EnumStarType.Dead:
                            case EnumStarType.DeadWithPlanet:
                                {
                                    StarInfo starInfo = Singleton<SaveInfoManager>.Instance.GetStarInfo(data, starBaseData) as StarInfo;
                                    if (null != starInfo)
                                    {
                                        replacement = string.Format("[{0}]", starInfo.systemName);
                                    }
                                }
                                break;
                            case EnumStarType.FoundSolar:
                            case EnumStarType.FoundLisa:
                                {
                                    SolarInfo solarInfo = Singleton<SaveInfoManager>.Instance.GetStarInfo(data, starBaseData) as SolarInfo;
                                    if (null != solarInfo)
                                    {
                                        replacement = string.Format("[{0}]", solarInfo.planetName);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    break;
            }
        }

        // Replace works on the whole string, so identical tags elsewhere are filled in the same
        // pass.
        if (!replacement.Equals(string.Empty))
        {
            str = str.Replace(source, replacement);

            idx = 0;
        }
        else
        {
            // With no replacement, the next search origin moves one character past this one, so
            // the same tag is found again until the origin passes its #.
            idx = idx + 1;
        }

        return idx;
    }

    /// <summary>
    /// Pops the selection pushed by Show, then calls back, unless in tutorial mode.
    /// </summary>
    private void OnBtnYesClick(GameObject obj)//yes
    {
        if (!isTutorial)
        {
            JoystickEnd();

            if (null != onBtnYesClick)
            {
                onBtnYesClick(showData, showInfo);
            }
        }
    }

    /// <summary>
    /// Mirrors the yes handler for the no callback.
    /// </summary>
    private void OnBtnNoClick(GameObject obj)//no
    {
        if (!isTutorial)
        {
            JoystickEnd();

            if (null != onBtnNoClick)
            {
                onBtnNoClick();
            }
        }
    }
}
