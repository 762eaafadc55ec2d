/*
 * Tests buying and restoring the full-game product and scheduling reminders. A purchase goes
 * through a shop item built in code or through the in-game shop. A test grants the purchase first
 * when it expects ownership. Ownership is expected only when TSUtil.CheckInternet is true, because
 * offline the game answers unpaid at once.
 */
using System.Linq;
using LocalNotification;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The store (unpaid unless the test pays) and the reminders, through the game's own paths. With no
/// network the game's own guard (TSUtil.CheckInternet) answers every store request at once, unpaid.</summary>
public class StoreTests : GameTest
{
    /// <summary>
    /// This one id is used for the direct purchase call, the grant, GetIAPData and the restore
    /// checks.
    /// </summary>
    const string FullGameId = "com.solvovik.opus01.unlockcomplete";

    /// <summary>A shop entry as the paywall shows it, its buy button clicked, the store given time to answer.</summary>
    private static void BuyThroughShopItem(string iapId)
    {
        GameObject obj = new GameObject("ShopItem");
        // The object stays inactive so the component's Awake or OnEnable, if it has them, run only
        // at SetActive(true), after every btns slot holds a Button.
        obj.SetActive(false);
        UIShopItemBaseCtrl item = obj.AddComponent<UIShopItemBaseCtrl>();
        for (int i = 0; i < item.btns.Length; i++)
            item.btns[i] = new GameObject("Btn" + i).AddComponent<Button>();
        obj.SetActive(true);
        item.Init(Singleton<GoogleDataManager>.Instance.IAPDataView.GetIAPData(iapId), null, true);
        // The first button is clicked as the buy button, and one second of run time lets the store
        // answer.
        item.btns[0].onClick.Invoke();
        EngineHost.RunFor(1f);
    }

    private static bool OwnsFullGame()
    {
        return SaveInfoManager.Instance.CheckProduct(EnumProduct.FULL_GAME, out bool _);
    }

    [Fact]
    public void PurchaseFailsUnpaidAndNothingIsRecorded()
    {
        Launch();
        // Read up front: the expected error text is "unpaid" online and empty offline.
        bool online = TSUtil.CheckInternet();
        bool? answer = null;
        string error = null;
        IAPController.Instance.PurchaseNonConsumableProduct(FullGameId, (ok, text) => { answer = ok; error = text; });
        BuyThroughShopItem(FullGameId);

        // Assert.False on the nullable also fails if the callback never ran, so it checks that an
        // answer arrived.
        Assert.False(answer);
        Assert.Equal(online ? "unpaid" : string.Empty, error);
        Assert.False(OwnsFullGame());
    }

    [Fact]
    public void PurchaseGrantedByTheTestIsRecordedInTheSave()
    {
        Launch();
        Prime31.IAP.GrantPurchase(FullGameId);

        BuyThroughShopItem(FullGameId);

        // LoadGame reloads the save from disk, so ownership is read from what was written and not
        // only from memory.
        Assert.True(SaveInfoManager.Instance.LoadGame());
        Assert.Equal(TSUtil.CheckInternet(), OwnsFullGame());
    }

    [Fact]
    public void TheShopsRestoreAddsOnlyWhatTheStoreHandsBack()
    {
        ContinueInRoom();
        // The first restore, with nothing granted, must add nothing.
        Do("click Prop_DogHouse", "click nextBtn", "click nextBtn", "click shopBtn", "click restoreBtn", "wait 1");
        Assert.False(OwnsFullGame());

        Prime31.IAP.GrantPurchase(FullGameId);
        Do("click restoreBtn", "wait 1");
        Assert.True(SaveInfoManager.Instance.LoadGame());
        Assert.Equal(TSUtil.CheckInternet(), OwnsFullGame());
    }

    [Fact]
    public void RemindersAreScheduledOnPauseAndClearedOnResume()
    {
        // Cancelling first leaves Scheduled holding only what this run adds.
        LocalNotifications.CancelAll();
        Launch();
        SaveInfoManager.Instance.playerInfo.lastStoryId = "One_2";
        Application.LoadLevelAdditiveAsync(Scenes.GameSceneName);
        EngineHost.RunFor(1f);
        Assert.NotNull(TSRootBehaviour<GameController>.Instance);

        Do("pause");
        // Pausing schedules exactly ids 0 and 1.
        Assert.Equal(new[] { 0, 1 }, LocalNotifications.Scheduled.Select(n => n.id).OrderBy(id => id));
        // The game data's 5 and 15 hours.
        Assert.Equal(5 * 3600, LocalNotifications.Scheduled.Single(n => n.id == 0).delaySeconds);
        Assert.Equal(15 * 3600, LocalNotifications.Scheduled.Single(n => n.id == 1).delaySeconds);

        Do("resume");
        // Resuming empties the scheduled list entirely.
        Assert.Empty(LocalNotifications.Scheduled);
    }
}
