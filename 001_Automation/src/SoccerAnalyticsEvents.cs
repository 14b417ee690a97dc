using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The game's analytics events, written to the log.</summary>
public class SoccerAnalyticsEvents : Manager<SoccerAnalyticsEvents>
{
    /// <summary>A special event entered with a ticket or a free entry (not bought).</summary>
    public void OnCupEventStart_Free()
    {
        Debug.Log("Analytics: cup_event_start_free");
    }
}
