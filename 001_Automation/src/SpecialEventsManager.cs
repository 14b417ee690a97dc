using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The special events of the configuration, one after another in time, with their states on the game clock.
/// The active event is the first one that has not ended (from the end of the one before it until its own end);
/// the visible event is the last one that can no longer be played (UI ended or ended).
/// </summary>
public class SpecialEventsManager : Manager<SpecialEventsManager>
{
    /// <summary>Raised once the events are configured, and again whenever another event becomes the active one.</summary>
    public event System.EventHandler EventConfigured;
    public event System.Action<string, SpecialEventExtraDataSO> OnExtraDataLoaded;

    /// <summary>Whether the server gives the player a free entry, as the login reply says; configured events start with it.</summary>
    public bool freeTicketAvailable;
    private List<ActiveEventState> events = new List<ActiveEventState>();
    private Dictionary<int, SpecialEventDataSO> eventRamData = new Dictionary<int, SpecialEventDataSO>();
    private Dictionary<int, SpecialEventCupSO> cupRamData = new Dictionary<int, SpecialEventCupSO>();
    // The listeners that asked for an event's RAM data and have not released it yet.
    private Dictionary<int, List<ISpecialEventStateListener>> ramDataHolders = new Dictionary<int, List<ISpecialEventStateListener>>();
    private HashSet<int> ramDataLoading = new HashSet<int>();
    private Dictionary<string, SpecialEventExtraDataSO> extraData = new Dictionary<string, SpecialEventExtraDataSO>();

    /// <summary>The server's reply to ServerConnection.SpecialEventEntryRequest for the active event.</summary>
    public void OnEntryResponse(int attemptCount, bool freeTicketAvailable)
    {
        ActiveEventState activeEvent = GetActiveEvent();
        activeEvent.attemptCount = attemptCount;
        activeEvent.freeTicketAvalable = freeTicketAvailable;
        if (UISpecialEventEnterPage.ShouldShowProgressPage)
        {
            UISpecialEventEnterPage.ShouldShowProgressPage = false;
            GameManager.Instance.OnChangingToPage(Manager<CustomViewManager>.Get().GetSpecialEventProgressPageName(activeEvent.thisEvent.customEventTag));
        }
    }

    /// <summary>Reads the special events from the configuration, then raises EventConfigured.</summary>
    public void Configure()
    {
        events.Clear();
        foreach (Dictionary<string, object> item in (List<object>)ConfigurationManager.Instance.Data["specialEvents"])
        {
            SpecialEventDescription description = new SpecialEventDescription
            {
                id = Convert.ToInt32(item["id"]),
                nameId = (string)item["nameId"],
                minEntryLevel = Convert.ToInt32(item["minEntryLevel"]),
                ticketProductId = (string)item["ticketProductId"],
                customEventTag = (string)item["customEventTag"],
                extraDataPackageName = (string)item["extraDataPackageName"],
                scoreboardId = (string)item["scoreboardId"],
                cupItemId = Convert.ToInt32(item["cupItemId"]),
                start = Convert.ToSingle(item["start"]),
                lastChance = Convert.ToSingle(item["lastChance"]),
                uiEnd = Convert.ToSingle(item["uiEnd"]),
                end = Convert.ToSingle(item["end"])
            };
            events.Add(new ActiveEventState(description, TimeManager.time) { freeTicketAvalable = freeTicketAvailable });
        }
        if (EventConfigured != null)
        {
            EventConfigured(this, EventArgs.Empty);
        }
    }

    private void Update()
    {
        ActiveEventState activeEvent = GetActiveEvent();
        foreach (ActiveEventState state in events)
        {
            state.UpdateState(TimeManager.time);
        }
        if (GetActiveEvent() != activeEvent && EventConfigured != null)
        {
            EventConfigured(this, EventArgs.Empty);
        }
    }

    public ActiveEventState GetActiveEvent()
    {
        return events.Find(state => !state.IsEnded);
    }
    public ActiveEventState GetVisibleEvent()
    {
        return events.FindLast(state => state.IsEnded || state.IsInUIEndedState());
    }
    public bool HasActiveEvent()
    {
        return GetActiveEvent() != null;
    }
    public bool HasVisibleEvent()
    {
        return GetVisibleEvent() != null;
    }

