/*
 * Sends heatmap events through UnityAnalyticsHeatmap, tracking the time since the last ResetTimer.
 * LogTimeEvent attaches that time and drops the event once it reaches MaxLogTime. The LogEvent
 * overloads always send, with no time.
 */
using UnityAnalyticsHeatmap;
using UnityEngine;

public class HeatmapManager : Singleton<HeatmapManager>
{
    private static readonly float MaxLogTime = 90f; // 訪問時間: 單位(s), 只記錄停留在場景90秒以內的事件

    private float time;

    public float DeltaTime {
        get {
            // Seconds since the last reset, measured on the current scene's clock.
            return Time.timeSinceLevelLoad - time;
        }
    }

    public HeatmapManager()
    {
        ResetTimer();
    }

    public void ResetTimer()
    {
        time = Time.timeSinceLevelLoad;
    }

    public void LogTimeEvent(string eventName, Transform transform)
    {
        float dt = DeltaTime;

        // For example an event 95 seconds after the reset is not sent.
        if(dt < MaxLogTime)
            HeatmapEvent.Send(eventName, transform, dt);
    }

    public void LogEvent(string eventName, Transform transform)
    {
        HeatmapEvent.Send(eventName, transform);
    }

    public void LogEvent(string eventName, Vector3 position)
    {
        HeatmapEvent.Send(eventName, position);
    }
}
