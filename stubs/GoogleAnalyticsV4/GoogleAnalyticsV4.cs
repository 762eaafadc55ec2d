// Stand-in for the Google Analytics v4 Unity plugin (global namespace): no service is reached; hits
// are recorded in GoogleAnalyticsV4.SentEvents and printed as "[analytics] GoogleAnalytics ...".
using System.Collections.Generic;
using UnityEngine;

public class EventHitBuilder
{
    string category = "";
    string action = "";
    string label = "";
    long value;
    bool hasValue;

    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        category = eventCategory;
        return this;
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        action = eventAction;
        return this;
    }

    public EventHitBuilder SetEventLabel(string eventLabel)
    {
        label = eventLabel;
        return this;
    }

    public EventHitBuilder SetEventValue(long eventValue)
    {
        value = eventValue;
        hasValue = true;
        return this;
    }

    // "event:Category:Action[:Label][:Value]"
    internal string Describe()
    {
        string s = "event:" + category + ":" + action;
        if (!string.IsNullOrEmpty(label)) s += ":" + label;
        if (hasValue) s += ":" + value;
        return s;
    }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    // Every hit sent this session: "event:Category:Action[:Label][:Value]" or "screen:Title".
    public static readonly List<string> SentEvents = new List<string>();

    public void LogEvent(EventHitBuilder builder)
    {
        Record(builder.Describe());
    }

    public void LogScreen(string title)
    {
        Record("screen:" + title);
    }

    static void Record(string entry)
    {
        SentEvents.Add(entry);
        EngineHost.Output("[analytics] GoogleAnalytics " + entry);
    }
}
