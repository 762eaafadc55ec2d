// Stand-in for the GameAnalytics Unity SDK (namespace GameAnalyticsSDK): no service is reached; the
// events are recorded in GameAnalytics.SentEvents and printed as "[analytics] GameAnalytics ...".
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public class Settings : ScriptableObject
    {
    }

    public class GA_Progression
    {
        public enum GAProgressionStatus
        {
            GAProgressionStatusStart = 1,
            GAProgressionStatusComplete = 2
        }
    }

    public class GameAnalytics : MonoBehaviour
    {
        // Every event sent this session, e.g. "design:Event:Id", "design:Event:Id:2.5",
        // "progression:Start:StoryId", "business:USD:199:ItemType:ItemId:CartType".
        public static readonly List<string> SentEvents = new List<string>();

        static Settings settings;

        // Loaded from Resources as the SDK does ("GameAnalytics/Settings").
        public static Settings SettingsGA
        {
            get
            {
                if (settings == null) settings = Resources.Load<Settings>("GameAnalytics/Settings");
                return settings;
            }
        }

        public static void NewDesignEvent(string eventName)
        {
            Record("design:" + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Record("design:" + eventName + ":" + eventValue.ToString(CultureInfo.InvariantCulture));
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus, string progression01)
        {
            Record("progression:" + progressionStatus.ToString().Replace("GAProgressionStatus", "") + ":" + progression01);
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Record(string.Format("business:{0}:{1}:{2}:{3}:{4}", currency, amount, itemType, itemId, cartType));
        }

        static void Record(string entry)
        {
            SentEvents.Add(entry);
            EngineHost.Output("[analytics] GameAnalytics " + entry);
        }
    }
}
