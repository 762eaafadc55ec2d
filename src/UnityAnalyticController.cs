using GameAnalyticsSDK;

/// <summary>
/// Forwards AnalyticManager's events to GameAnalytics: design events (with an optional value),
/// story progression and purchases.
/// </summary>
public class UnityAnalyticController : Singleton<UnityAnalyticController>
{
    public void SendEvent(string eventId)
    {
        GameAnalytics.NewDesignEvent(eventId);
    }

    public void SendEvent(string eventId, float value)
    {
        GameAnalytics.NewDesignEvent(eventId, value);
    }

    public void SendProgressionEvents(GA_Progression.GAProgressionStatus status, string progression)
    {
        GameAnalytics.NewProgressionEvent(status, progression);
    }

    public void SendBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
    {
        GameAnalytics.NewBusinessEvent(currency, amount, itemType, itemId, cartType);
    }
}
