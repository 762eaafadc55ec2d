using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

/// <summary>Space: moving, lock and scan, the star report, missions, hints, reposition, filter, detector.</summary>
public class SpaceTests : GameTest
{
    private readonly ITestOutputHelper output;
    public SpaceTests(ITestOutputHelper output) { this.output = output; }

    private static SaveInfoManager Save { get { return SaveInfoManager.Instance; } }
    private static SpaceController Space { get { return GameController.Instance.spaceCtrl; } }

    /// <summary>A continued game whose first room story is behind, in space; prepare changes the save first.</summary>
    private void ContinueInSpace(Action<SaveInfoManager> prepare = null)
    {
        Launch();
        Save.RemoveProgress(EnumGameProgress.INTRO_CUTSCENE);
        Save.playerInfo.storyReportIds.Add("One_1");
        Save.playerInfo.lastStoryId = "One_1";
        Save.playerInfo.roomVoltageState = VoltageState.WEAK;
        if (null != prepare)
            prepare(Save);
        Save.SaveGame();
        Save.optionInfo.difficultyMode = EnumDifficultyMode.PC_3;
        Save.SaveOptionInfo();
        Restart();
        Launch();
        Do("click playBtn", "wait 10");
        for (int i = 0; i < 60 && Active("goToSpaceBtn") == null; i++)
            Do(Active("nextBtn") != null ? "click nextBtn" : "wait 1");
        Do("click goToSpaceBtn", "wait 6");
        for (int i = 0; i < 10 && Active("closeBtn") != null; i++)
            Do("click closeBtn", "wait 1");
    }

    [Fact]
    public void Scratch()
    {
        try
        {
            ContinueInSpace();
            Do("look", "click repositionBtn", "look", "click confirmBtnYes", "wait 3", "look", "press Scan", "wait 5", "type Potato Prime", "click closeBtn", "look", "click confirmNameBtnYes", "wait 3", "look");
        }
        finally
        {
            foreach (string l in Log) output.WriteLine(l);
        }
    }
}
