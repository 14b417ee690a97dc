using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialEventsManager : Manager<SpecialEventsManager>
{
    public event System.EventHandler EventConfigured;
    public event System.Action<string, SpecialEventExtraDataSO> OnExtraDataLoaded;

    /// <summary>The server's reply to ServerConnection.SpecialEventEntryRequest for the active event.</summary>
    public void OnEntryResponse(int attemptCount, bool freeTicketAvailable)
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }

    /// <summary>Reads the special events from the configuration, then raises EventConfigured.</summary>
    public void Configure()
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public ActiveEventState GetActiveEvent()
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public ActiveEventState GetVisibleEvent()
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public bool HasActiveEvent()
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public bool HasVisibleEvent()
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public SpecialEventsManager.RamDataResponse<SpecialEventDataSO> GetEventRamData(int eventId, ISpecialEventStateListener listener = null)
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public void RemoveEventRamData(int eventId, ISpecialEventStateListener listener)
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public void RemoveCupRamData(int eventId)
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public void SetEventSeen(int eventId, int a)
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public bool GetExtraDataIfPresent(string packageName, out SpecialEventExtraDataSO data)
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public SpecialEventDescription GetEventFromCupItemId(int itemId)
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }

    public class RamDataResponse<T>
    {
        public SpecialEventsManager.RamDataResponse<T>.DataState dataState;
        public T data;

        public enum DataState
        {
            Error,
            InRam
        }
    }
}
