using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The story: rows and their triggers, progression, slides, the paywall, the ending and free mode.</summary>
public class StoryTests : GameTest
{
    const string FullGameId = "com.solvovik.opus01.unlockcomplete";

    private static SaveInfoManager Save { get { return SaveInfoManager.Instance; } }

    /// <summary>
    /// A save on disk as a player leaves it who has played the progression rows before storyId: their
    /// groups open and their stories played, storyId's group open with the stars its row asks for.
    /// </summary>
    private void PrepareSave(string storyId, Action<SaveInfoManager> edit = null)
    {
        PrepareSave(EnumDifficultyMode.PC_2, save =>
        {
            GoogleDataManager data = GoogleDataManager.Instance;
            save.RemoveProgress(EnumGameProgress.INTRO_CUTSCENE);
            foreach (ProgressionEditor row in data.progressionEditorView.GetProgressDatas())
            {
                OpenGroup(row.missionGroup, row.storyReportId == storyId ? row.numOfStars : 0);
                if (row.storyReportId == storyId)
                    break;
                save.playerInfo.storyReportIds.Add(row.storyReportId);
                save.playerInfo.lastStoryId = row.storyReportId;
                if (!string.IsNullOrEmpty(row.spaceStoryId))
                    save.playerInfo.storyReportIds.Add(row.spaceStoryId);
            }
            if (null != edit)
                edit(save);
        });
    }

    /// <summary>Opens a mission group holding at least the given number of its stars.</summary>
    private static void OpenGroup(string missionGroup, int stars)
    {
        GoogleDataManager data = GoogleDataManager.Instance;
        MissionData mission = data.missionDataView.GetMissionDataByGroup(missionGroup);
        Save.AddMissionGroup((int)Save.SeriesConvertToMissionLevel(mission.series), missionGroup);
        List<StarGoogleData> groupStars = data.starGoogleDataView.datas.FindAll(s => null != s.missionData && s.missionData.missionGroup == missionGroup);
        for (int i = Save.GetMissionGroupColleInfos(missionGroup).Count; i < stars; i++)
            Save.AddCollectionInfo(groupStars[i], groupStars[i].starName, "EMETH-10" + i);
    }

    /// <summary>Continues the saved game into the room.</summary>
    private void Continue()
    {
        Launch();
        Do("click playBtn", "wait 10");
    }

    /// <summary>Clicks through every dialog line, yes on every question, the missions dialog and the star report until done (by default: the room HUD shows).</summary>
    private void ClickThrough(Func<bool> done = null)
    {
        done = done ?? (() => null != Active("goToSpaceBtn"));
        for (int i = 0; i < 120 && !done(); i++)
        {
            string name = new[] { "nextBtn", "confirmBtnYes", "missionDialogPrefab/closeBtn", "starReportPrefab/closeBtn", "confirmNameBtnYes" }.FirstOrDefault(n => null != Active(n));
            Do(null == name ? "wait 1" : "click " + name, "wait 0.5");
        }
        Assert.True(done());
    }

    [Fact]
    public void StoryRowsChangeWhatTheirTriggersName()
    {
        // Arriving with M4_1 holding a star and M5_1 open plays Four_2 then Five_1.
        PrepareSave("Four_2", save => OpenGroup("M5_1", 0));
        Continue();
        ClickThrough();

        PlayerInfo player = Save.playerInfo;
        Assert.Equal(new[] { "Four_2", "Five_1" }, player.storyReportIds.Skip(player.storyReportIds.Count - 2));
        // Four_2 flashed black then white: the panel is white and clear again.
        Color panel = UIRootController.Instance.changePanel.color;
        Assert.Equal(new Color(1f, 1f, 1f, 0f), panel);
        // Five_1: alert voltage, the last music in the room now and in space later, the final
        // mission and the exit room.
        Assert.Equal(VoltageState.ALERT, player.roomVoltageState);
        Assert.Equal(AudioBGM.AudioCallType.BGM_LAST, AudioController.Instance.currentBgm);
        Assert.Equal(AudioBGM.AudioCallType.BGM_LAST, player.currentSpaceBGM);
        Assert.True(Save.CheckProgress(EnumGameProgress.FINAL_MISSION));
        Assert.True(Save.CheckRoom("Tile07_ExitRoom"));
        Assert.NotNull(Active("goToSpaceBtn"));
    }

