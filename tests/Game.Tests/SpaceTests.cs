using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Space: moving, lock and scan, the star report and naming, missions, hints, reposition, filter, detector.</summary>
public class SpaceTests : GameTest
{
    private static SaveInfoManager Save { get { return SaveInfoManager.Instance; } }
    private static SpaceController Space { get { return GameController.Instance.spaceCtrl; } }
    private static HintV2Info Hint { get { return HintV2Manager.Instance.hintV2Info; } }

    /// <summary>A continued game (Explorer mode) whose first room story is behind, in space; prepare changes the save first.</summary>
    private void ContinueInSpace(Action<SaveInfoManager> prepare = null)
    {
        ContinueInRoom(prepare);
        Do("click goToSpaceBtn", "wait 6");
        WaitForControl();
    }

    /// <summary>Two stars of M1_1 found and the stories they bring played: M1_2 is open.</summary>
    private static void OpenSecondGroup(SaveInfoManager save)
    {
        foreach (string starId in new[] { "M1_ArielPotato_Bright", "M1_FernShell_Dim" })
            save.AddCollectionInfo(GoogleDataManager.Instance.starGoogleDataView.GetData(starId), starId, "EMETH-1");
        save.AddMissionGroup(0, "M1_2");
        save.playerInfo.storyReportIds.AddRange(new[] { "One_2", "One_3", "SpaceOne_3" });
    }

    /// <summary>Closes the missions dialog and the space dialogues in the way until the view can move again.</summary>
    private void WaitForControl()
    {
        for (int i = 0; i < 60 && !Space.canMoveCamera; i++)
        {
            string close = new[] { "missionDialogPrefab/closeBtn", "spaceDialoguePrefab/closeBtn" }.FirstOrDefault(n => null != Active(n));
            Do(null != close ? "click " + close : "wait 1");
        }
        Assert.True(Space.canMoveCamera);
    }

    /// <summary>The reposition, confirmed, brings the view back to the last star found: here the given one.</summary>
    private void GoTo(string starId)
    {
        Save.playerInfo.lastStarId = starId;
        Do("click repositionBtn", "click confirmBtnYes", "wait 2");
    }

    /// <summary>Holds the axes towards the star, easing off as it nears the centre, until it holds the lock.</summary>
    private void FlyTo(string starId)
    {
        for (int i = 0; i < 600 && (null == Star(starId) || GameController.Instance.lockTarget != Star(starId)); i++)
        {
            Vector3 offset = Space.spaceLayerBases[0].transform.position + Space.GetStarBaseData(starId).worldPos;
            Do(FormattableString.Invariant($"axis Horizontal {offset.x * 0.07f}"), FormattableString.Invariant($"axis Vertical {offset.y * 0.07f}"), "wait 0.1");
        }
        Do("axis Horizontal 0", "axis Vertical 0", "wait 0.5");
        Assert.Same(Star(starId), GameController.Instance.lockTarget);
    }

    /// <summary>Scans the locked star, keeps the name the report offers and waits for the scan to end.</summary>
    private void ScanAndName()
    {
        Do("press Scan", "wait 6");
        if (null != Active("starReportPrefab"))
            Do("click starReportPrefab/closeBtn", "click confirmNameBtnYes");
        WaitForControl();
    }

    /// <summary>Opens the missions dialog and waits for its new missions to come in.</summary>
    private void OpenMissions()
    {
        Do("press Mission");
        for (int i = 0; i < 30 && null == Active("missionDialogPrefab/closeBtn"); i++)
            Do("wait 1");
    }

    /// <summary>The path `click` takes to the star's mission in the missions dialog.</summary>
    private static string MissionItem(string starId)
    {
        GameObject item = Active("missionDialogPrefab").GetComponentsInChildren<UIMissionItemBase>().Single(i => i.missionInfo.starId == starId).gameObject;
        return "missionItem#" + (EngineHost.AllObjects.Where(o => o.activeInHierarchy && o.name.StartsWith("missionItem")).ToList().IndexOf(item) + 1);
    }

    private static StarBase Star(string starId)
    {
        return Space.GetStarBaseData(starId).starBase;
    }

