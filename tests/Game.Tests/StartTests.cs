/*
 * Xunit tests that drive the start screens through the base class's helpers: launch the game,
 * click or press named objects, step the engine, then check which objects are active and what the
 * SaveInfoManager singleton holds. Some tests first write a save to disk and launch on it. A
 * Restart followed by a Launch checks what was persisted and survives a relaunch.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The start: launch, main menu, language and difficulty choice, loading into the Game scene.</summary>
public class StartTests : GameTest
{
    /// <summary>A save on disk, as a finished first session leaves it.</summary>
    private void PrepareSave(bool foundEarth = false)
    {
        // PC_2 is the difficulty the restart-No test expects to still be set, and FULL_GAME is the
        // product the restart-Yes test expects to survive the wipe.
        PrepareSave(EnumDifficultyMode.PC_2, save =>
        {
            // foundEarth stays false unless a test asks for it; the talk and survey tests pass
            // true.
            save.playerInfo.isFoundEarth = foundEarth;
            save.AddProduct(EnumProduct.FULL_GAME, false);
        });
    }

    [Fact]
    public void NewGamePicksLanguageThenDifficulty()
    {
        Launch();
        // With no save, the menu shows the play text and hides the restart and talk buttons; the
        // continue test sees continueText and restartBtn instead.
        Assert.NotNull(Active("UIMainMenu"));
        Assert.NotNull(Active("playText"));
        Assert.Null(Active("restartBtn"));
        Assert.Null(Active("talkBtn"));

        Do("click playBtn");
        Assert.NotNull(Active("UILangauge"));
        Do("click CHT");

        Assert.Null(Active("UILangauge"));
        // Choosing CHT closes the language panel and writes the language into the option info, so
        // the mode panel's title is already read in that language.
        Assert.Equal(EnumLanguage.CHT, SaveInfoManager.Instance.optionInfo.language);
        Assert.Equal(TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIMode_Title"),
            TextOf("UIMode/title"));
        // The relaunch reads the language back through the localization manager, which shows the
        // choice was saved.
        Restart();
        Launch();
        Assert.Equal(EnumLanguage.CHT, TSSingleton<LocalizationManager>.Instance.nowLanguage);
    }

    [Fact]
    public void ModeIsSelectedThenConfirmedAndTheGameSceneLoads()
    {
        Launch();
        Do("click playBtn", "click EN");
        // A click with no pointer hovering first (a tap) selects; a second click on it confirms.
        GameObject hard = Active("btnPrefab#2");
        ExecuteEvents.Execute(hard, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        // After one click the difficulty is still NONE, so selecting alone writes nothing.
        Assert.Equal(EnumDifficultyMode.NONE, SaveInfoManager.Instance.optionInfo.difficultyMode);
        ExecuteEvents.Execute(hard, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        EngineHost.Frame();
        Assert.Equal(EnumDifficultyMode.PC_3, SaveInfoManager.Instance.optionInfo.difficultyMode);
        Assert.Null(Active("UIMode"));

        // Ten seconds of run time give the Game scene time to load; the GameController object and
        // the loader screen's printed line show it did.
        EngineHost.RunFor(10f);
        Assert.NotNull(GameObject.Find("GameController"));
        Assert.True(Printed("[screen] UILoader"));
    }

    [Fact]
    public void ContinueSkipsLanguageAndDifficulty()
    {
        PrepareSave();
        Launch();
        Assert.NotNull(Active("continueText"));
        Assert.NotNull(Active("restartBtn"));

        Do("click playBtn");
        // Playing from a save opens neither the language panel nor the mode panel.
        Assert.Null(Active("UILangauge"));
        Assert.Null(Active("UIMode"));
        EngineHost.RunFor(10f);
        Assert.NotNull(GameObject.Find("GameController"));
    }

    [Fact]
    public void RestartNoKeepsTheSaveAndYesWipesAllButProductsAndDevice()
    {
        PrepareSave();
        Launch();
        // The device id is read before the wipe so the relaunch below can compare it.
        string deviceId = SaveInfoManager.Instance.DeviceId;
        SaveInfoManager.Instance.AddProgress(EnumGameProgress.FINAL_MISSION);

        // The half-second wait lets the dialog close; No keeps both the added progress and the
        // prepared PC_2 difficulty.
        Do("click restartBtn", "click confirmBtnNo", "wait 0.5");
        Assert.True(SaveInfoManager.Instance.CheckProgress(EnumGameProgress.FINAL_MISSION));
        Assert.Equal(EnumDifficultyMode.PC_2, SaveInfoManager.Instance.optionInfo.difficultyMode);

        // Yes clears progress and resets difficulty to NONE but keeps FULL_GAME; the relaunch
        // shows the product and the device id were kept on disk too.
        Do("click restartBtn", "click confirmBtnYes", "wait 3");
        Assert.NotNull(Active("UIMainMenu"));
        Assert.False(SaveInfoManager.Instance.CheckProgress(EnumGameProgress.FINAL_MISSION));
        Assert.Equal(EnumDifficultyMode.NONE, SaveInfoManager.Instance.optionInfo.difficultyMode);
        Assert.True(SaveInfoManager.Instance.CheckProduct(EnumProduct.FULL_GAME));
        Restart();
        Launch();
        Assert.Equal(deviceId, SaveInfoManager.Instance.DeviceId);
        Assert.True(SaveInfoManager.Instance.CheckProduct(EnumProduct.FULL_GAME));
    }

    [Fact]
    public void QuitAsksFirstAndNoKeepsTheGameRunning()
    {
        Launch();
        // Quit opens confirmObj instead of quitting, and QuitRequested turns true only after Yes.
        Do("press Quit");
        Assert.NotNull(Active("confirmObj"));
        Do("click confirmBtnNo", "wait 0.5");
        Assert.False(EngineHost.QuitRequested);
        Do("press Quit", "click confirmBtnYes");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void TalkOffersOnlyAfterEarthIsFound()
    {
        // The talk button needs Earth found; the new-game test shows it absent without a save.
        PrepareSave(foundEarth: true);
        Launch();
        Do("click talkBtn");
        Assert.NotNull(Active("UITalk"));
        Do("click closeBtn");
        Assert.Null(Active("UITalk"));
    }

    [Fact]
    public void SwitchingToJoystickSwapsTheInputModulesAndSubmitReachesTheSelection()
    {
        Launch();
        // Setting nowControl alone swaps which input module on the current EventSystem is enabled,
        // and setting it back swaps them back.
        PlatformControllerManager.Instance.nowControl = EnumPlatformControl.JOYSTICK;
        Assert.False(EventSystem.current.GetComponent<StandaloneInputModule>().enabled);
        Assert.True(EventSystem.current.GetComponent<TSJoystickInputModule>().enabled);

        Do("click playBtn");
        // Submit, with no language clicked, sets EN, the language panel's current selection.
        Do("press Submit");
        Assert.Null(Active("UILangauge"));
        Assert.Equal(EnumLanguage.EN, SaveInfoManager.Instance.optionInfo.language);

        PlatformControllerManager.Instance.nowControl = EnumPlatformControl.MOUSE_KEYBOARD;
        Assert.True(EventSystem.current.GetComponent<StandaloneInputModule>().enabled);
        Assert.False(EventSystem.current.GetComponent<TSJoystickInputModule>().enabled);
    }

    [Fact]
    public void SurveyIsAskedOnceAfterEarthIsFound()
    {
        PrepareSave(foundEarth: true);
        // The percent is set to 100 before each launch, so after Restart only the saved
        // isAskSurvey flag can keep the survey from showing.
        GameSettingController.Instance.surveyShowPercent = 100;
        Launch();
        Assert.NotNull(Active("notificationFullPrefab"));
        Do("click btnNo");
        Assert.Null(Active("notificationFullPrefab"));
        Assert.True(SaveInfoManager.Instance.optionInfo.isAskSurvey);

        Restart();
        GameSettingController.Instance.surveyShowPercent = 100;
        Launch();
        Assert.Null(Active("notificationFullPrefab"));
    }
}