    [Fact]
    public void RateUsAsksLikeThenRateAndOpensTheLinkOnlyOnYes()
    {
        PrepareSave("One_5");
        Continue();
        ClickThrough();
        Assert.True(Printed("[url] " + ConstValue.RATEUS_LINK));
        Assert.True(Save.playerInfo.isRateUsYes);
        Assert.True(Save.CheckProgress(EnumGameProgress.UI_TARGET_ZONE));

        // A no to "like" ends the asking: no rating asked, no link.
        Save.playerInfo.isRateUsYes = false;
        Save.playerInfo.likeGame = EnumAsk.NoAsk;
        Log.Clear();
        bool done = false;
        GameController.Instance.CheckStoryProgress("One_5", () => done = true);
        for (int i = 0; i < 10 && null == Active("confirmBtnNo"); i++)
            Do("click nextBtn", "wait 0.5");
        Do("click confirmBtnNo", "wait 0.5");
        ClickThrough(() => done);
        Assert.Equal(EnumAsk.No, Save.playerInfo.likeGame);
        Assert.False(Printed("[url]"));
    }

    [Fact]
    public void ProgressionOpensTheNextGroupWhoseStoryPlaysNext()
    {
        PrepareSave("One_2");
        Continue();
        Assert.False(Save.CheckMissionGroup("M1_2"));
        ClickThrough();

        // One_2's MissionGroup row opened M1_2, whose first row (One_3) played on the same arrival;
        // One_3's CheckMission row opened Sub_1, whose story came last. One_4 waits for three stars
        // of M1_2.
        Assert.True(Save.CheckMissionGroup("M1_2"));
        Assert.True(Save.CheckMissionGroup("Sub_1"));
        // Side_1's MissionGroup row names Sub_1, open already: its start is sent once.
        Assert.Single(Log, l => l.Contains("SubMission:MissionStart:Sub_1"));
        Assert.Equal(new[] { "One_2", "One_3", "Side_1" }, Save.playerInfo.storyReportIds.Skip(2));
        Assert.Equal("Side_1", Save.playerInfo.lastStoryId);
        Assert.True(Save.CheckDirectorTalk("One_3"));
        Assert.Equal("HeroTalkB_1", Save.playerInfo.currentHeroTalk);
        Assert.Equal("LisaTalkA_1", Save.playerInfo.currentHeroineTalk);
        Assert.Equal("Tile02_PlanetsRoom", Save.playerInfo.currentRoom);
        Assert.True(Save.CheckProgress(EnumGameProgress.HEROINE_SHOW));
    }

    [Fact]
    public void TheSideStoryOfTheFirstStarLeavesTheHeroesInARoomTheSaveHolds()
    {
        ContinueInRoom(save => { OpenGroup("M1_1", 1); OpenGroup("Sub_1", 0); });
        Assert.Equal("Side_1", Save.playerInfo.lastStoryId);
        Assert.True(Save.CheckRoom(Save.playerInfo.currentRoom));
    }

