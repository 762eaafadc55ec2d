// Stand-in for Unity Analytics Heatmaps (namespace UnityAnalyticsHeatmap): no service is reached;
// events are recorded in HeatmapEvent.SentEvents and printed as "[analytics] Heatmap ...".
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace UnityAnalyticsHeatmap
{
    public class HeatmapEvent
    {
        // Every event sent this session: "Name@x,y,z" with ":t=seconds" for timed ones.
        public static readonly List<string> SentEvents = new List<string>();

        public static void Send(string eventName, Transform trans, Dictionary<string, object> options = null)
        {
            Send(eventName, trans.position, options);
        }

        public static void Send(string eventName, Transform trans, float time, Dictionary<string, object> options = null)
        {
            Record(eventName + "@" + Format(trans.position) + ":t=" + time.ToString("0.##", CultureInfo.InvariantCulture));
        }

        public static void Send(string eventName, Vector3 v, Dictionary<string, object> options = null)
        {
            Record(eventName + "@" + Format(v));
        }

        static string Format(Vector3 v)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:0.##},{1:0.##},{2:0.##}", v.x, v.y, v.z);
        }

        static void Record(string entry)
        {
            SentEvents.Add(entry);
            EngineHost.Output("[analytics] Heatmap " + entry);
        }
    }
}
