using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Width and height of a cell of a section (9 by 7 cells; A1 centred on the start).</summary>
    private const float SpaceCell = 10f;

    /// <summary>
    /// The sections, by the row (A, B, upwards) and column (1, 2, rightwards) their name gives, each with
    /// its lower and upper half as two landmarks: L1 and L2 in A1, L3 and L4 in A2, and so on.
    /// </summary>
    private static readonly string[] SpaceSections = { "A1", "A2", "B1", "B2" };

    /// <summary>
    /// Stars by id, at the section and cell (X, Y) their mission names, offset from the cell's centre; a
    /// star whose section the sheet hides lies in a section of its group, one whose coordinates it hides in
    /// a cell of its own. A background star lies by Fog Bell, the detector's target, as a decoy; Lisa's star
    /// has no mission.
    /// </summary>
    private static readonly object[][] SpaceStars =
    {
        new object[] { "M1_ArielPotato_Bright", "A1", 7, 1, 0f, 0f },
        new object[] { "M1_FernShell_Dim", "A1", 8, 4, 0f, 0f },
        new object[] { "M1_MossLantern_Far", "A1", 3, 3, 0f, 0f },
        new object[] { "M1_AshCoal_Dead", "A1", 1, 1, 0f, 0f },
        new object[] { "M1_CinderRing_Dead", "A1", 2, 4, 0f, 0f },
        new object[] { "M1_FogBell_Far", "A1", 5, 4, 3f, 3f },
        new object[] { "BG_Nebula_Veil", "A1", 5, 4, 4f, -3f },
        new object[] { "M1_GlassOrchid_Warm", "A1", 3, 7, 0f, 0f },
        new object[] { "M1_PaleReed_Cold", "A1", 4, 1, 0f, 0f },
        new object[] { "M1_SilentEmber_Dead", "A1", 6, 7, 0f, 0f },
        new object[] { "M1_BrokenHalo_Dead", "A1", 7, 1, 3f, -3f },
        new object[] { "M1_TideMirror_Blue", "A2", 8, 4, 0f, 0f },
        new object[] { "M1_DriftSeed_Pale", "A2", 9, 7, 0f, 0f },
        new object[] { "Sub_WhiteFeather_Cold", "A2", 2, 4, 0f, 0f },
        new object[] { "Sub_LostKite_Far", "A2", 3, 7, 0f, 0f },
        new object[] { "S_Special_CatsEye", "A2", 5, 4, 0f, 0f },
        new object[] { "S_Special_CanisMajor", "A2", 6, 7, 0f, 0f },
        new object[] { "L_Beacon_Gold", "A2", 1, 1, 0f, 0f },
        new object[] { "M2_CopperVale_Warm", "B1", 1, 1, 0f, 0f },
        new object[] { "M2_StillWater_Dead", "B1", 2, 4, 0f, 0f },
        new object[] { "M3_AmberGate_Bright", "B1", 3, 7, 0f, 0f },
        new object[] { "Sub_RedLantern_Warm", "B1", 4, 1, 0f, 0f },
        new object[] { "M4_IronBloom_Dim", "B2", 5, 4, 0f, 0f },
        new object[] { "M4_EchoShard_Dead", "B2", 6, 7, 0f, 0f },
        new object[] { "M4_SkyHarbor_Blue", "B2", 7, 1, 0f, 0f },
        new object[] { "M5_LastLight_Warm", "B2", 8, 4, 0f, 0f },
        new object[] { "M5_QuietHarbor_Far", "B2", 1, 1, 0f, 0f },
    };

    /// <summary>Stars seen only through the filter, which opens in M2_1.</summary>
    private static readonly object[][] FilterStars =
    {
        new object[] { "M3_NightVeil_Far", "B1", 6, 1, 0f, 0f },
    };

    /// <summary>
    /// Earth and Mars, seen only in the final mission, at the start where that mission recentres the view.
    /// </summary>
    private static readonly object[][] FinalStars =
    {
        new object[] { "M5_EarthMoon", "A1", 5, 4, 0f, 0f },
        new object[] { "Sol_Mars_Red", "A1", 5, 4, -4f, 3f },
    };

    /// <summary>The scan tutorial's stars round the start: two dead ones, and the one whose scan ends it.</summary>
    private static readonly object[][] TutorialStars =
    {
        new object[] { "DeadStarSmallBlue", "A1", 5, 4, -3f, 3f },
        new object[] { "DeadStarPlanetGrey", "A1", 5, 4, -3f, -3f },
        new object[] { "T_AtlasDebris_Dark", "A1", 5, 4, 0f, 4f },
    };

    /// <summary>Planet slots of the star scan: as many as the data's stars have planets.</summary>
    private const int ScanPlanetSlots = 4;

    /// <summary>
    /// The Game scene's space side: a layer with a space tile holding the stars of the missions and the
    /// sections they lie in, a layer of stars the filter shows, Earth's layer and the scan tutorial's.
    /// </summary>
    private static void BuildSpace(GameController game)
    {
        PrepareSpacePools();

        SpaceController space = new GameObject("Space").AddComponent<SpaceController>();
        game.spaceCtrl = space;
        space.coordiateCtrl = space.gameObject.AddComponent<CoordinateController>();
        int key = 1;
        SpaceTileBase tile = SpaceLayer(space, "SpaceLayer", EnumSpaceLayerFilter.ALWAYS, EnumSpaceLayerMissionState.ALWAYS, SpaceStars, ref key);
        SpaceLayer(space, "FilterLayer", EnumSpaceLayerFilter.FILTER_ON, EnumSpaceLayerMissionState.ALWAYS, FilterStars, ref key);
        SpaceLayer(space, "FinalLayer", EnumSpaceLayerFilter.ALWAYS, EnumSpaceLayerMissionState.FINAL_ON, FinalStars, ref key);
        SpaceLayer(space, "TutorialLayer", EnumSpaceLayerFilter.ALWAYS, EnumSpaceLayerMissionState.TUTORIAL, TutorialStars, ref key);

        // Each section: X/Y counted from its lower left corner; its lower and upper halves are two landmarks.
        for (int i = 0; i < SpaceSections.Length; i++)
        {
            Vector3 centre = SpaceCellPos(SpaceSections[i], 5, 4);
            SpaceArea(tile, "CoordiateBase_" + SpaceSections[i], EnumCoordinateType.SECTION, centre, -3.5f, 3.5f).gameObject.AddComponent<BoundariesCreater>();
            SpaceArea(tile, "CoordiateBase_L" + (2 * i + 1), EnumCoordinateType.LANDMARK, centre, -3.5f, 0f);
            SpaceArea(tile, "CoordiateBase_L" + (2 * i + 2), EnumCoordinateType.LANDMARK, centre, 0f, 3.5f);
        }
    }

    /// <summary>The centre of a section's cell, A1's 05-04 being the start.</summary>
    private static Vector3 SpaceCellPos(string section, int x, int y)
    {
        return new Vector3(((section[1] - '1') * 9 + x - 5) * SpaceCell, ((section[0] - 'A') * 7 + y - 4) * SpaceCell, 0f);
    }

    /// <summary>
    /// A star layer of one tile, the stars of the table each in a group of its own. The tile sits at the
    /// origin, so a star's world position (scene data) is its place on the tile.
    /// </summary>
    private static SpaceTileBase SpaceLayer(SpaceController space, string name, EnumSpaceLayerFilter filterType, EnumSpaceLayerMissionState missionState, object[][] stars, ref int key)
    {
        SpaceLayerBase layer = Child<SpaceLayerBase>(space.gameObject, name);
        layer.filterType = filterType;
        layer.missionState = missionState;
        layer.layerStarsType = EnumSpaceLayerStarsType.STARS;
        layer.widthOfTile = 9 * SpaceCell;
        layer.heightOfTile = 7 * SpaceCell;
        space.spaceLayerBases.Add(layer);

        SpaceTileBase tile = Child<SpaceTileBase>(layer.gameObject, "SpaceTile");
        layer.tiles = new[] { new SpaceTileBaseGroup { verticals = new[] { tile } } };
        tile.starBaseDataGroups = new StarBaseDataGroup[stars.Length];
        for (int i = 0; i < stars.Length; i++)
        {
            Vector3 pos = SpaceCellPos((string)stars[i][1], (int)stars[i][2], (int)stars[i][3]) + new Vector3((float)stars[i][4], (float)stars[i][5], 0f);
            StarBaseData star = new StarBaseData { starId = (string)stars[i][0], starKey = key++, localPos = pos, worldPos = pos, picScale = Vector3.one };
            tile.starBaseDataGroups[i] = new StarBaseDataGroup { starBaseDatas = new[] { star }, center = pos };
        }
        return tile;
    }

    /// <summary>A coordinate area across the width of a section, between two heights given in cells from its centre.</summary>
    private static CoordinateBase SpaceArea(SpaceTileBase tile, string areaLocKey, EnumCoordinateType type, Vector3 centre, float bottom, float top)
    {
        CoordinateBase area = Child<CoordinateBase>(tile.gameObject, areaLocKey);
        area.type = type;
        area.icon = areaLocKey.Substring(areaLocKey.Length - 2);
        area.areaLocKey = areaLocKey;
        area.tileXCnt = 9;
        area.tileYCnt = (int)(top - bottom);
        area.minPoint = Child<Transform>(area.gameObject, "minPoint");
        area.minPoint.localPosition = centre + new Vector3(-4.5f * SpaceCell, bottom * SpaceCell, 0f);
        area.maxPoint = Child<Transform>(area.gameObject, "maxPoint");
        area.maxPoint.localPosition = centre + new Vector3(4.5f * SpaceCell, top * SpaceCell, 0f);
        return area;
    }

    /// <summary>
    /// Prefab data of the pools scene 0 keeps for space, which make their first clones in space: a star with
    /// its name label and lock, the star's name label, and the HUD's lock marker. Each is filled once.
    /// </summary>
    private static void PrepareSpacePools()
    {
        GameObject star = GameDataController.Instance.starPool.prefab;
        if (0 == star.GetComponents<StarBase>().Length)
        {
            star.name = "Star";
            SpriteRenderer starPic = Child<SpriteRenderer>(star, "starPic");
            star.AddComponent<StarNameController>();
            star.AddComponent<StarLockController>();
            star.AddComponent<StarBase>().starPic = starPic;
        }

        GameObject starName = GameDataController.Instance.starNamePool.prefab;
        if (0 == starName.GetComponents<TextMesh>().Length)
        {
            starName.AddComponent<TextMesh>();
            starName.AddComponent<SortingGroup>();
        }

        GameObject lockOn = UIRootController.Instance.uiLockPool.prefab;
        if (0 == lockOn.GetComponents<UILockBase>().Length)
        {
            lockOn.name = "UILockOn";
            lockOn.AddComponent<Image>();
            lockOn.AddComponent<Animator>();
            lockOn.AddComponent<UILockBase>();
        }
    }

    /// <summary>
    /// Scene 0 prefab data of the space side that blank data can't give: the hint timings of the PC
    /// difficulties, the star scan's planet slots, the missions dialog's tabs, zones, items, tutorial
    /// steps and coordinates, and the space HUD's detector, filter toggle and guide button. Called from
    /// BuildMain once MainController and UIRoot exist, before they wake.
    /// </summary>
    public static void PrepareSpacePrefabs()
    {
        GameDataController gameData = Object.FindObjectOfType<MainController>().gameDataPrefab.GetComponent<GameDataController>();
        UIRootController root = Object.FindObjectOfType<UIRootController>();

        // Guided gives hints sooner than Explorer.
        gameData.pc2Setting = HintTimings(60f, 120f, 30f, 3f, 6f);
        gameData.pc3Setting = HintTimings(180f, 300f, 60f, 6f, 12f);

        root.starScanPrefab = EngineHost.NewPrefab("starScanPrefab");
        UIStarScanController starScan = root.starScanPrefab.AddComponent<UIStarScanController>();
        starScan.exos = new List<ExoBase>();
        for (int i = 1; i <= ScanPlanetSlots; i++)
            starScan.exos.Add(Child<ExoBase>(root.starScanPrefab, "planet" + i));

        // Missions: a tab per group (the code skips Iap), the new missions added in the same order.
        root.missionDialogPrefab = EngineHost.NewPrefab("missionDialogPrefab");
        UIMissionDialogController missions = root.missionDialogPrefab.AddComponent<UIMissionDialogController>();
        missions.setMissionTabs = new[] { EnumStarGroup.Main, EnumStarGroup.Sub, EnumStarGroup.Iap };
        missions.addMissionOrder = missions.setMissionTabs;
        missions.missionTabPrefab = EngineHost.NewPrefab("missionTab");
        missions.missionTabPrefab.AddComponent<UIMissionTabBase>();
        GameObject zone = EngineHost.NewPrefab("missionZone");
        zone.AddComponent<UIMissionZoneBase>();
        missions.zonePool = SpacePool(root.missionDialogPrefab, "zonePool", zone);
        GameObject item = EngineHost.NewPrefab("missionItem");
        item.AddComponent<UIMissionItemBase>();
        missions.itemPool = SpacePool(root.missionDialogPrefab, "itemPool", item);
        // The tutorial's description and map steps stay hidden until the tutorial shows them.
        missions.missionDescriptionTutorial = Child<Transform>(root.missionDialogPrefab, "missionDescriptionTutorial").gameObject;
        missions.missionDescriptionTutorial.SetActive(false);
        missions.missionMapTutorial = Child<Transform>(root.missionDialogPrefab, "missionMapTutorial").gameObject;
        missions.missionMapTutorial.SetActive(false);
        // A mission's section and coordinates inside the group that its image hides.
        UIMissionContentCtrl content = Child<UIMissionContentCtrl>(root.missionDialogPrefab, "missionContentCtrl");
        content.coordinateGroup = Child<Transform>(content.gameObject, "coordinateGroup").gameObject;
        content.section = Child<Text>(content.coordinateGroup, "section");
        content.coordinateX = Child<Text>(content.coordinateGroup, "coordinateX");
        content.coordinateY = Child<Text>(content.coordinateGroup, "coordinateY");
        missions.missionContentCtrl = content;

        // The space HUD: its entry brings in the detector and the filter toggle once unlocked, its guide
        // button is the hint's, and its mission button shows and hides with the mission info.
        root.spaceHUDPrefab = EngineHost.NewPrefab("spaceHUDPrefab");
        UIHUDController hud = root.spaceHUDPrefab.AddComponent<UIHUDController>();
        hud.detectorCtrl = Child<Animator>(root.spaceHUDPrefab, "detectorCtrl").gameObject.AddComponent<UIDetectorCtrl>();
        hud.filterCtrl = Child<UIFilterController>(root.spaceHUDPrefab, "filterCtrl");
        UISpaceHUDEntry entry = root.spaceHUDPrefab.AddComponent<UISpaceHUDEntry>();
        entry.detectorPart = hud.detectorCtrl.gameObject;
        entry.filterPart = hud.filterCtrl.gameObject;
        hud.guideBtn = Child<Transform>(root.spaceHUDPrefab, "guideBtn").gameObject;
        hud.missionInfoObj = Child<Transform>(root.spaceHUDPrefab, "missionInfoObj").gameObject;
        hud.missionInfoCollider = Child<Transform>(hud.missionInfoObj, "missionInfoCollider").gameObject;
        root.spaceHUDPrefab.AddComponent<UIHintV2Controller>().guideBtn = hud.guideBtn;
    }

    private static ModeSetting HintTimings(float state1, float state2, float guideCooldown, float directMin, float directMax)
    {
        ModeSetting setting = new ModeSetting();
        setting.hintV2Setting = new[]
        {
            new HintV2Setting { type = EnumHintV2State.STATE_1, item = state1 },
            new HintV2Setting { type = EnumHintV2State.STATE_2, item = state2 },
            new HintV2Setting { type = EnumHintV2State.STATE_FOR_LAUNCH, item = state1 / 2f },
        };
        setting.directMinTime = directMin;
        setting.directMaxTime = directMax;
        setting.lockState2MinTime = directMin;
        setting.lockState2MaxTime = directMax;
        setting.lockState3MinTime = directMin / 2f;
        setting.lockState3MaxTime = directMax / 2f;
        setting.guideBtnCooldown = guideCooldown;
        return setting;
    }

    private static ObjectPool SpacePool(GameObject parent, string name, GameObject prefab)
    {
        ObjectPool pool = Child<ObjectPool>(parent, name);
        pool.prefab = prefab;
        return pool;
    }
}
