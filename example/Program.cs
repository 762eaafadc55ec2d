using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The host's part: registers the builders of the two scenes, loads scene 0 and runs the player loop,
/// each line of standard input being one input (see README).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        if (!string.IsNullOrEmpty(dataDir))
            EngineHost.PrefsFolder = dataDir;

        Scenes.Register();
        Terminal.Attach();
        Application.LoadLevel(0);
        EngineHost.Frame();
        Terminal.Run(Console.In);
    }
}

/// <summary>
/// The scenes' root objects, as the engine would load them from the scene files. Only the values a job
/// needs are set; everything else is left to the blank serialized defaults.
/// </summary>
public static partial class Scenes
{
    public const string GameSceneName = "Game";

    public static void Register()
    {
        // Only these slides have a movie; the others play their cutscene prefab.
        Resources.DeclareFolder("CutsceneMovies", SRResources.CutsceneMovies.GetContents().Select(r => r.Name));
        EngineHost.RegisterScene(0, "Main", BuildMain);
        EngineHost.RegisterScene(1, GameSceneName, BuildGame);
    }

    /// <summary>Scene 0: main controller, UI root, event system, cameras and the launch services.</summary>
    public static void BuildMain()
    {
        Camera mainCam = new GameObject("Main Camera").AddComponent<Camera>();
        mainCam.gameObject.tag = "MainCamera";
        // The image effects the camera group drives.
        GameObject camObj = mainCam.gameObject;
        camObj.AddComponent<Colorful.ChannelMixer>();
        camObj.AddComponent<Colorful.RadialBlur>();
        camObj.AddComponent<Colorful.DoubleVision>();
        camObj.AddComponent<Colorful.HueSaturationValue>();
        camObj.AddComponent<Colorful.DirectionalBlur>();
        camObj.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
        camObj.AddComponent<GlitchEffect>();
        camObj.AddComponent<GlobalCameraShaker>();
        camObj.AddComponent<GlobalCameraDrift>();
        Camera uiCam = new GameObject("UICamera").AddComponent<Camera>();
        uiCam.gameObject.tag = "UICamera";
        uiCam.gameObject.AddComponent<GlitchEffect>();

        GameObject eventSystemObj = new GameObject("EventSystem");
        EventSystem eventSystem = eventSystemObj.AddComponent<EventSystem>();
        eventSystemObj.AddComponent<StandaloneInputModule>();
        eventSystemObj.AddComponent<TSJoystickInputModule>();

        new GameObject("GoogleAnalyticsManager").AddComponent<GoogleAnalyticsManager>();
        NotificationController notificationCtrl = new GameObject("NotificationController").AddComponent<NotificationController>();
        CursorController cursorCtrl = new GameObject("CursorController").AddComponent<CursorController>();
        FontCacheManager fontCache = new GameObject("FontCacheManager").AddComponent<FontCacheManager>();

        new GameObject("UIRoot").AddComponent<UIRootController>();
        PrepareMenuPrefabs();

        MainController main = new GameObject("MainController").AddComponent<MainController>();
        main.gameDataPrefab = Prefab<GameDataController>("GameData");
        main.audioCtrlPrefab = Prefab<AudioController>("AudioController");
        main.solarCtrlPrefab = Prefab<SolarInfoController>("SolarInfo");
        main.notificationCtrl = notificationCtrl;
        main.fontCacheDefaultCtrl = fontCache;
        // The fonts LocalizationManager picks by language, filled while loading.
        fontCache.preLoadFonts = SRResources.Fonts.GetContents<Font>().Select(f => new CacheFont { theFont = f.Load() }).ToArray();
        // Where the room parks the avatars it doesn't show.
        main.hideRoomObj = MenuObject(main.gameObject, "hideRoomObj");
        main.hideRoomObj.SetActive(false);
        main.cursorCtrl = cursorCtrl;
        main.eventSystem = eventSystem;
        PrepareSpacePrefabs();
        PrepareStoryPrefabs();

        // Prefab data: the language picker's buttons, one per language of the string table.
        GameObject languagePrefab = SRResources.Prefabs.UILangauge.Load();
        if (languagePrefab.transform.childCount == 0)
        {
            UILanguageController picker = languagePrefab.GetComponent<UILanguageController>();
            picker.btns = new[] { LanguageItem(languagePrefab, EnumLanguage.EN), LanguageItem(languagePrefab, EnumLanguage.CHT) };
        }
    }

    private static UILanguageItemBase LanguageItem(GameObject picker, EnumLanguage language)
    {
        GameObject item = MenuButton(picker, language.ToString());
        UILanguageItemBase itemBase = item.AddComponent<UILanguageItemBase>();
        itemBase.language = language;
        return itemBase;
    }

    /// <summary>The "Game" scene, loaded additively: GameController and the roots it drives.</summary>
    public static void BuildGame()
    {
        CameraGroupController cameras = new GameObject("CameraGroup").AddComponent<CameraGroupController>();
        cameras.cacheUICam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
        GameController game = new GameObject("GameController").AddComponent<GameController>();
        BuildRoom(game);
        BuildSpace(game);
    }

    private static GameObject Prefab<T>(string name) where T : Component
    {
        GameObject prefab = EngineHost.NewPrefab(name);
        prefab.AddComponent<T>();
        return prefab;
    }
}
