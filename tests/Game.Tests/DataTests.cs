/*
 * Launches the game and checks the data sheets that the loaded views hold, against each other and
 * against the source. The first test matches each json file in src/Resources to a view and checks
 * that every cross-sheet reference resolves. The second collects localization keys from the code
 * and from the rows, then requires an English and a Chinese text for each. The third enters space
 * and compares each star's position with its mission's section and coordinates. All three start
 * from the fresh engine and save folder that GameTest gives each test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The sheets and the string table in src/Resources as the launched game's views hold them.</summary>
public class DataTests : GameTest
{
    /// <summary>The repo's src folder, found above the test assembly.</summary>
    private static string Src
    {
        get
        {
            // Walks up from the folder the test assembly runs in until it reaches one that holds
            // src/ConstValue.cs, so the tests work from any build output depth.
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "src", "ConstValue.cs")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "src");
        }
    }

    /// <summary>The string values of the ConstValue fields whose names match.</summary>
    private static IEnumerable<string> Consts(Func<string, bool> name)
    {
        // Const fields count as public static fields, and GetValue(null) returns their literal
        // value, so every string constant of ConstValue is offered to the filter.
        return typeof(ConstValue).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.FieldType == typeof(string) && name(f.Name)).Select(f => (string)f.GetValue(null));
    }

    /// <summary>
    /// Uses the case-sensitive overload. A numeric string such as "3" also passes, because
    /// Enum.TryParse accepts numbers whether or not a member has that value.
    /// </summary>
    private static bool Parses<T>(string value) where T : struct
    {
        T result;
        return Enum.TryParse(value, out result);
    }

    [Fact]
    public void EverySheetLoadsAndTheRowsPointAtRowsThatExist()
    {
        Launch();
        GoogleDataManager data = Singleton<GoogleDataManager>.Instance;
        IGoogleDataBase[] views = { data.starGoogleDataView, data.missionDataView, data.collectionDataView,
            data.storyReportDataView, data.progressionEditorView, data.IAPDataView, data.stringDataBaseView };
        // Both sides are sorted, so the test passes only when the json files and the views' sheet
        // names match one to one: an extra file, a missing file or a duplicate name breaks the
        // sequence.
        Assert.Equal(Directory.GetFiles(Path.Combine(Src, "Resources"), "*.json")
                .Select(Path.GetFileNameWithoutExtension).OrderBy(s => s),
            views.Select(v => v.sheetName).OrderBy(s => s));
        foreach (IGoogleDataBase view in views)
            Assert.True(((ICollection)view.GetType().GetField("datas").GetValue(view)).Count > 0, view.sheetName);

        // Every failure is collected so that one Assert.Empty reports all broken references at
        // once rather than only the first.
        List<string> broken = new List<string>();
        foreach (MissionData mission in data.missionDataView.datas)
            if (data.starGoogleDataView.GetDataByMissionID(mission.missionId) == null)
                broken.Add("mission without star: " + mission.missionId);
        // An empty missionId marks a star with no mission; only a star that names a mission must
        // have that mission resolved.
        foreach (StarGoogleData star in data.starGoogleDataView.datas)
            if (star.missionId != string.Empty && star.missionData == null)
                broken.Add("star's mission: " + star.starId);

        // Memory collections name a cutscene slide resource, while the other groups name a star
        // id.
        HashSet<string> slides = new HashSet<string>(SRResources.CinemaCutscene.GetContents().Select(r => r.Name));
        foreach (CollectionData collection in data.collectionDataView.datas)
            if (collection.group == EnumStarGroup.Memory ? !slides.Contains(collection.id) : data.starGoogleDataView.GetData(collection.id) == null)
                broken.Add("collection: " + collection.id);

        // The eventId each trigger reads; the other triggers take theirs as they come.
        HashSet<string> subTriggers = new HashSet<string>(Consts(n => n.StartsWith("SUBTRIGGER_")));
        // The keys are the values of the STORYTRIGGER_ constants, and each starts with a check
        // that accepts any eventId; the lines below narrow the triggers whose eventId names
        // something. If two of these constants shared a value, ToDictionary would throw.
        Dictionary<string, Func<string, bool>> eventIds = Consts(n => n.StartsWith("STORYTRIGGER_"))
            .ToDictionary(t => t, t => (Func<string, bool>)(e => true));
        eventIds[ConstValue.STORYTRIGGER_CUTSCENE] = slides.Contains;
        eventIds[ConstValue.STORYTRIGGER_INGAMECUTSCENE] = Parses<EnumRoomCutscene>;
        eventIds[ConstValue.STORYTRIGGER_ROOMSTATE] = Parses<VoltageState>;
        eventIds[ConstValue.STORYTRIGGER_ROOMBGM_PLAY] = Parses<AudioBGM.AudioCallType>;
        eventIds[ConstValue.STORYTRIGGER_SPACEBGM_PLAY] = Parses<AudioBGM.AudioCallType>;
        // A game-progress event may be the value of a SUBTRIGGER_ constant or a member name of
        // EnumGameProgress.
        eventIds[ConstValue.STORYTRIGGER_GAMEPROGRESS] = e => subTriggers.Contains(e) || Parses<EnumGameProgress>(e);
        eventIds[ConstValue.STORYTRIGGER_MISSIONGROUP] = e => data.missionDataView.GetMissionDataByGroup(e) != null;
        // A row with no trigger is skipped. A trigger that is not the value of a STORYTRIGGER_
        // constant is reported just like an eventId its check rejects.
        foreach (StoryReportData story in data.storyReportDataView.datas)
            if (story.triggerEvent != string.Empty && (!eventIds.ContainsKey(story.triggerEvent) || !eventIds[story.triggerEvent](story.eventId)))
                broken.Add("story trigger: " + story.storyId + " " + story.triggerEvent + " " + story.eventId);

        // Each progression row must name an existing mission group; its two story ids are
        // optional, and an empty one is not looked up.
        foreach (ProgressionEditor progress in data.progressionEditorView.datas)
        {
            if (data.missionDataView.GetMissionDataByGroup(progress.missionGroup) == null)
                broken.Add("progression group: " + progress.missionGroup);
            foreach (string storyId in new[] { progress.storyReportId, progress.spaceStoryId })
                if (storyId != string.Empty && !data.storyReportDataView.ContainsData(storyId))
                    broken.Add("progression story: " + storyId);
        }
        Assert.Empty(broken);
    }

    [Fact]
    public void EveryKeyTheCodeAndTheRowsNameHasATextInEnglishAndChinese()
    {
        Launch();
        GoogleDataManager data = Singleton<GoogleDataManager>.Instance;
        // Names ending in "_" are prefixes joined to an id further down, such as LOCKEY_AVATAR
        // with a dialoguer, so they are not keys on their own.
        HashSet<string> keys = new HashSet<string>(Consts(n => n.Contains("LOCKEY")).Where(k => !k.EndsWith("_")));
        // Matches a call of the three methods, or an assignment to a locKey field, given either a
        // literal (group 1) or a ConstValue field (group 2). The lookahead skips a constant
        // followed by "+": for example SetLocalText("TITLE") yields TITLE, while
        // GetLocalizationString(ConstValue.LOCKEY_AVATAR + name) yields nothing.
        Regex named = new Regex(@"(?:(?:GetLocalizationString|SetLocalText|ShowConfirm)\(\s*|(?:\.locKey|LocalKey|localKey)\s*=\s*)" +
            @"(?:""([^""]+)""|ConstValue\.(\w+)\b(?!\s*\+))");
        // Directory.GetFiles without a search option reads only the files directly in src, not its
        // subfolders.
        foreach (string file in Directory.GetFiles(Src, "*.cs"))
        {
            string code = File.ReadAllText(file);
            foreach (Match m in named.Matches(code))
                keys.Add(m.Groups[1].Success ? m.Groups[1].Value : (string)typeof(ConstValue).GetField(m.Groups[2].Value).GetValue(null));
            // A literal dialoguer name in code is turned into the avatar key the dialogs build
            // from it.
            foreach (Match m in Regex.Matches(code, @"dialoguer\s*=\s*""(\w+)"""))
                keys.Add(ConstValue.LOCKEY_AVATAR + m.Groups[1].Value);
        }

        // The keys the rows name, as the row classes and the screens build them.
        foreach (StarGoogleData star in data.starGoogleDataView.datas)
            keys.Add(ConstValue.LOCKEY_PLANETDESCRIPTION + star.starTranslateKey);
        foreach (MissionData mission in data.missionDataView.datas)
            keys.UnionWith(new[] { mission.starType, mission.series,
                ConstValue.LOCKEY_MISSIONHEADER + mission.missionId, ConstValue.LOCKEY_MISSIONDESCRIPTION + mission.missionId });
        foreach (CollectionData collection in data.collectionDataView.datas)
            keys.UnionWith(new[] { collection.series, collection.type, collection.typeLock });
        // SKIP rows are left out, so their locKey and dialoguer need no text.
        foreach (StoryReportData story in data.storyReportDataView.datas.Where(s => s.type != EnumStoryReportType.SKIP))
            keys.UnionWith(new[] { story.locKey, ConstValue.LOCKEY_AVATAR + story.dialoguer });
        foreach (ProgressionEditor progress in data.progressionEditorView.datas)
            keys.UnionWith(new[] { progress.notification1, progress.notification2 });
        foreach (IAPData iap in data.IAPDataView.datas)
            keys.UnionWith(new[] { iap.title, iap.description, iap.directBuy_Content });
        // Blank cells, such as an unused second notification, would otherwise add an empty key
        // that no language has.
        keys.Remove(string.Empty);

        LocalizationManager localization = TSSingleton<LocalizationManager>.Instance;
        List<string> missing = new List<string>();
        // Switches the language on the live manager and asks for every key in each language. The
        // language is written into each entry, so a key missing in both languages is listed twice.
        foreach (EnumLanguage language in new[] { EnumLanguage.EN, EnumLanguage.CHT })
        {
            localization.nowLanguage = language;
            foreach (string key in keys)
            {
                string text = localization.GetLocalizationString(key);
                // Both an empty text and the manager's error string count as missing.
                if (text == string.Empty || text == "ERROR Localization Key")
                    missing.Add(language + " " + key);
            }
        }
        Assert.Empty(missing);
    }

    [Fact]
    public void EveryStarOfTheSheetLiesInTheSpaceSceneWhereItsMissionSaysInALandmark()
    {
        ContinueInRoom();
        // The six-second wait gives the space scene time to place its stars before they are looked
        // up.
        Do("click goToSpaceBtn", "wait 6");
        SpaceController space = GameController.Instance.spaceCtrl;
        List<string> misplaced = new List<string>();
        foreach (StarGoogleData star in Singleton<GoogleDataManager>.Instance.starGoogleDataView.datas)
        {
            StarBaseData placed = space.GetStarBaseData(star.starId);
            MissionData mission = star.missionData;
            // The coordinate info is computed from the placed star's world position, the same way
            // the mission hint reads it.
            CoordinateInfo info = null == placed ? null : space.GetCoordinateInfoForMissionHint(placed.worldPos);
            // A star is reported when it is not placed at all, or when it has a mission but its
            // place falls outside any named sub-area.
            if (null == placed || (null != mission && (null == info || info.subAreaLocKey == string.Empty)))
                misplaced.Add(star.starId);
            if (null == mission || null == info)
                continue;
            // "??" hides a part from the player; the star still has a place.
            string[] given = { mission.missionSection, mission.missionCoordinateX, mission.missionCoordinateY };
            // The found coordinates are padded to two digits, so the sheet must write them the
            // same way: areaX 7 becomes "07" and matches only "07", not "7".
            string[] found = { info.areaLocKey, info.areaX.ToString("00"), info.areaY.ToString("00") };
            // Section, X and Y are compared separately, so a "??" in one part still lets the other
            // two be checked.
            for (int i = 0; i < given.Length; i++)
                if (given[i] != "??" && given[i] != found[i])
                    misplaced.Add(star.starId + " " + given[i] + " " + found[i]);
        }
        Assert.Empty(misplaced);
    }
}
