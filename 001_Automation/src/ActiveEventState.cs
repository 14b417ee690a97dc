using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActiveEventState
{
    public event System.EventHandler OnEventStateUpdated;
    public event System.EventHandler OnEventEnd;
    public int thisEventId;
    public SpecialEventDescription thisEvent;
    public int secsToUIEnd;
    public int secsToStart;
    public int attemptCount;
    public bool freeTicketAvalable;
    public bool IsInLastChanceState()
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public bool IsInUIEndedState()
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public bool IsInOngoingState()
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
}