    private static bool ScanIn(string state)
    {
        UIStarScanController starScan = UIRootController.Instance.GetComponentInChildren<UIStarScanController>(true);
        return starScan.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    private static string[] TextsOf(params string[] paths)
    {
        return paths.Select(TextOf).ToArray();
    }

    [Fact]
    public void AxesAndDragMoveTheViewOverTheStarsOfOpenGroupsAndQuitAsksFirst()
    {
        ContinueInSpace();
        Assert.Equal(new[] { "Section A1", "Dust Ring", "05", "04" }, TextsOf("areaName", "subAreaName", "axisX", "axisY"));
        // Fog Bell lies by the start but its group M1_2 is not open yet; Ariel Potato is far below.
        Assert.NotNull(Star("M1_MossLantern_Far"));
        Assert.Null(Star("M1_FogBell_Far"));
        Assert.Null(Star("M1_ArielPotato_Bright"));

        Do("axis Vertical -1", "wait 2");
        // The compass turns in the screen plane toward the keys' direction: down.
        Vector3 compass = UIRootController.Instance.spaceHUDCtrl.navMoveCtrl.compass.eulerAngles;
        Assert.Equal(new[] { 0f, 0f, 180f }, new[] { compass.x, compass.y, compass.z }.Select(a => (float)Math.Round(a)));
        Do("axis Vertical 0", "wait 2");
        Assert.Equal(new[] { "Old Beacon", "05", "03" }, TextsOf("subAreaName", "axisX", "axisY"));
        Assert.NotNull(Star("M1_ArielPotato_Bright"));

        // A drag to the left takes the view to the left.
        float layerX = Space.spaceLayerBases[0].transform.position.x;
        Do("drag 640 360 440 360", "wait 1");
        Assert.True(Space.spaceLayerBases[0].transform.position.x > layerX + 1f);

        Do("press Quit");
        Assert.Equal(LocalizationManager.Instance.GetLocalizationString(ConstValue.LOCKEY_EXITMAIN), TextOf("confirmMsgText"));
        Do("click confirmBtnNo", "wait 0.5");
        Assert.True(Space.canMoveCamera);
        Do("press Quit", "click confirmBtnYes", "wait 3");
        Assert.NotNull(Active("UIMainMenu"));
    }

    [Fact]
    public void TheCentreStarLocksAndItsScanIsSavedCompletesItsHintAndIsTold()
    {
        ContinueInSpace(save =>
        {
            Hint.isProcess = true;
            Hint.nowStarId = "M1_ArielPotato_Bright";
            HintV2Manager.Instance.SaveHintV2Info();
        });
        // A new save's last star is the first mission's.
        GoTo("M1_ArielPotato_Bright");
        Assert.Same(Star("M1_ArielPotato_Bright"), GameController.Instance.lockTarget);
        Assert.True(UIRootController.Instance.spaceHUDCtrl.scanCtrl.canScan);

        Do("press Scan", "wait 1");
        Assert.NotNull(Active("starScanPrefab"));
        ScanAndName();
        CollectionInfo info = Save.GetCollectionInfo("M1_ArielPotato_Bright");
        Assert.Equal(new[] { "Ariel Potato", "EMETH-101" }, new[] { info.planetName, info.systemName });
        Assert.Equal(1, Save.playerInfo.findStarCount);
        // Its hint is complete: the guidance goes on to the next mission of the group.
        Assert.Equal("M1_FernShell_Dim", Hint.nowStarId);
        Assert.True(Printed("FoundStar:M1_ArielPotato_Bright"));
        Assert.True(Printed("[steam] achievement Achievement_Star_Scan1"));
    }

    [Fact]
    public void AScannedStarRelocksOnlyAfterItsCoolDown()
    {
        // Ash Coal (key 4) was found before: its scan saves nothing and ends at once.
        ContinueInSpace(save => save.playerInfo.deadInfos.Add(4, new DeadInfo { systemName = "EMETH-100" }));
        GoTo("M1_AshCoal_Dead");
        StarBase ashCoal = Star("M1_AshCoal_Dead");
        Assert.Same(ashCoal, GameController.Instance.lockTarget);
        Do("press Scan");
        for (int i = 0; i < 300 && !Space.canMoveCamera; i++)
            EngineHost.Frame();
        Assert.Null(GameController.Instance.lockTarget);
        Do("wait 0.3");
        Assert.Null(GameController.Instance.lockTarget);
        Do("wait 0.3");
        Assert.Same(ashCoal, GameController.Instance.lockTarget);
    }

    [Fact]
    public void AScanBranchesByStarType()
    {
        ContinueInSpace();
        // Exoplanet with a good planet: its planets are rolled and the numbered one shows its score.
        GoTo("M1_ArielPotato_Bright");
        Do("press Scan", "wait 2.5");
        Assert.Equal("42.00%", TextOf("planet1/percentText"));
        ScanAndName();
        Assert.NotNull(Save.GetCollectionInfo("M1_ArielPotato_Bright"));

        // Exoplanet with no good planet: nothing is rolled, the scan ends at once.
        GoTo("M1_FernShell_Dim");
        Do("press Scan", "wait 1");
        Assert.True(ScanIn("StarScanEnd"));
        ScanAndName();
        Assert.NotNull(Save.GetCollectionInfo("M1_FernShell_Dim"));

        // Unknown: the signal's graph shows the star's cell.
        GoTo("M1_MossLantern_Far");
        Do("press Scan", "wait 1");
        Assert.StartsWith("0303", TextOf("graphCText"));
        ScanAndName();
        Assert.NotNull(Save.GetCollectionInfo("M1_MossLantern_Far"));

        // Dead: no report, saved by its key as a dead star.
        GoTo("M1_AshCoal_Dead");
        ScanAndName();
        Assert.Null(Save.GetCollectionInfo("M1_AshCoal_Dead"));
        Assert.Equal("EMETH-104", Save.playerInfo.deadInfos[4].systemName);
        Assert.Equal(SubStarType.BAD, Save.playerInfo.rowScanType);
    }

    [Fact]
    public void AnEmptyNameFallsBackToTheDefaultANameIsConfirmedAndTheDatabaseShowsIt()
    {
        ContinueInSpace();
        GoTo("M1_ArielPotato_Bright");
        Do("press Scan", "wait 6");
        Assert.Equal("EMETH-101", TextOf("systemNameText"));
        Do("click starReportPrefab/closeBtn");
        Assert.Equal("Ariel Potato", TextOf("confirmName"));
        Do("click confirmNameBtnNo", "wait 0.5", "type Potato Prime", "click starReportPrefab/closeBtn");
        Assert.Equal("Potato Prime", TextOf("confirmName"));
        Do("click confirmNameBtnYes");
        WaitForControl();
        Assert.Equal("Potato Prime", Save.GetCollectionInfo("M1_ArielPotato_Bright").planetName);
        Assert.Equal(SubStarType.GOOD, Save.playerInfo.rowScanType);
        Assert.Equal("Potato Prime\nEMETH-101", Star("M1_ArielPotato_Bright").GetComponent<StarNameController>().showName);

        Do("click backBtn", "wait 12");
        for (int i = 0; i < 20 && Active("databaseBtn") == null; i++)
            Do(Active("nextBtn") != null ? "click nextBtn" : "wait 1");
        Do("click databaseBtn");
        Assert.Contains(Active("UIDatabase").GetComponentsInChildren<UIDatabaseItemBase>(), item => item.nameText.text == "Potato Prime");
    }

    [Fact]
    public void AnAcceptedMissionIsGuidedAndTargetedAndItsFindShowsItDone()
    {
        ContinueInSpace();
        OpenMissions();
        Assert.Equal("Zone 1", TextOf("missionZone/zoneText"));
        Assert.Equal(5, Active("missionDialogPrefab").GetComponentsInChildren<UIMissionItemBase>().Length);
        // The details name the star's place where their text asks for it (#3 is Moss Lantern's key).
        Do("click " + MissionItem("M1_MossLantern_Far"), "wait 1");
        Assert.Equal("Find a signal near Moss Lantern, in [A1] at 03-03, and scan it.", TextOf("contentText"));
        Assert.Equal(new[] { "??", "??" }, TextsOf("coordinateGroup/coordinateX", "coordinateGroup/coordinateY"));
        Do("click btnNo", "wait 1");
        Do("click " + MissionItem("M1_ArielPotato_Bright"), "wait 1");
        Assert.Equal(new[] { "Survey Ariel Potato", "Section A1", "07", "01" },
            TextsOf("headerText", "section", "coordinateGroup/coordinateX", "coordinateGroup/coordinateY"));
        Do("click btnYes", "wait 3");
        Assert.True(Hint.isProcess);
        Assert.Equal("M1_ArielPotato_Bright", Hint.nowStarId);
        Assert.Equal(new[] { "Exoplanet", "Section A1", "07", "01" },
            TextsOf("starTitleText", "sectionText", "targetCtrl/coordinateX", "targetCtrl/coordinateY"));

        GoTo("M1_ArielPotato_Bright");
        Do("press Scan", "wait 6", "click starReportPrefab/closeBtn", "click confirmNameBtnYes", "wait 3.5");
        UIMissionItemBase done = Active("missionDialogPrefab").GetComponentsInChildren<UIMissionItemBase>().Single(i => i.missionInfo.starId == "M1_ArielPotato_Bright");
        Assert.Equal("Ariel Potato", done.completeNameText.text);
        Assert.Equal("Exoplanet = 42%", done.completeLocatedText.text);
        WaitForControl();
        Assert.True(Save.GetMissionInfo("M1_ArielPotato_Bright").isDone);
    }

    [Fact]
    public void ANewGameRunsTheScanTutorialOpensTheSecondGroupAndStopsAtThePaywall()
    {
        Launch();
        Do("click playBtn", "click EN", "click btnPrefab#2", "wait 10", "click freeBtn", "wait 35");
        PlayUntilRoomHUD();
        Do("click goToSpaceBtn", "wait 6");
        WaitForControl();

        // The scan tutorial: a dead star doesn't end it, the debris does and the whole HUD comes in.
        Assert.Null(Active("missionInfoCollider"));
        FlyTo("DeadStarSmallBlue");
        ScanAndName();
        Assert.True(Save.CheckProgress(EnumGameProgress.TUTORIAL_SCAN_AGAIN));
        FlyTo("T_AtlasDebris_Dark");
        ScanAndName();
        Assert.False(Save.CheckProgress(EnumGameProgress.TUTORIAL_SCAN_AGAIN));
        Assert.Null(Star("T_AtlasDebris_Dark"));

        // The mission tutorial goes through an item's description and map to its accept.
        OpenMissions();
        Assert.Null(Active("missionDescriptionTutorial"));
        Do("click " + MissionItem("M1_ArielPotato_Bright"), "wait 1.5", "click missionDescriptionTutorial", "wait 1.5",
            "click missionMapTutorial", "wait 1.5", "click btnYes", "wait 3");
        WaitForControl();
        Assert.False(Save.CheckProgress(EnumGameProgress.TUTORIAL_MISSION));

        // A new save's reposition goes to the guided star; its find opens the side and special groups, M1_2
        // waits for a second, and the guidance moves on to a star of A2.
        Do("click repositionBtn", "click confirmBtnYes", "wait 2");
        ScanAndName();
        Assert.False(Save.CheckMissionGroup("M1_2"));
        Assert.Equal("S_Special_CatsEye", Hint.nowStarId);
        Assert.Equal(new[] { "Section A2", "05", "04" }, TextsOf("sectionText", "targetCtrl/coordinateX", "targetCtrl/coordinateY"));
        FlyTo("M1_FernShell_Dim");
        ScanAndName();

        // Back in the room One_3 introduces Lisa, whose space story waits for it; M1_2's three finds bring
        // One_4, whose paywall the unpaid store keeps.
        Do("click backBtn", "wait 12");
        PlayUntilRoomHUD();
        Do("click goToSpaceBtn", "wait 6");
        WaitForControl();
        List<string> stories = Save.playerInfo.storyReportIds;
        Assert.InRange(stories.IndexOf("One_3"), 0, stories.IndexOf("SpaceOne_3") - 1);
        foreach (string starId in new[] { "M1_PaleReed_Cold", "M1_FogBell_Far", "M1_GlassOrchid_Warm" })
        {
            FlyTo(starId);
            ScanAndName();
        }
        Do("click backBtn", "wait 12");
        for (int i = 0; i < 60 && null == Active("UIPaywall"); i++)
            Do(null != Active("nextBtn") ? "click nextBtn" : "wait 1");
        Do("click buyBtn", "wait 1");
        Assert.NotNull(Active("UIPaywall"));
        Assert.True(Save.CheckProgress(EnumGameProgress.PAYWALL));
    }

    [Fact]
    public void HintStatesFollowTheModeTimingsAndTheGuideButtonWaitsForItsCoolDown()
    {
        // Explorer: the first state lasts 180 s, the guide's cool-down 60 s.
        ContinueInSpace();
        OpenMissions();
        Do("click " + MissionItem("M1_FernShell_Dim"), "wait 1", "click btnYes", "wait 3", "wait 170");
        Assert.Equal(EnumHintV2State.STATE_1, Hint.nowState);
        Assert.Null(Active("guideBtn"));
        Do("wait 10");
        Assert.Equal(EnumHintV2State.STATE_2, Hint.nowState);

        Do("click guideBtn", "wait 1");
        // Either line of the state, picked at random; the longer one wraps before "section".
        Assert.Contains("The target is in this", TextOf("msgText"));
        Do("wait 5", "click guideBtn", "wait 1");
        Assert.Null(Active("msgText"));
        Do("wait 60", "click guideBtn", "wait 1");
        Assert.NotNull(Active("msgText"));
        // Its line is a real-time message, which Next does not close.
        Do("press Next", "wait 0.5");
        Assert.NotNull(Active("msgText"));

        // Time away counts on resume, except in very easy mode and once in the final state, where
        // the guide pressed has hidden its button.
        Do("wait 5");
        Hint.startTicks = 0;
        Save.optionInfo.difficultyMode = EnumDifficultyMode.VERY_EASY;
        Do("pause", "resume", "wait 1");
        Assert.Equal(EnumHintV2State.STATE_2, Hint.nowState);
        Save.optionInfo.difficultyMode = EnumDifficultyMode.PC_3;
        Do("pause", "resume", "wait 1");
        Assert.Equal(EnumHintV2State.STATE_3, Hint.nowState);
        Do("click guideBtn", "wait 5");
        Assert.Null(Active("guideBtn"));
        Do("pause", "resume", "wait 1");
        Assert.Null(Active("guideBtn"));
    }

    [Fact]
    public void RepositionAsksThenGoesBackToTheLastStarOrToTheStart()
    {
        ContinueInSpace();
        Do("click repositionBtn", "click confirmBtnNo", "wait 2");
        Assert.Equal(Vector3.zero, Space.spaceLayerBases[0].transform.position);
        Do("click repositionBtn", "click confirmBtnYes", "wait 2");
        Assert.Equal(new[] { "07", "01" }, TextsOf("axisX", "axisY"));
        Assert.Same(Star("M1_ArielPotato_Bright"), GameController.Instance.lockTarget);

        Save.playerInfo.lastStarId = string.Empty;
        Do("click repositionBtn", "click confirmBtnYes", "wait 2");
        Assert.Equal(new[] { "05", "04" }, TextsOf("axisX", "axisY"));
    }

    [Fact]
    public void TheFilterTurnsOnInItsTutorialAndShowsTheStarsOnlyItReveals()
    {
        // Night Veil's group open, its story played.
        ContinueInSpace(save =>
        {
            save.AddMissionGroup(2, "M3_1");
            save.playerInfo.storyReportIds.Add("Three_1");
            save.AddProgress(EnumGameProgress.TUTORIAL_FILTER);
        });
        GoTo("M3_NightVeil_Far");
        Assert.Null(Star("M3_NightVeil_Far"));

        Do("press Filter", "wait 1");
        Assert.True(GameController.Instance.enableFilter);
        Assert.True(Save.CheckProgress(EnumGameProgress.ENABLE_FILTER));
        Assert.False(Save.CheckProgress(EnumGameProgress.TUTORIAL_FILTER));
        Assert.Same(Star("M3_NightVeil_Far"), GameController.Instance.lockTarget);

        Do("press Filter", "wait 1");
        Assert.False(GameController.Instance.enableFilter);
        Assert.Null(Star("M3_NightVeil_Far"));
    }

    [Fact]
    public void TheDetectorClosesInOnItsTargetAndMarksItWithTheDecoysNearIt()
    {
        ContinueInSpace(save =>
        {
            OpenSecondGroup(save);
            save.AddProgress(EnumGameProgress.ENABLE_DETECTOR);
        });
        Animator detector = UIRootController.Instance.spaceHUDCtrl.detectorCtrl.GetComponent<Animator>();
        Assert.Equal(0, detector.GetInteger("State"));

        // Fog Bell, by the start, becomes the target; every star near it is taken as a decoy.
        GameDataController.Instance.confusedCreatePercent = 100;
        OpenMissions();
        Do("click missionTab#1", "wait 1");
        Do("click " + MissionItem("M1_FogBell_Far"), "wait 1", "click btnYes", "wait 3");
        Assert.Equal(2, detector.GetInteger("State"));
        Assert.Equal(2, UIRootController.Instance.uiLockPool.GetComponentsInChildren<UILockBase>().Length);
    }
}
