/*
 * Checks that saved data and options survive a Restart and Launch, that unreadable stored strings
 * fall back to a new game's defaults, and that localization lookups follow the current language
 * and mark missing text. Player data and options are saved by separate SaveInfoManager calls under
 * their own PlayerPrefs keys.
 */
using UnityEngine;
using Xunit;

/// <summary>Saves, data views and localization as the launch sets them up.</summary>
public class SaveTests : GameTest
{
    [Fact]
    public void NewSaveIsReadBackAfterARestart()
    {
        Launch();
        PlayerInfo info = SaveInfoManager.Instance.playerInfo;
        StarGoogleData star = Singleton<GoogleDataManager>.Instance.starGoogleDataView.GetData("M1_ArielPotato_Bright");
        // Adding a star for the first time returns true.
        Assert.True(SaveInfoManager.Instance.AddCollectionInfo(star, "Ariel", "Potato"));
        SaveInfoManager.Instance.AddProduct(EnumProduct.FULL_GAME, false);
        SaveInfoManager.Instance.AddProgress(EnumGameProgress.FINAL_MISSION);
        SaveInfoManager.Instance.SaveGame();
        SaveInfoManager.Instance.optionInfo.language = EnumLanguage.CHT;
        // Options have their own save call, made here after the language changes.
        SaveInfoManager.Instance.SaveOptionInfo();
        string deviceId = SaveInfoManager.Instance.DeviceId;

        Restart();
        Launch();

        PlayerInfo loaded = SaveInfoManager.Instance.playerInfo;
        // NotSame shows the player info was read back into a new object, not kept from before the
        // restart.
        Assert.NotSame(info, loaded);
        Assert.Equal("Ariel", SaveInfoManager.Instance.GetCollectionInfo("M1_ArielPotato_Bright").planetName);
        Assert.Equal(info.totalCollectionCount, loaded.totalCollectionCount);
        Assert.True(SaveInfoManager.Instance.CheckProduct(EnumProduct.FULL_GAME, out bool isEquip));
        Assert.False(isEquip);
        Assert.True(SaveInfoManager.Instance.CheckProgress(EnumGameProgress.FINAL_MISSION));
        // xUnit compares the two room collections element by element.
        Assert.Equal(info.rooms, loaded.rooms);
        Assert.Equal(EnumLanguage.CHT, TSSingleton<LocalizationManager>.Instance.nowLanguage);
        Assert.Equal(deviceId, SaveInfoManager.Instance.DeviceId);
    }

    [Fact]
    public void CorruptSaveFallsBackToANewGame()
    {
        Launch();
        // The player key gets plain text, while the option key gets properly encoded text that is
        // not valid JSON, so both a decode failure and a parse failure are exercised.
        PlayerPrefs.SetString(SaveInfoManager.playInfoKey, "not a save");
        PlayerPrefs.SetString(SaveInfoManager.optionInfoKey, new Opus.Encodings.SaveEncoder().Encode("{broken"));

        Restart();
        Launch();

        // LoadGame reports failure, and the defaults apply: the first mission's star and no
        // difficulty mode.
        Assert.False(SaveInfoManager.Instance.LoadGame());
        Assert.Equal("M1_ArielPotato_Bright", SaveInfoManager.Instance.playerInfo.lastStarId);
        Assert.Equal(EnumDifficultyMode.NONE, SaveInfoManager.Instance.optionInfo.difficultyMode);
    }

    [Fact]
    public void LocalizationFollowsTheLanguageAndMarksWhatIsMissing()
    {
        Launch();
        LocalizationManager loc = TSSingleton<LocalizationManager>.Instance;
        loc.nowLanguage = EnumLanguage.EN;
        string en = loc.GetLocalizationString("UIMode_Title");
        // Changing nowLanguage changes the next lookup right away.
        loc.nowLanguage = EnumLanguage.CHT;
        string cht = loc.GetLocalizationString("UIMode_Title");
        Assert.NotEqual(en, cht);
        Assert.DoesNotContain("ERROR", en + cht);

        // An unknown key, or a known key with no text in the current language, returns this fixed
        // marker.
        Assert.Equal("ERROR Localization Key", loc.GetLocalizationString("No_Such_Key"));
        loc.nowLanguage = EnumLanguage.JP;
        Assert.Equal("ERROR Localization Key", loc.GetLocalizationString("UIMode_Title"));
    }
}
