using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene 0 prefab data of the room HUD and its screens (database, shop, options, about us), the
    /// notification dialog and the main menu's talk screen: the values their code needs that blank data
    /// can't give, and the prop wall.
    /// </summary>
    public static void PrepareMenuPrefabs()
    {
        UIRootController root = UIRootController.Instance;

        // The HUD's new count inside its hint, and the confirm, name and input dialogs' avatars, texts and
        // buttons inside their panels, so each shows and hides with its own. The dialogs' buttons, as those
        // of the screens below, are Buttons, which a joystick moves between.
        root.roomHUDPrefab = EngineHost.NewPrefab("roomHUDPrefab");
        UIRoomHUDController hud = root.roomHUDPrefab.AddComponent<UIRoomHUDController>();
        hud.databaseNewHint = MenuObject(root.roomHUDPrefab, "databaseNewHint");
        hud.databaseNewCnt = Child<Text>(hud.databaseNewHint, "databaseNewCnt");
        root.notificationPrefab = EngineHost.NewPrefab("notificationPrefab");
        UINotificationController notification = root.notificationPrefab.AddComponent<UINotificationController>();
        notification.confirmNameObj = MenuObject(root.notificationPrefab, "confirmNameObj");
        notification.confirmNameAvatarImg = Child<Image>(notification.confirmNameObj, "confirmNameAvatarImg");
        notification.confirmNameAvatarName = Child<Text>(notification.confirmNameObj, "confirmNameAvatarName");
        notification.confirmNameMsgText = Child<Text>(notification.confirmNameObj, "confirmNameMsgText");
        notification.confirmName = Child<Text>(notification.confirmNameObj, "confirmName");
        notification.confirmNameBtnNo = MenuButton(notification.confirmNameObj, "confirmNameBtnNo");
        notification.confirmNameBtnYes = MenuButton(notification.confirmNameObj, "confirmNameBtnYes");
        notification.confirmInputObj = MenuObject(root.notificationPrefab, "confirmInputObj");
        notification.confirmInputAvatarImg = Child<Image>(notification.confirmInputObj, "confirmInputAvatarImg");
        notification.confirmInputAvatarName = Child<Text>(notification.confirmInputObj, "confirmInputAvatarName");
        notification.confirmInputText = Child<Text>(notification.confirmInputObj, "confirmInputText");
        notification.confirmInputValue = Child<InputField>(notification.confirmInputObj, "confirmInputValue");
        notification.confirmInputBtnNo = MenuButton(notification.confirmInputObj, "confirmInputBtnNo");
        notification.confirmInputBtnYes = MenuButton(notification.confirmInputObj, "confirmInputBtnYes");
        notification.closeBtn = MenuButton(root.notificationPrefab, "closeBtn");
        notification.confirmObj = MenuObject(root.notificationPrefab, "confirmObj");
        notification.confirmAvatarImg = Child<Image>(notification.confirmObj, "confirmAvatarImg");
        notification.confirmAvatarName = Child<Text>(notification.confirmObj, "confirmAvatarName");
        notification.confirmMsgText = Child<Text>(notification.confirmObj, "confirmMsgText");
        notification.confirmBtnNo = MenuButton(notification.confirmObj, "confirmBtnNo");
        notification.confirmBtnYes = MenuButton(notification.confirmObj, "confirmBtnYes");
        notification.confirmTutorial = MenuObject(notification.confirmObj, "confirmTutorial");

        // Database: the tabs in the inspector's order (the code skips Iap), and a zone with its two columns.
        GameObject zonePrefab = EngineHost.NewPrefab("DatabaseZone");
        UIDatabaseZoneBase zone = zonePrefab.AddComponent<UIDatabaseZoneBase>();
        zone.gridColumns = new[] { MenuObject(zonePrefab, "column0").transform, MenuObject(zonePrefab, "column1").transform };

        root.databasePrefab = EngineHost.NewPrefab("UIDatabase");
        UIDatabaseController database = root.databasePrefab.AddComponent<UIDatabaseController>();
        database.startTab = EnumStarGroup.Main;
        database.tabOrders = new[] { EnumStarGroup.Main, EnumStarGroup.Sub, EnumStarGroup.Iap, EnumStarGroup.Memory };
        database.zonePrefab = zonePrefab;

        // Shop: an item's buttons, one per slot of UIShopItemBaseCtrl.btns (buy, equip, unequip, link, free).
        GameObject itemPrefab = EngineHost.NewPrefab("ShopItem");
        UIShopItemBaseCtrl item = ShopItem(itemPrefab);
        item.btnBuyPrice = MenuObject(item.btns[0].gameObject, "btnBuyPrice").AddComponent<Text>();

        root.shopPrefab = EngineHost.NewPrefab("UIShop");
        root.shopPrefab.AddComponent<UIShopController>().shopItemPrefab = itemPrefab;

        // Options: one language button per language of the string table, the cloud buttons inside the
        // group it hides.
        root.optionPrefab = EngineHost.NewPrefab("UIOption");
        UIOptionController option = root.optionPrefab.AddComponent<UIOptionController>();
        option.languageBtns = new[] { OptionLanguage(root.optionPrefab, EnumLanguage.EN), OptionLanguage(root.optionPrefab, EnumLanguage.CHT) };
        option.cloudGroupObj = MenuObject(root.optionPrefab, "cloudGroupObj");
        option.cloudSaveBtn = MenuButton(option.cloudGroupObj, "cloudSaveBtn");
        option.cloudLoadBtn = MenuButton(option.cloudGroupObj, "cloudLoadBtn");
        option.closeBtn = MenuButton(root.optionPrefab, "closeBtn");
        option.musicBtn = MenuButton(root.optionPrefab, "musicBtn");
        option.soundBtn = MenuButton(root.optionPrefab, "soundBtn");
        option.controllerBtn = MenuButton(root.optionPrefab, "controllerBtn");
        option.gameModeBtn = MenuButton(root.optionPrefab, "gameModeBtn");

        // About us: the link buttons inside the links group, with the carousel of the studio's three games.
        root.aboutUsPrefab = EngineHost.NewPrefab("UIAboutUs");
        UIAboutUsController aboutUs = root.aboutUsPrefab.AddComponent<UIAboutUsController>();
        aboutUs.linksObj = MenuObject(root.aboutUsPrefab, "linksObj");
        aboutUs.twitterBtn = MenuObject(aboutUs.linksObj, "twitterBtn");
        aboutUs.fbBtn = MenuObject(aboutUs.linksObj, "fbBtn");
        aboutUs.weiboBtn = MenuObject(aboutUs.linksObj, "weiboBtn");
        aboutUs.linkBtn = MenuObject(aboutUs.linksObj, "linkBtn");
        aboutUs.gridTrans = MenuObject(aboutUs.linksObj, "gridTrans").transform;
        aboutUs.ourgameBtns = new GameObject[3];
        aboutUs.ourgameLinks = new string[3];
        for (int i = 0; i < aboutUs.ourgameBtns.Length; i++)
        {
            aboutUs.ourgameBtns[i] = MenuObject(aboutUs.gridTrans.gameObject, "ourgameBtn" + i);
            aboutUs.ourgameLinks[i] = "http://redirect.studio.example/OurGamesRedirect.html?game=OurGame" + i;
        }

        // The prop wall opens from blank data; named so it shows as a screen.
        root.uiUnlockPrefab = EngineHost.NewPrefab("UIUnlockItem");

        // The buttons of the version choice, the main menu and the mode picker (the choice and the menu lock
        // their own through them).
        root.uiSelectPrefab = EngineHost.NewPrefab("uiSelectPrefab");
        UISelectController select = root.uiSelectPrefab.AddComponent<UISelectController>();
        select.freeBtn = MenuButton(root.uiSelectPrefab, "freeBtn");
        select.unlockBtn = MenuButton(root.uiSelectPrefab, "unlockBtn");
        GameObject menuPrefab = SRResources.Prefabs.UIMainMenu.Load();
        if (menuPrefab.transform.childCount == 0)
        {
            MainMenuController menu = menuPrefab.GetComponent<MainMenuController>();
            menu.playBtn = MenuButton(menuPrefab, "playBtn");
            menu.restartBtn = MenuButton(menuPrefab, "restartBtn");
            menu.talkBtn = MenuButton(menuPrefab, "talkBtn");
            UIModeController modePicker = SRResources.Prefabs.UIMode.Load().GetComponent<UIModeController>();
            modePicker.btnPrefab = EngineHost.NewPrefab("btnPrefab");
            modePicker.btnPrefab.AddComponent<Button>();
        }

        // Talk: a button per track, each with a blank clip named after it (the recordings are not here).
        UITalkController talk = SRResources.Prefabs.UITalk.Load().GetComponent<UITalkController>();
        if (talk.tracks.Count == 0)
        {
            talk.closeBtn = MenuButton(talk.gameObject, "closeBtn");
            foreach (string trackID in new[] { "Talk_1", "Talk_2" })
                talk.tracks.Add(new UITalkController.TalkTrack { trackID = trackID, btn = MenuButton(talk.gameObject, trackID), clip = new AudioClip { name = trackID } });
        }
    }

    private static GameObject OptionLanguage(GameObject option, EnumLanguage language)
    {
        GameObject btn = MenuButton(option, language.ToString());
        btn.AddComponent<UIOptionLanguageBase>().language = language;
        return btn;
    }

    private static GameObject MenuButton(GameObject parent, string name)
    {
        GameObject btn = MenuObject(parent, name);
        btn.AddComponent<Button>();
        return btn;
    }

    /// <summary>A shop entry with a button in every slot of UIShopItemBaseCtrl.btns.</summary>
    private static UIShopItemBaseCtrl ShopItem(GameObject prefab)
    {
        UIShopItemBaseCtrl item = prefab.AddComponent<UIShopItemBaseCtrl>();
        string[] btnNames = { "buyBtn", "equipBtn", "unequipBtn", "linkBtn", "freeBtn" };
        item.btns = new Button[btnNames.Length];
        for (int i = 0; i < btnNames.Length; i++)
            item.btns[i] = Child<Button>(prefab, btnNames[i]);
        return item;
    }

    private static GameObject MenuObject(GameObject parent, string name)
    {
        return Child<Transform>(parent, name).gameObject;
    }
}