    [Fact]
    public void PaywallStaysUntilTheFullGameIsOwned()
    {
        PrepareSave("One_4");
        Continue();
        ClickThrough(() => null != Active("UIPaywall"));
        Assert.True(Save.CheckProgress(EnumGameProgress.PAYWALL));

        // Its shop button opens the shop; a closed shop brings the paywall back, an unpaid buy keeps it.
        Do("click shopBtn", "wait 0.5");
        Assert.NotNull(Active("UIShop"));
        Assert.Null(Active("UIPaywall"));
        Do("click UIShop/closeBtn", "wait 1");
        Assert.NotNull(Active("UIPaywall"));
        Do("click buyBtn", "wait 1");
        Assert.NotNull(Active("UIPaywall"));

        // A restart meets it on arrival; the test's own purchase ends it, and One_4 goes on.
        Restart();
        Continue();
        Assert.NotNull(Active("UIPaywall"));
        Prime31.IAP.GrantPurchase(FullGameId);
        Do("click buyBtn", "wait 1");
        if (!TSUtil.CheckInternet())
        {
            // Offline the store's own guard answers unpaid before asking the store.
            Assert.NotNull(Active("UIPaywall"));
            return;
        }
        ClickThrough();
        Assert.Null(Active("UIPaywall"));
        Assert.True(Save.CheckRoom("Tile03_ResearchRoom"));
        Assert.False(Save.CheckProgress(EnumGameProgress.PAYWALL));
    }

    [Fact]
    public void FreeModeChosenAfterTheEndingCalmsTheShipAndOpensItsGroup()
    {
        PrepareSave("FreeMode_1", save =>
        {
            save.playerInfo.collectionInfos[(int)EnumMissionLevel.M5].Remove("M5_3");
            save.playerInfo.isFoundEarth = true;
            save.playerInfo.canPlayFreeMode = true;
            save.playerInfo.roomVoltageState = VoltageState.ALERT;
            save.AddProgress(EnumGameProgress.FINAL_MISSION);
        });
        Launch();
        Do("click playBtn");
        Assert.Equal("Free Mode", TextOf("btnPrefab/title#2"));
        Do("click btnPrefab#2", "wait 10");
        ClickThrough();

        PlayerInfo player = Save.playerInfo;
        Assert.Equal(EnumPostMode.FREE, player.postMode);
        Assert.True(Save.CheckProgress(EnumGameProgress.FREE_MODE));
        Assert.False(Save.CheckProgress(EnumGameProgress.FINAL_MISSION));
        Assert.Equal(VoltageState.STABLE, player.roomVoltageState);
        Assert.Equal(AudioBGM.AudioCallType.BGM_STAGE_ONE, AudioController.Instance.currentBgm);
        Assert.Equal(AudioBGM.AudioCallType.BGM_MUTE, player.currentSpaceBGM);
        // The free-mode story played once, with the avatars' free-mode talks, and opened M5_3.
        Assert.False(player.isFirstFreeMode);
        Assert.Contains(ConstValue.FREEMODE_STORYID, player.storyReportIds);
        Assert.Equal(ConstValue.FREEMODE_HEROTALK, player.currentHeroTalk);
        Assert.True(Save.CheckMissionGroup("M5_3"));
    }

    [Fact]
    public void TheRoomStoryTutorialAndTheGroupSpaceStoryWaitForSpace()
    {
        // Two_2's Filter row asks for the filter tutorial; Two_1's space story is still to be told.
        PrepareSave("Two_2", save => save.playerInfo.storyReportIds.Remove("SpaceTwo_1"));
        Continue();
        ClickThrough();
        Assert.True(Save.CheckProgress(EnumGameProgress.TUTORIAL_FILTER));
        Assert.DoesNotContain("SpaceTwo_1", Save.playerInfo.storyReportIds);

        Do("click goToSpaceBtn", "wait 6");
        Assert.Equal(LocalizationManager.Instance.GetLocalizationString("SpaceTwo_1_1"), TextOf("spaceDialoguePrefab/msgText"));
        Assert.NotNull(Active("filterCtrl/toggleBtn"));
        for (int i = 0; i < 5 && null != Active("spaceDialoguePrefab/closeBtn"); i++)
            Do("click spaceDialoguePrefab/closeBtn", "wait 1");
        Assert.Contains("SpaceTwo_1", Save.playerInfo.storyReportIds);

        // The tutorial's own step ends it.
        Do("click filterCtrl/toggleBtn", "wait 1");
        Assert.False(Save.CheckProgress(EnumGameProgress.TUTORIAL_FILTER));
        Assert.True(Save.CheckProgress(EnumGameProgress.ENABLE_FILTER));
    }

