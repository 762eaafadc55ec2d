using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine with its own save folder for each test, the two scenes of the start registered and
/// every printed line kept in Log.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    protected readonly string Folder;

    protected GameTest()
    {
        Folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        // Web requests go to a closed port on this machine unless a test serves them itself.
        Environment.SetEnvironmentVariable("GAME_HTTP_PROXY", "http://127.0.0.1:9");
        EngineHost.Output = Log.Add;
        EngineHost.PrefsFolder = Folder;
        EngineHost.Reset();
        Scenes.Register();
    }

    /// <summary>A restart of the program: every object gone, the saves kept.</summary>
    protected void Restart()
    {
        EngineHost.Reset();
    }

    /// <summary>Loads scene 0 as the start does and runs the loop for a while.</summary>
    protected void Launch(float seconds = 3f)
    {
        Application.LoadLevel(0);
        EngineHost.RunFor(seconds);
    }

    /// <summary>Clicks Next until the dialogs end and the room HUD shows.</summary>
    protected void PlayUntilRoomHUD()
    {
        for (int i = 0; i < 60 && Active("goToSpaceBtn") == null; i++)
        {
            if (Active("nextBtn") != null)
                Do("click nextBtn");
            Do("wait 1");
        }
        Assert.NotNull(Active("goToSpaceBtn"));
    }

    /// <summary>A save on disk in the given mode, changed by edit after a launch; then a restart.</summary>
    protected void PrepareSave(EnumDifficultyMode mode, Action<SaveInfoManager> edit)
    {
        Launch();
        edit(SaveInfoManager.Instance);
        SaveInfoManager.Instance.SaveGame();
        SaveInfoManager.Instance.optionInfo.difficultyMode = mode;
        SaveInfoManager.Instance.SaveOptionInfo();
        Restart();
    }

    /// <summary>A continued game (Explorer mode) whose intro and first room story are behind, in the
    /// room; prepare changes the save first.</summary>
    protected void ContinueInRoom(Action<SaveInfoManager> prepare = null)
    {
        PrepareSave(EnumDifficultyMode.PC_3, save =>
        {
            save.RemoveProgress(EnumGameProgress.INTRO_CUTSCENE);
            save.playerInfo.storyReportIds.Add("One_1");
            save.playerInfo.lastStoryId = "One_1";
            save.playerInfo.roomVoltageState = VoltageState.WEAK;
            if (null != prepare)
                prepare(save);
        });
        Launch();
        Do("click playBtn", "wait 10");
        PlayUntilRoomHUD();
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines)
            Terminal.Execute(line);
    }

    /// <summary>The active object that `click PATH` would reach, or null.</summary>
    protected static GameObject Active(string path)
    {
        return Terminal.Pick(path);
    }

    protected static string TextOf(string path)
    {
        return Active(path).GetComponent<Text>().text;
    }

    protected bool Printed(string text)
    {
        return Log.Any(l => l.Contains(text));
    }

    public void Dispose()
    {
        EngineHost.Reset();
        EngineHost.Output = Console.WriteLine;
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}
