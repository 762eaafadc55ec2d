using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Scene 0 prefab data of the story side that blank data can't give: the music tracks the story rows
    /// name, and the paywall's product entry with its buttons. Called from BuildMain once MainController
    /// and UIRoot exist, MainController's prefabs set.
    /// </summary>
    public static void PrepareStoryPrefabs()
    {
        // Music: one clip per track, named after it.
        AudioBGM bgm = MainController.Instance.audioCtrlPrefab.AddComponent<AudioBGM>();
        bgm.ResetAudioDatas();
        for (int i = 0; i < bgm.audioDatas.Count; i++)
        {
            AudioBGM.AudioData track = bgm.audioDatas[i];
            track.clip = new AudioClip { name = track.type.ToString() };
            bgm.audioDatas[i] = track;
        }

        // Paywall: its product entry has a button in every slot of UIShopItemBaseCtrl.btns (buy, equip,
        // unequip, link, free).
        UIRootController root = UIRootController.Instance;
        root.paywallPrefab = EngineHost.NewPrefab("UIPaywall");
        UIPaywallController paywall = root.paywallPrefab.AddComponent<UIPaywallController>();
        paywall.shopItemPrefab = EngineHost.NewPrefab("PaywallItem");
        ShopItem(paywall.shopItemPrefab);
    }
}
