/*
 * Drives the room scene through scripted input and checks the room, HUD objects, save fields and
 * log lines that result. Each test starts from Launch or from ContinueInRoom, whose optional
 * action edits the save before play. It then sends click, press, axis, drag and wait commands
 * through Do and reads the game through the Save and Room properties. Several tests Restart and
 * Launch again to show that a change reached the stored save. NextUntilClosed finishes whatever
 * dialogue a click opened before the test checks what its callback did.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The room: the game's start in it, its HUD and camera, props, avatars, cosmetics, the trip to space.</summary>
public class RoomTests : GameTest
{
    /// <summary>
    /// These are properties rather than cached fields, so each access reads the current singleton,
    /// including after a Restart and Launch within the same test.
    /// </summary>
    private static SaveInfoManager Save { get { return SaveInfoManager.Instance; } }
    private static RoomController Room { get { return GameController.Instance.roomCtrl; } }

    /// <summary>Closes the dialog a click opened and runs its callback's frames.</summary>
    private void NextUntilClosed()
    {
        // The 20-click bound makes a dialog that never closes fail at the assert below instead of
        // looping forever.
        for (int i = 0; i < 20 && Active("nextBtn") != null; i++)
            Do("click nextBtn", "wait 1");
        Assert.Null(Active("nextBtn"));
        // This extra wait lets the closed dialog's callback run before callers check the camera or
        // the save.
        Do("wait 1");
    }

    [Fact]
    public void NewGameStartsInTheCentralRoomAndContinuesThere()
    {
        Launch();
        // The "#2" suffix picks the second object of that name, counting from 1, as MissionItem in
        // SpaceTests builds such paths.
        Do("click playBtn", "click EN", "click btnPrefab#2", "wait 10");
        Assert.NotNull(Active("unlockBtn"));
        // freeBtn goes past the unlock offer without buying, and the 35-second wait covers the
        // intro.
        Do("click freeBtn", "wait 35");
        // The intro slide unlocked its memory, and its callback ended the intro.
        Assert.NotNull(Save.GetMemoryInfo("Slide_Intro"));
        Assert.False(Save.CheckProgress(EnumGameProgress.INTRO_CUTSCENE));
        PlayUntilRoomHUD();
        // Loading filled the font of the chosen language.
        Assert.Contains(MainController.Instance.fontCacheDefaultCtrl.preLoadFonts, f => f.isPreLoadDone && f.theFont == LocalizationManager.Instance.GetFontReference());

        // These are a new save's starting values: WEAK voltage, story One_1 reported, the hero in
        // the central tile, and the first layer at height 0.
        Assert.Equal(VoltageState.WEAK, Save.playerInfo.roomVoltageState);
        Assert.Contains("One_1", Save.playerInfo.storyReportIds);
        Assert.Equal("Tile01_CentralRoom", Room.heroCtrl.transform.parent.name);
        // With precision 1, xUnit rounds both values to one decimal, so any y within about ±0.05
        // of 0 passes.
        Assert.Equal(0f, Room.roomLayers[0].transform.position.y, 1);
        Assert.NotNull(Active("tutorialMoveKeyboard"));
        Assert.NotNull(Active("tutorialProp"));
        Assert.True(Room.canMoveCamera);

        // Launching again and clicking play without choosing a language continues the saved game:
        // no dialogue is open, and the unfinished move tutorial is still shown.
        Restart();
        Launch();
        Do("click playBtn", "wait 10");
        Assert.Null(Active("nextBtn"));
        Assert.NotNull(Active("goToSpaceBtn"));
        Assert.NotNull(Active("tutorialMoveKeyboard"));
    }

    [Fact]
    public void ContinuedGameShowsTheSavedRoomWithBothAvatars()
    {
        // The room is loaded from these save values, so the saved current room, STABLE voltage and
        // HEROINE_SHOW decide where both avatars appear.
        ContinueInRoom(save =>
        {
            save.AddRoom("Tile02_PlanetsRoom");
            save.playerInfo.currentRoom = "Tile02_PlanetsRoom";
            save.playerInfo.roomVoltageState = VoltageState.STABLE;
            save.AddProgress(EnumGameProgress.HEROINE_SHOW);
        });

        // Both avatars are parented to the saved tile, and that tile sits at height 0, rounded to
        // a whole number.
        RoomTileBase planets = Room.GetShowRoomTile("Tile02_PlanetsRoom");
        Assert.Equal(planets.transform, Room.heroCtrl.transform.parent);
        Assert.Equal(planets.transform, Room.heroineCtrl.transform.parent);
        // The camera stands on the saved room.
        Assert.Equal(0f, planets.transform.position.y, 0);
    }

    [Fact]
    public void ScrollAndKeysMoveTheRoomsWithinBoundsAndClearTheTutorials()
    {
        ContinueInRoom(save =>
        {
            // Adding these flags makes both tutorials show in a continued game, so the test can
            // watch them clear.
            save.AddProgress(EnumGameProgress.TUTORIAL_ROOMMOVE_KEYBOARD);
            save.AddProgress(EnumGameProgress.TUTORIAL_ROOMPROP);
        });
        Transform layer = Room.roomLayers[0].transform;
        // This is the clamp for scrolling up: a bottomEdgePos.y of -12 would stop the layer at y
        // 12.
        float bottom = -Room.roomLayers[0].bottomEdgePos.y;

        // A short positive scroll raises the layer past 1, and a long one stops at the bottom
        // bound instead of passing it.
        Do("axis MouseScroll 1", "wait 3");
        Assert.True(layer.position.y > 1f);
        Do("wait 30", "axis MouseScroll 0", "wait 3");
        Assert.Equal(bottom, layer.position.y, 0);

        // A negative scroll brings the layer back to 0, the top bound.
        Do("axis MouseScroll -1", "wait 30", "axis MouseScroll 0", "wait 3");
        Assert.Equal(0f, layer.position.y, 0);

        // Keys: the move tutorial ends once the rooms moved a step, and the save keeps that.
        Assert.NotNull(Active("tutorialMoveKeyboard"));
        Do("axis RoomVertical -1", "wait 1", "axis RoomVertical 0", "wait 1");
        Assert.False(Save.CheckProgress(EnumGameProgress.TUTORIAL_ROOMMOVE_KEYBOARD));
        Assert.Null(Active("tutorialMoveKeyboard"));

        // A prop's click ends the prop tutorial.
        Do("click Prop_Telescope");
        // The flag clears at the click itself, before the prop's dialogue is closed.
        Assert.False(Save.CheckProgress(EnumGameProgress.TUTORIAL_ROOMPROP));
        // The dialogue is closed before the restart, and both flags remain cleared after relaunch,
        // which shows the cleared state was saved.
        NextUntilClosed();
        Restart();
        Launch();
        Assert.False(Save.CheckProgress(EnumGameProgress.TUTORIAL_ROOMMOVE_KEYBOARD));
        Assert.False(Save.CheckProgress(EnumGameProgress.TUTORIAL_ROOMPROP));
    }

    [Fact]
    public void DragMovesTheRoomsOnlyWhileTheCameraIsFree()
    {
        ContinueInRoom();
        Transform layer = Room.roomLayers[0].transform;
        Do("drag 600 100 600 400", "wait 2");
        float moved = layer.position.y;
        Assert.True(moved > 1f);

        // The prop's story turns off camera movement, so the second drag leaves the layer where
        // the first drag put it.
        Do("click Prop_Telescope");
        Do("drag 600 400 600 700", "wait 2");
        Assert.Equal(moved, layer.position.y, 0);
    }

    [Fact]
    public void QuitAsksAndYesReturnsToTheMainMenu()
    {
        ContinueInRoom();
        Do("press Quit");
        Assert.NotNull(Active("confirmBtnNo"));
        // Quit opens the general confirm dialog, not the naming one, so confirmNameBtnYes must
        // stay hidden.
        Assert.Null(Active("confirmNameBtnYes"));
        Do("click confirmBtnNo", "wait 1");
        Assert.NotNull(Active("goToSpaceBtn"));
        Assert.True(Room.canMoveCamera);

        Do("press Quit", "click confirmBtnYes", "wait 3");
        Assert.NotNull(Active("UIMainMenu"));
        // GameObject.Find only returns active objects, so null means no active GameController
        // remains after the return to the menu.
        Assert.Null(GameObject.Find("GameController"));
    }

    [Fact]
    public void PropStoryPlaysAndCallsBack()
    {
        ContinueInRoom();
        Do("click Prop_Telescope");
        Assert.NotNull(Active("nextBtn"));
        // While the prop's story is open, the camera is locked; closing it restores movement and
        // logs the prop's achievement.
        Assert.False(Room.canMoveCamera);
        NextUntilClosed();
        Assert.True(Room.canMoveCamera);
        Assert.True(Printed("Achievement_Prop_Inspect1"));

        // A story row's Cutscene trigger plays its slide before the story goes on.
        Do("click Prop_Bookshelf");
        NextUntilClosed();
        // The audio snapshot line shows the bookshelf story's slide played; the 10-second wait
        // lets it finish before the camera is free again.
        Assert.True(Printed("[audio] snapshot Snapshot_Slide"));
        Do("wait 10");
        Assert.True(Room.canMoveCamera);
    }

    [Fact]
    public void StatePropsPickTheirStoryByTheRoomVoltage()
    {
        // ALERT voltage hides the middle figure and makes the console choose its Alert story.
        ContinueInRoom(save => save.playerInfo.roomVoltageState = VoltageState.ALERT);
        Assert.False(Room.middleLisaObj.activeSelf);
        Do("click Prop_Console");
        Assert.True(Printed("Game_Talk:Start:Prop_Console_Alert"));
        NextUntilClosed();

        // The free-mode story calms the ship: the middle figure is back, the console's story is its own.
        GameController.Instance.CheckStoryProgress(ConstValue.FREEMODE_STORYID, () => { });
        NextUntilClosed();
        Assert.True(Room.middleLisaObj.activeSelf);
        // Clearing the log matters because "Game_Talk:Start:Prop_Console" is a substring of the
        // earlier Alert line and would match it.
        Log.Clear();
        Do("click Prop_Console");
        Assert.True(Printed("Game_Talk:Start:Prop_Console"));
        Assert.False(Printed("Prop_Console_Alert"));
        NextUntilClosed();

        // Setting the voltage in the save mid-game still changes the lamp's story, so the choice
        // is read at click time.
        Save.playerInfo.roomVoltageState = VoltageState.WEAK;
        Do("click Prop_Lamp");
        Assert.True(Printed("Game_Talk:Start:Prop_Lamp_Weak"));
        NextUntilClosed();
    }

    [Fact]
    public void AvatarLineAdvancesTheSaveTalkIndex()
    {
        ContinueInRoom();
        Do("click heroCtrl");
        Assert.True(Printed("Game_Talk:Start:HeroTalkA_1"));
        NextUntilClosed();
        // Closing the talk moves the saved index from HeroTalkA_1 to HeroTalkA_2.
        Assert.Equal("HeroTalkA_2", Save.playerInfo.currentHeroTalk);
        Assert.True(Room.canMoveCamera);

        // The last line of a talk stays.
        Do("click heroCtrl");
        Assert.True(Printed("Game_Talk:Start:HeroTalkA_2"));
        NextUntilClosed();
        Assert.Equal("HeroTalkA_2", Save.playerInfo.currentHeroTalk);
        Restart();
        Launch();
        Assert.Equal("HeroTalkA_2", Save.playerInfo.currentHeroTalk);
    }

    [Fact]
    public void EquipThenUnequipChangesTheRoomAndTheSave()
    {
        ContinueInRoom(save =>
        {
            // The second argument false adds each product as owned but not worn.
            save.AddProduct(EnumProduct.HAT_EMETH, false);
            save.AddProduct(EnumProduct.HAT_ROCKET_EMETH, false);
            save.AddProduct(EnumProduct.DOG, false);
        });
        Transform head = Room.heroCtrl.GetAnchor(EnumAvatarAnchor.HEAD);
        Assert.Null(head.GetComponentInChildren<RoomAvatarIAPBase>());
        Assert.Null(Active("Pet_Dog"));

        // As the shop's equip button does it.
        Save.UpdateProduct(EnumProduct.HAT_EMETH, true);
        GameController.Instance.UpdateIAPProduct(EnumProduct.HAT_EMETH, true);
        Save.UpdateProduct(EnumProduct.DOG, true);
        GameController.Instance.UpdateIAPProduct(EnumProduct.DOG, true);
        Save.SaveGame();
        Assert.Equal(EnumProduct.HAT_EMETH, head.GetComponentInChildren<RoomAvatarIAPBase>().product);
        Assert.NotNull(Active("Pet_Dog"));

        // A second hat takes the first one's place, and the save no longer wears the first.
        GameController.Instance.UpdateIAPProduct(EnumProduct.HAT_ROCKET_EMETH, true);
        Do("wait 1");
        RoomAvatarIAPBase hat = head.GetComponentInChildren<RoomAvatarIAPBase>();
        Assert.Equal(EnumProduct.HAT_ROCKET_EMETH, hat.product);
        bool isEquip;
        // CheckProduct returns whether the product is owned, and isEquip reports whether it is
        // worn.
        Assert.True(Save.CheckProduct(EnumProduct.HAT_EMETH, out isEquip));
        Assert.False(isEquip);

        // Its click plays its story.
        Do("click " + hat.name);
        Assert.True(Printed("Game_Talk:Start:IAP_Rocket"));
        NextUntilClosed();

        Save.UpdateProduct(EnumProduct.HAT_ROCKET_EMETH, false);
        GameController.Instance.UpdateIAPProduct(EnumProduct.HAT_ROCKET_EMETH, false);
        Save.SaveGame();
        // Unequipping deactivates the hat object rather than removing it from the head anchor.
        Assert.False(hat.gameObject.activeSelf);

        // The next start shows what the save wears: the dog, no hat.
        Restart();
        Launch();
        Do("click playBtn", "wait 10");
        Assert.NotNull(Active("Pet_Dog"));
        // GetComponentInChildren skips inactive children by default, so an inactive hat under the
        // anchor would also pass this check.
        Assert.Null(Room.heroCtrl.GetAnchor(EnumAvatarAnchor.HEAD).GetComponentInChildren<RoomAvatarIAPBase>());
        Do("click Pet_Dog");
        Assert.True(Printed("Game_Talk:Start:Pet_Dog"));
    }

    [Fact]
    public void EnterSpaceThenBackToTheRoom()
    {
        // The first space story is marked as reported, so the trip starts without it.
        ContinueInRoom(save => save.playerInfo.storyReportIds.Add("SpaceOne_1"));
        Do("click goToSpaceBtn", "wait 0.5");
        UIRootController uiRoot = UIRootController.Instance;
        Assert.True(uiRoot.spaceTerminalObj.activeInHierarchy);
        // During the trip, the terminal overlay shows the localized SpaceTerminal_Up text.
        Assert.Equal(LocalizationManager.Instance.GetLocalizationString("SpaceTerminal_Up"), uiRoot.spaceTerminalText.text);
        Do("wait 5");
        Assert.NotNull(Active("backBtn"));
        Assert.False(Room.gameObject.activeSelf);
        Assert.Null(Active("heroineCtrl"));
        // Arriving in space deactivates the room, hides the heroine, and clears the room HUD
        // tutorial flag.
        Assert.False(Save.CheckProgress(EnumGameProgress.TUTORIAL_ROOMHUD));

        Do("press Room", "wait 5");
        Assert.True(Room.gameObject.activeSelf);
        Assert.NotNull(Active("goToSpaceBtn"));

        // Both routes back work: the Room key, and backBtn after pressing Space.
        Do("press Space", "wait 6", "click backBtn", "wait 5");
        Assert.NotNull(Active("goToSpaceBtn"));
        Assert.True(Room.canMoveCamera);
    }
}