    [Fact]
    public void EarthFoundShowsTheResultsThenTheCreditsAndThePostStoryChoice()
    {
        // Near the end: Five_1 played, the final mission on, Earth's group open; three stars of the first
        // group, the cat's star and the cat found, 89 minutes played (the run adds one).
        PrepareSave(ConstValue.EARTH_STORYID, save =>
        {
            OpenGroup("M1_1", 3);
            StarGoogleData cat = GoogleDataManager.Instance.starGoogleDataView.GetData(ConstValue.CAT_STARID);
            save.AddCollectionInfo(cat, cat.starName, "EMETH-103");
            save.AddProduct(EnumProduct.CAT);
            save.AddProgress(EnumGameProgress.FINAL_MISSION);
            AnalyticManager.Instance.analyticInfo.playSec = 89 * 60f;
            AnalyticManager.Instance.SaveAnalyticInfo();
        });
        Continue();
        Do("click goToSpaceBtn", "wait 6");
        // The final mission recentres the view on Earth, which takes the lock.
        Assert.Equal(ConstValue.EARTH_STARID, GameController.Instance.lockTarget.starGoogleData.starId);
        Do("press Scan", "wait 6");
        ClickThrough(() => null != Active("earthText"));

        Assert.True(Save.playerInfo.isFoundEarth);
        Assert.NotNull(Save.GetMemoryInfo("Slide_Ending"));
        Assert.Equal("EMETH-105", Save.GetCollectionInfo(ConstValue.EARTH_STARID).systemName);
        Assert.Equal("EMETH-105 = Earth", TextOf("earthText"));
        Assert.Equal("90 minutes", TextOf("totalTime"));
        Assert.Equal("5", TextOf("totalColle"));
        // Four of the 18 completion missions.
        Assert.Equal("22%", TextOf("completePercent"));
        UIResultsController results = Active("earthText").GetComponentInParent<UIResultsController>();
        Assert.True(results.entryLink.bonusCat);
        Assert.False(results.entryLink.bonusDog);
        Assert.True(results.finalImgCat.activeSelf);
        Assert.False(results.finalImgDog.activeSelf);

        Log.Clear();
        Do("click " + results.name + "/closeBtn", "wait 10");
        Assert.True(Printed("[audio] snapshot Snapshot_Slide"));
        Assert.NotNull(Save.GetMemoryInfo(ConstValue.SLIDE_CREDIT));
        Assert.True(Save.playerInfo.canPlayFreeMode);
        Do("click playBtn");
        Assert.Equal(LocalizationManager.Instance.GetLocalizationString("UIPostStoryMode_Title"), TextOf("UIMode/title"));
    }

    [Fact]
    public void TheEndingChosenAfterTheEndingReplaysItFromEarthsScan()
    {
        PrepareSave(ConstValue.EARTH_STORYID, save =>
        {
            StarGoogleData earth = GoogleDataManager.Instance.starGoogleDataView.GetData(ConstValue.EARTH_STARID);
            save.AddCollectionInfo(earth, earth.starName, "EMETH-101");
            save.playerInfo.storyReportIds.Add(ConstValue.EARTH_STORYID);
            save.playerInfo.isFoundEarth = true;
            save.playerInfo.canPlayFreeMode = true;
        });
        Continue();
        Do("click btnPrefab#1", "wait 10");
        ClickThrough();
        Do("click goToSpaceBtn", "wait 6");
        Assert.Equal(ConstValue.EARTH_STARID, GameController.Instance.lockTarget.starGoogleData.starId);
        Do("press Scan", "wait 6");
        ClickThrough(() => null != Active("earthText"));

        Do("click " + Active("earthText").GetComponentInParent<UIResultsController>().name + "/closeBtn", "wait 10");
        Assert.NotNull(Active("playBtn"));
    }
}
