using System;
using System.Collections.Generic;

/// <summary>
/// Analytics record kept in the save: one-time flags, play time and the keys of the events that
/// are sent once.
/// </summary>
[Serializable]
public class AnalyticInfo
{
    public bool firstLaunch;
    public bool firstChangeGameMode;
    public bool firstPropIAPwallSelect;
    public bool paywallSelect;
    public bool uiSelected;
    /// <summary>Seconds played in total, across sessions.</summary>
    public float playSec;
    /// <summary>Seconds played since the last star was found.</summary>
    public float deltaSec;
    public List<string> sentOnceEvents = new List<string>();
}
