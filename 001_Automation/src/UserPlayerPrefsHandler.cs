using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UserPlayerPrefsHandler : Manager<UserPlayerPrefsHandler>
{
    public bool GetWorldChampionshipSawFireworks(int eventId)
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public void SetWorldChampionshipSawFireworks(int eventId)
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public bool GetWorldChampionshipAutoOpenPopup()
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public void SetWorldChampionshipAutoOpenPopup()
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
}
