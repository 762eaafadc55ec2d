using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Width and height of a cell of the section CoordiateBase_A1 (9 by 7 cells, centred on the start).</summary>
    private const float SpaceCell = 10f;

    /// <summary>
    /// Stars of the first mission groups, by id, at the cell their mission names (X/Y of section A1); stars
    /// whose coordinates the sheet hides get a cell of their own.
    /// </summary>
    private static readonly object[][] SpaceStars =
    {
        new object[] { "M1_ArielPotato_Bright", 7, 1 },
        new object[] { "M1_FernShell_Dim", 8, 4 },
        new object[] { "M1_MossLantern_Far", 3, 3 },
        new object[] { "M1_AshCoal_Dead", 1, 1 },
        new object[] { "M1_CinderRing_Dead", 2, 4 },
        new object[] { "M1_GlassOrchid_Warm", 3, 7 },
        new object[] { "M1_FogBell_Far", 5, 5 },
    };

    /// <summary>The Game scene's space side: a space tile with a few stars of the first mission groups.</summary>
    private static void BuildSpace(GameController game)
    {
        PrepareSpacePrefabs();

        SpaceController space = new GameObject("Space").AddComponent<SpaceController>();
        game.spaceCtrl = space;

        // One star layer of one tile; the coordinates are asked of the areas below the space object.
        SpaceLayerBase layer = Child<SpaceLayerBase>(space.gameObject, "SpaceLayer");
        layer.layerStarsType = EnumSpaceLayerStarsType.STARS;
        layer.widthOfTile = 9 * SpaceCell;
        layer.heightOfTile = 7 * SpaceCell;
        space.spaceLayerBases.Add(layer);
        space.coordiateCtrl = space.gameObject.AddComponent<CoordinateController>();

        SpaceTileBase tile = Child<SpaceTileBase>(layer.gameObject, "SpaceTile");
        layer.tiles = new[] { new SpaceTileBaseGroup { verticals = new[] { tile } } };

        // The section: 9 by 7 cells, X/Y counted from its lower left corner.
        CoordinateBase section = Child<CoordinateBase>(tile.gameObject, "CoordiateBase_A1");
        section.gameObject.AddComponent<BoundariesCreater>();
        section.type = EnumCoordinateType.SECTION;
        section.icon = "A1";
        section.areaLocKey = "CoordiateBase_A1";
        section.tileXCnt = 9;
        section.tileYCnt = 7;
        section.minPoint = Child<Transform>(section.gameObject, "minPoint");
        section.minPoint.localPosition = new Vector3(-4.5f * SpaceCell, -3.5f * SpaceCell, 0f);
        section.maxPoint = Child<Transform>(section.gameObject, "maxPoint");
        section.maxPoint.localPosition = new Vector3(4.5f * SpaceCell, 3.5f * SpaceCell, 0f);

        // One group per star, centred on it; the tile sits at the origin, so a star's world position (scene data)
        // is its place on the tile.
        tile.starBaseDataGroups = new StarBaseDataGroup[SpaceStars.Length];
        for (int i = 0; i < SpaceStars.Length; i++)
        {
            Vector3 pos = new Vector3(((int)SpaceStars[i][1] - 5) * SpaceCell, ((int)SpaceStars[i][2] - 4) * SpaceCell, 0f);
            StarBaseData star = new StarBaseData { starId = (string)SpaceStars[i][0], starKey = i + 1, localPos = pos, worldPos = pos, picScale = Vector3.one };
            tile.starBaseDataGroups[i] = new StarBaseDataGroup { starBaseDatas = new[] { star }, center = pos };
        }
    }

    /// <summary>Planet slots of the star scan: as many as the data's stars have planets.</summary>
    private const int ScanPlanetSlots = 4;

    /// <summary>
    /// Scene 0 prefab data of the space side: the pooled star with its name label and lock, the star's name
    /// label, the lock marker of the HUD, and the planet slots of the star scan (UIRoot made its scan screen
    /// in scene 0 already, so that copy gets them). Made once per launch, as scene 0 lives that long.
    /// </summary>
    private static void PrepareSpacePrefabs()
    {
        GameObject star = GameDataController.Instance.starPool.prefab;
        if (null != star.transform.Find("starPic"))
            return;
        star.name = "Star";
        SpriteRenderer starPic = Child<SpriteRenderer>(star, "starPic");
        star.AddComponent<StarNameController>();
        star.AddComponent<StarLockController>();
        star.AddComponent<StarBase>().starPic = starPic;

        GameObject starName = GameDataController.Instance.starNamePool.prefab;
        starName.AddComponent<TextMesh>();
        starName.AddComponent<SortingGroup>();

        GameObject lockMarker = UIRootController.Instance.uiLockPool.prefab;
        lockMarker.name = "UILockOn";
        lockMarker.AddComponent<Image>();
        lockMarker.AddComponent<Animator>();
        lockMarker.AddComponent<UILockBase>();

        UIStarScanController starScan = UIRootController.Instance.GetComponentInChildren<UIStarScanController>(true);
        for (int i = 1; i <= ScanPlanetSlots; i++)
            starScan.exos.Add(Child<ExoBase>(starScan.gameObject, "planet" + i));
    }
}
