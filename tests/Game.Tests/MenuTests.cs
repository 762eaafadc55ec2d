/*
 * Drives the room HUD's screens and the main menu's talk screen through Terminal commands (click,
 * press, axis, wait), then checks which objects are active, their texts, the lines printed to Log
 * and what the save on disk holds. Most tests reach the room by EnterRoom, a new game played
 * through its first story. The joystick test continues a prepared save instead. Some tests edit
 * SaveInfoManager directly before opening a screen. Persistence is checked by Restart, which drops
 * every object but keeps the save folder, followed by a new Launch.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The room HUD's screens: database, shop, options, about us, and the prop wall of a locked prop; the main menu's talk screen.</summary>
public class MenuTests : GameTest
{
    /// <summary>A new game from the start, on the free path, through the first story until the room HUD shows.</summary>
    private void EnterRoom()
    {
        Launch();
        // Picks English and the free path, then waits long enough for the opening to reach its
        // first dialog.
        Do("click playBtn", "click EN", "click btnPrefab#2", "wait 10", "click freeBtn", "wait 40");
        // Clicks Next at most 20 times, two seconds apart; if the database button never shows, the
        // assert below fails the test.
        for (int i = 0; i < 20 && Active("databaseBtn") == null; i++)
            Do("click nextBtn", "wait 2");
        Assert.NotNull(Active("databaseBtn"));
    }

    private static void AddStar(string starId, string planetName, bool isNew)
    {
        // The collection entry is built from the star's sheet row, with the planet name as its
        // display name and "<name> System" as its system name; isNew is then set on the stored
        // entry.
        StarGoogleData star = Singleton<GoogleDataManager>.Instance.starGoogleDataView.GetData(starId);
        SaveInfoManager.Instance.AddCollectionInfo(star, planetName, planetName + " System");
        SaveInfoManager.Instance.GetCollectionInfo(starId).isNew = isNew;
    }

    [Fact]
    public void DatabaseShowsUnknownFoundAndNewEntriesAndSavesTheNewFlagCleared()
    {
        EnterRoom();
        AddStar("M1_ArielPotato_Bright", "Ariel", true);
        AddStar("M1_FernShell_Dim", "Fern", false);
        // Writes the new flag to disk before the database opens, so the reload below shows whether
        // opening the screen cleared and saved it.
        SaveInfoManager.Instance.SaveGame();

        Do("click databaseBtn");
        UIDatabaseItemBase[] items = Active("UIDatabase").GetComponentsInChildren<UIDatabaseItemBase>();
        Assert.Equal(16, items.Length);
        UIDatabaseItemBase ariel = items.Single(i => i.nameText.text == "Ariel");
        UIDatabaseItemBase fern = items.Single(i => i.nameText.text == "Fern");
        // The nowState values are 2 for a found entry still flagged new, 1 for a found entry
        // already seen, and 0 for an unknown one.
        Assert.Equal(2, ariel.nowState);
        Assert.Equal(1, fern.nowState);
        Assert.True(ariel.nameText.gameObject.activeSelf);
        Assert.All(items.Except(new[] { ariel, fern }), i => Assert.Equal(0, i.nowState));
        Assert.Equal(14, items.Count(i => i.unknownText.gameObject.activeSelf));
        // One unknown entry has no lock text and keeps its blank one.
        Assert.Equal(13, items.Count(i => i.unknownText.text == "Not found yet"));
        // Found entries over all entries of the tab: two stars added out of 16.
        Assert.Equal("2/16", TextOf("titleScoreText"));

        Restart();
        Launch();
        // After the restart the flag read back from disk is false, so viewing the database saved
        // the cleared flag, and no memory entry remains new.
        Assert.True(SaveInfoManager.Instance.LoadGame());
        Assert.False(SaveInfoManager.Instance.GetCollectionInfo("M1_ArielPotato_Bright").isNew);
        Assert.DoesNotContain(SaveInfoManager.Instance.playerInfo.memoryInfos.Values.SelectMany(l => l), m => m.isNew);
    }

    [Fact]
    public void AFoundStarOpensItsReportAndAMemoryReplaysItsSlideThenTheDatabaseComesBack()
    {
        EnterRoom();
        AddStar("M1_ArielPotato_Bright", "Ariel", false);
        // The report replaces the database while it shows, and closing it brings the database
        // back.
        Do("click databaseBtn", "click clickBtn#1");
        Assert.Null(Active("UIDatabase"));
        Assert.Equal("Ariel System", TextOf("systemNameText"));
        Do("wait 1", "click closeBtn", "wait 1");
        Assert.NotNull(Active("UIDatabase"));

        // Three NextTab presses move from the first tab to Memories.
        Do("press NextTab", "press NextTab", "press NextTab");
        Assert.Equal("Memories", TextOf("UIDatabase/titleText"));
        // Clearing Log makes the Printed checks below see only what follows the click.
        Log.Clear();
        Do("click clickBtn#1");
        Assert.Null(Active("UIDatabase"));
        Assert.True(Printed("[analytics] GameAnalytics design:Database:Slide_History"));
        // The wait lets the slide play through; the audio snapshot line and the database's return
        // show that it ended.
        Do("wait 30");
        Assert.True(Printed("[audio] snapshot Snapshot_Slide"));
        Assert.NotNull(Active("UIDatabase"));

        Do("press LastTab", "click closeBtn");
        Assert.Null(Active("UIDatabase"));
        // The new-count badge is gone, because the new entries were viewed.
        Assert.Null(Active("databaseNewCnt"));
        Assert.True(GameController.Instance.roomCtrl.canMoveCamera);
    }

    [Fact]
    public void OptionsApplyAtOnceSaveOnCloseAndOnlyAChangedDifficultyResetsTheHints()
    {
        EnterRoom();
        // Puts a hint in progress so the test can see which closes of the options screen reset it.
        HintV2Info hint = HintV2Manager.Instance.hintV2Info;
        hint.nowStarId = "M1_ArielPotato_Bright";
        hint.isProcess = true;

        Do("press Setting");
        Assert.NotNull(Active("UIOption"));
        Assert.Null(Active("cloudSaveBtn"));
        // Two clicks bring the mode back to where it started, so closing must leave the hint
        // running.
        Do("click gameModeBtn", "click gameModeBtn", "click closeBtn");
        Assert.True(hint.isProcess);

        // Music, sound and language take effect at once, while the difficulty stays at PC_3 until
        // the screen closes.
        Do("click optionsBtn", "click musicBtn", "click soundBtn", "click CHT", "click gameModeBtn");
        float volume;
        Assert.True(AudioController.Instance.masterMixer.GetFloat("BGMMasterVolume", out volume));
        // -80 dB is the muted level of the mixer group.
        Assert.Equal(-80f, volume);
        Assert.Equal(EnumLanguage.CHT, LocalizationManager.Instance.nowLanguage);
        Assert.Equal(EnumDifficultyMode.PC_3, SaveInfoManager.Instance.optionInfo.difficultyMode);
        Do("click closeBtn");
        Assert.Equal(EnumDifficultyMode.PC_2, SaveInfoManager.Instance.optionInfo.difficultyMode);
        Assert.False(HintV2Manager.Instance.hintV2Info.isProcess);
        Assert.True(GameController.Instance.roomCtrl.canMoveCamera);

        Restart();
        Launch();
        OptionInfo saved = SaveInfoManager.Instance.optionInfo;
        Assert.False(saved.enableMusic);
        // Music and sound off are applied at launch, with the language.
        Assert.True(AudioController.Instance.masterMixer.GetFloat("BGMMasterVolume", out volume) && volume == -80f);
        Assert.True(AudioController.Instance.masterMixer.GetFloat("SFXMasterVolume", out volume) && volume == -80f);
        Assert.Equal(EnumLanguage.CHT, saved.language);
        Assert.Equal(EnumDifficultyMode.PC_2, saved.difficultyMode);
        // The hint reset on the difficulty change was saved too, since the star id read back is
        // empty.
        Assert.Equal(string.Empty, HintV2Manager.Instance.hintV2Info.nowStarId);
    }

    [Fact]
    public void AJoystickMovesToAConfirmsYesAndSubmitsItAndCancelClosesAScreenThatRegistersABack()
    {
        ContinueInRoom();
        // An axis set to 1 and then back to 0 acts as one stick push and release, moving the
        // selection one step.
        Do("press Setting", "click controllerBtn", "wait 1", "axis Vertical 1", "axis Vertical 0");
        Assert.Equal("soundBtn", EventSystem.current.currentSelectedGameObject.name);
        // Cancel closes About Us because that screen registers a back action.
        Do("click closeBtn", "press AboutUs", "wait 1", "press Cancel", "wait 1");
        Assert.Null(Active("UIAboutUs"));

        Do("press Quit", "wait 1");
        // The quit dialog selects No first. One push to the right moves to Yes, and Submit
        // confirms it, which returns to the main menu.
        Assert.Equal("confirmBtnNo", EventSystem.current.currentSelectedGameObject.name);
        Do("axis Horizontal 1", "axis Horizontal 0", "press Submit", "wait 3");
        Assert.NotNull(Active("UIMainMenu"));
    }

    [Fact]
    public void AboutUsShowsItsButtonsInTurnTogglesTheCreditsAndOpensItsLinks()
    {
        EnterRoom();
        Do("press AboutUs");
        // The buttons appear one after another: right after opening none is active, and one second
        // later the close button is.
        Assert.Null(Active("creditBtn"));
        Do("wait 1");
        Assert.NotNull(Active("UIAboutUs/closeBtn"));

        // The credits hide the links and the close button and relabel their own button Back; a
        // second click restores them.
        Do("click creditBtn");
        Assert.Null(Active("twitterBtn"));
        Assert.Null(Active("UIAboutUs/closeBtn"));
        Assert.Equal("Back", TextOf("creditBtnText"));
        Do("click creditBtn", "click twitterBtn", "click ourgameBtn0");
        Assert.True(Printed("[url] " + ConstValue.TWITTER_LINK));
        Assert.True(Printed("[url] http://redirect.studio.example/OurGamesRedirect.html?game=OurGame1"));

        Do("click closeBtn");
        Assert.Null(Active("UIAboutUs"));
        Assert.NotNull(Active("databaseBtn"));
        // The About Us prop in the room opens the same screen as the key.
        Do("click Prop_AboutUs", "wait 1");
        Assert.NotNull(Active("UIAboutUs/closeBtn"));
    }

    /// <summary>A locked prop: its story, then its wall.</summary>
    private void OpenPropWall()
    {
        // The first click on the locked prop starts its story, and two Next clicks reach the wall.
        // The camera stays locked while the wall shows.
        Do("click Prop_DogHouse", "click nextBtn", "click nextBtn");
        Assert.Equal("Adopt the dog to bring it aboard.", TextOf("UIUnlockItem/contentText"));
        Assert.False(GameController.Instance.roomCtrl.canMoveCamera);
    }

    [Fact]
    public void ALockedPropOpensThePropWallWhoseShopButtonOpensTheShop()
    {
        EnterRoom();
        OpenPropWall();
        Do("click closeBtn");
        Assert.Null(Active("UIUnlockItem"));
        Assert.True(GameController.Instance.roomCtrl.canMoveCamera);

        OpenPropWall();
        // The shop button closes the wall before opening the shop, and closing the shop frees the
        // camera.
        Do("click shopBtn");
        Assert.Null(Active("UIUnlockItem"));
        Assert.NotNull(Active("UIShop"));
        Do("click closeBtn");
        Assert.Null(Active("UIShop"));
        Assert.True(GameController.Instance.roomCtrl.canMoveCamera);
    }

    [Fact]
    public void TheSocialGiftIsGrantedOnceAndSavedAndEquipsAndUnequips()
    {
        EnterRoom();
        OpenPropWall();
        // Opens the shop's third tab and its second link; the link prints its redirect URL.
        Do("click shopBtn", "click tabPrefab#2", "click linkBtn#1");
        Assert.Equal("More", TextOf("UIShop/titleText"));
        Assert.True(Printed("[url] http://redirect.studio.example/OurGamesRedirect.html?game=Soundtrack"));

        // Claiming the gift opens the social link, saves the product as equipped and puts its prop
        // in the room.
        Do("click freeBtn#1", "click nextBtn", "click nextBtn");
        Assert.True(Printed("[url] http://redirect.studio.example/OurGamesRedirect.html?game=Social_Facebook"));
        // SavedProducts reads the file on disk, so each check shows that the change was already
        // written.
        Assert.True(SavedProducts()[EnumProduct.FB_GIFT]);
        Assert.NotNull(Active("Prop_Facebook"));
        Assert.Null(Active("freeBtn#3"));
        // Unequipping and equipping flip both the saved flag and the prop's presence.
        Do("click unequipBtn");
        Assert.False(SavedProducts()[EnumProduct.FB_GIFT]);
        Assert.Null(Active("Prop_Facebook"));
        Do("click equipBtn");
        Assert.True(SavedProducts()[EnumProduct.FB_GIFT]);
    }

    [Fact]
    public void TheTalkScreenPlaysATrackUntilAnotherAndSendsHowLongItWasHeard()
    {
        Launch();
        // The flag is saved and the game relaunched, so the main menu reads it when it starts.
        SaveInfoManager.Instance.playerInfo.isFoundEarth = true;
        SaveInfoManager.Instance.SaveGame();
        Restart();
        Launch();
        Do("click talkBtn", "click Talk_1", "wait 2", "click Talk_2");
        Assert.True(Printed("[analytics] GameAnalytics design:Talk:Talk_1"));
        Assert.True(Printed("[audio] stop Talk_1"));
        // The listening time is sent after the track id; the two-second wait makes it start with
        // "2.".
        Assert.True(Printed("[analytics] GameAnalytics design:Talk:Talk_1:2."));
        Assert.True(Printed("[audio] play Talk_2"));
    }

    /// <summary>The products of the save on disk, each with its equipped flag.</summary>
    private static IDictionary<EnumProduct, bool> SavedProducts()
    {
        // Loads PlayerInfo from the save file under playInfoKey rather than reading the in-memory
        // playerInfo.
        return Singleton<TSSaveUtil>.Instance.LoadFile<PlayerInfo>(SaveInfoManager.playInfoKey).products;
    }
}