    /// <summary>
    /// The event's colours and logo. The active event's are read at once; another event's arrive a frame later
    /// through the listener's OnEventRamDataLoaded (and its cup through OnCupRamDataLoaded). The listener holds the
    /// data until RemoveEventRamData.
    /// </summary>
    public SpecialEventsManager.RamDataResponse<SpecialEventDataSO> GetEventRamData(int eventId, ISpecialEventStateListener listener = null)
    {
        ActiveEventState state = events.Find(e => e.thisEventId == eventId);
        if (state == null)
        {
            return new RamDataResponse<SpecialEventDataSO> { dataState = RamDataResponse<SpecialEventDataSO>.DataState.Error };
        }
        if (listener != null)
        {
            if (!ramDataHolders.ContainsKey(eventId))
            {
                ramDataHolders[eventId] = new List<ISpecialEventStateListener>();
            }
            if (!ramDataHolders[eventId].Contains(listener))
            {
                ramDataHolders[eventId].Add(listener);
            }
        }
        if (!eventRamData.ContainsKey(eventId) && state == GetActiveEvent())
        {
            LoadRamData(state.thisEvent);
        }
        if (eventRamData.ContainsKey(eventId))
        {
            return new RamDataResponse<SpecialEventDataSO> { dataState = RamDataResponse<SpecialEventDataSO>.DataState.InRam, data = eventRamData[eventId] };
        }
        if (ramDataLoading.Add(eventId))
        {
            StartCoroutine(LoadRamDataLater(state.thisEvent));
        }
        return new RamDataResponse<SpecialEventDataSO> { dataState = RamDataResponse<SpecialEventDataSO>.DataState.Loading };
    }

    private void LoadRamData(SpecialEventDescription description)
    {
        eventRamData[description.id] = SpecialEventDataSO.FromPackage(description.extraDataPackageName, SpecialEventsDownloadsManager.ReadPackage(description.extraDataPackageName));
        cupRamData[description.id] = ScriptableObject.CreateInstance<SpecialEventCupSO>();
        cupRamData[description.id].name = description.extraDataPackageName + "_cup";
    }

    private IEnumerator LoadRamDataLater(SpecialEventDescription description)
    {
        yield return null;
        ramDataLoading.Remove(description.id);
        LoadRamData(description);
        List<ISpecialEventStateListener> holders;
        if (ramDataHolders.TryGetValue(description.id, out holders))
        {
            foreach (ISpecialEventStateListener listener in holders.ToArray())
            {
                listener.OnEventRamDataLoaded(description.id, eventRamData[description.id]);
                listener.OnCupRamDataLoaded(cupRamData[description.id]);
            }
        }
    }

    /// <summary>The listener no longer holds the event's data; the data leaves RAM when no listener holds it.</summary>
    public void RemoveEventRamData(int eventId, ISpecialEventStateListener listener)
    {
        List<ISpecialEventStateListener> holders;
        if (ramDataHolders.TryGetValue(eventId, out holders) && holders.Remove(listener) && holders.Count == 0)
        {
            ramDataHolders.Remove(eventId);
            eventRamData.Remove(eventId);
        }
    }
    public void RemoveCupRamData(int eventId)
    {
        cupRamData.Remove(eventId);
    }

    /// <summary>Keeps in PlayerPrefs how far the player has seen the event.</summary>
    public void SetEventSeen(int eventId, int a)
    {
        PlayerPrefs.SetInt("special_event_seen_" + eventId, a);
        PlayerPrefs.Save();
    }

    public bool GetExtraDataIfPresent(string packageName, out SpecialEventExtraDataSO data)
    {
        return extraData.TryGetValue(packageName, out data);
    }

    /// <summary>SpecialEventsDownloadsManager hands a package loaded into RAM (or null when it drops it).</summary>
    public void SetExtraData(string packageName, SpecialEventExtraDataSO data)
    {
        if (data == null)
        {
            extraData.Remove(packageName);
            return;
        }
        extraData[packageName] = data;
        if (OnExtraDataLoaded != null)
        {
            OnExtraDataLoaded(packageName, data);
        }
    }

    public SpecialEventDescription GetEventFromCupItemId(int itemId)
    {
        ActiveEventState state = events.Find(e => e.thisEvent.cupItemId == itemId);
        return state == null ? null : state.thisEvent;
    }

    public class RamDataResponse<T>
    {
        public SpecialEventsManager.RamDataResponse<T>.DataState dataState;
        public T data;

        public enum DataState
        {
            Error,
            InRam,
            Loading
        }
    }
}
