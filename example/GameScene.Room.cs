using System.Collections.Generic;
using CinemaDirector;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The rooms of the ship, top to bottom, as the save and the story sheet name them.</summary>
    private static readonly string[] RoomNames =
    {
        "Tile01_CentralRoom", "Tile02_PlanetsRoom", "Tile03_ResearchRoom", "Tile04_StationRoom",
        "Tile05_Bedroom", "Tile06_EngineRoom", "Tile07_ExitRoom"
    };

    /// <summary>Height of a room tile's sprite in pixels (9.6 units).</summary>
    private const float RoomTilePixels = 960f;

    /// <summary>The Game scene's room side: the rooms, props, avatars and cameras GameController drives.</summary>
    private static void BuildRoom(GameController game)
    {
        RoomController room = new GameObject("Room").AddComponent<RoomController>();
        game.roomCtrl = room;

        // One layer of room tiles, laid out by their sprites' heights (the layer is its own reference).
        RoomLayerBase layer = Child<RoomLayerBase>(room.gameObject, "RoomLayer");
        layer.gameObject.AddComponent<Rigidbody2D>();
        layer.refLayer = layer;
        layer.tiles = new List<RoomTileBase>();
        room.roomLayers.Add(layer);
        Sprite tileSprite = Sprite.Create(null, new Rect(0f, 0f, 1920f, RoomTilePixels), new Vector2(0.5f, 0.5f));
        foreach (string roomName in RoomNames)
        {
            RoomTileBase tile = Child<RoomTileBase>(layer.gameObject, roomName);
            tile.parentLayerBase = layer;
            tile.gameObject.AddComponent<SpriteRenderer>().sprite = tileSprite;
            RoomTileBase_AniState aniState = tile.gameObject.AddComponent<RoomTileBase_AniState>();
            aniState.animator = tile.gameObject.AddComponent<Animator>();
            aniState.roomCollider = Child<BoxCollider>(tile.gameObject, "BlackLight");
            RoomAvatarBase avatarBase = tile.gameObject.AddComponent<RoomAvatarBase>();
            avatarBase.avatarTrans = new[] { Child<Transform>(tile.gameObject, "HeroPos"), Child<Transform>(tile.gameObject, "HeroinePos") };
            avatarBase.ResetPos();
            layer.tiles.Add(tile);
            room.showRooms.Add(tile);
            room.showRoomAnis.Add(aniState);
        }

        // Props of the central room, named after their story ids.
        GameObject central = layer.tiles[0].gameObject;
        Child<RoomPropBase>(central, "Prop_Telescope");
        Child<RoomPropBase>(central, "Prop_Bookshelf");
        Child<RoomPropBase>(central, "Prop_Plant");
        Child<RoomPropWithState>(central, "Prop_Console");
        RoomBlackLightBase lamp = Child<RoomBlackLightBase>(central, "Prop_Lamp");
        lamp.storyId = "Prop_Lamp";
        lamp.weekStoryId = "Prop_Lamp_Weak";
        IAPProp(central, "Prop_DogHouse", "IAP_Pet_Dog");
        IAPProp(central, "Prop_CatTower", "IAP_Pet_Cat");
        // The social gifts, shown once taken in the shop (no sheet row gives the Instagram one), and
        // the studio's About Us.
        room.facebookObj = IAPProp(central, "Prop_Facebook", "IAP_Social_Facebook");
        room.twitterObj = IAPProp(central, "Prop_Twitter", "IAP_Social_Twitter");
        room.youtubeObj = IAPProp(central, "Prop_Youtube", "IAP_Social_Youtube");
        room.weiboObj = IAPProp(central, "Prop_Weibo", "IAP_Social_Weibo");
        Child<RoomPropAboutUs>(central, "Prop_AboutUs");

        // The space terminal: its sequences speak the up and down lines and play its launch sound.
        RoomSpaceTerminalController terminal = Child<RoomSpaceTerminalController>(room.gameObject, "SpaceTerminal");
        terminal.gameObject.AddComponent<AudioSource>();
        terminal.spaceTerminalStringKeys = new[] { "SpaceTerminal_Up", "SpaceTerminal_Down" };
        room.roomSpaceTerminalCtrl = terminal;

        // One in-game cutscene per EnumRoomCutscene, in the enum's order.
        RoomCutsceneCtrl cutscenes = Child<RoomCutsceneCtrl>(room.gameObject, "RoomCutscenes");
        foreach (EnumRoomCutscene cut in System.Enum.GetValues(typeof(EnumRoomCutscene)))
            cutscenes.cutscenes.Add(Child<Cutscene>(cutscenes.gameObject, cut.ToString()));
        room.roomCutsceneCtrl = cutscenes;

        // The two avatars with the anchors their cosmetics hang on, and the pets.
        room.heroCtrl = Avatar(room.gameObject, "heroCtrl", EnumRoomAvatar.HERO, EnumAvatarAnchor.HEAD, EnumAvatarAnchor.BODY);
        room.heroineCtrl = Avatar(room.gameObject, "heroineCtrl", EnumRoomAvatar.HEROINE, EnumAvatarAnchor.HEAD);
        room.dogObj = Pet(room.gameObject, "Pet_Dog");
        room.catObj = Pet(room.gameObject, "Pet_Cat");

        PrepareCosmetics();
        PrepareSpaceTerminalText();
    }

    private static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent.transform, false);
        return typeof(T) == typeof(Transform) ? (T)(Component)obj.transform : obj.AddComponent<T>();
    }

    private static RoomPropIAPBase IAPProp(GameObject parent, string name, string iapId)
    {
        RoomPropIAPBase prop = Child<RoomPropIAPBase>(parent, name);
        prop.iapId = iapId;
        prop.lockStoryId = name + "_Lock";
        return prop;
    }

    private static RoomAvatarController Avatar(GameObject parent, string name, EnumRoomAvatar type, params EnumAvatarAnchor[] anchors)
    {
        RoomAvatarController avatar = Child<RoomAvatarController>(parent, name);
        avatar.avatarType = type;
        avatar.animator = avatar.gameObject.AddComponent<Animator>();
        foreach (EnumAvatarAnchor anchor in anchors)
            avatar.avatarAnchors.Add(new AvatarAnchor { type = anchor, item = Child<Transform>(avatar.gameObject, anchor.ToString()).gameObject });
        return avatar;
    }

    private static GameObject Pet(GameObject parent, string storyId)
    {
        PetController pet = Child<PetController>(parent, storyId);
        pet.useStoryId = storyId;
        pet.animator = pet.gameObject.AddComponent<Animator>();
        return pet.gameObject;
    }

    /// <summary>Prefab data of the avatars' cosmetics: product, story and the anchor each hangs on.</summary>
    private static void PrepareCosmetics()
    {
        Cosmetic(SRResources.IAPAvatar.IAP_Antenna.Load(), EnumProduct.HAT_EMETH, EnumAvatarAnchor.HEAD);
        Cosmetic(SRResources.IAPAvatar.IAP_Rocket.Load(), EnumProduct.HAT_ROCKET_EMETH, EnumAvatarAnchor.HEAD);
        Cosmetic(SRResources.IAPAvatar.IAP_RobotHead.Load(), EnumProduct.HEAD_ARMOR_EMETH, EnumAvatarAnchor.HEAD);
        Cosmetic(SRResources.IAPAvatar.IAP_Robot.Load(), EnumProduct.BODY_ARMOR_EMETH, EnumAvatarAnchor.BODY);
        Cosmetic(SRResources.IAPAvatar.IAP_Projector.Load(), EnumProduct.HAT_LISA, EnumAvatarAnchor.HEAD);
        Cosmetic(SRResources.IAPAvatar.IAP_Stars.Load(), EnumProduct.HAT_STARS_LISA, EnumAvatarAnchor.HEAD);
    }

    /// <summary>
    /// Prefab data of the space terminal's message box: the "Text" child its lines go to. UIRoot made
    /// its terminal in scene 0 already, so that copy gets the child too.
    /// </summary>
    private static void PrepareSpaceTerminalText()
    {
        UIRootController uiRoot = TSRootBehaviour<UIRootController>.Instance;
        foreach (GameObject terminal in new[] { uiRoot.spaceTermianlPrefab, uiRoot.spaceTerminalObj })
        {
            if (null == terminal.transform.Find("Text"))
                Child<Text>(terminal, "Text");
        }
    }

    private static void Cosmetic(GameObject prefab, EnumProduct product, EnumAvatarAnchor anchor)
    {
        RoomAvatarIAPBase iapBase = prefab.GetComponent<RoomAvatarIAPBase>();
        iapBase.product = product;
        iapBase.storyId = prefab.name;
        iapBase.equipAnchor = anchor;
    }
}
