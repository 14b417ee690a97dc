/*
 * Checks the special-events managers inside one engine host, from configuration through to
 * delivered data. All four managers are added to an inactive object and then activated, and the
 * configuration is applied. Simulated time then drives the active event through its states to its
 * end and the start of the next event. Per-event RAM data and an extra data package are requested,
 * and they arrive on a later frame. A listener records what was delivered, and the test ends by
 * checking that the host logged no exception.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SpecialEventsTests
{
    /// <summary>
    /// Records the id of each event whose RAM data arrives and keeps the last data object, and
    /// counts cup data deliveries, so the test can check both what came and how often.
    /// </summary>
    private class Listener : ISpecialEventStateListener
    {
        public List<int> loaded = new List<int>();
        public SpecialEventDataSO data;
        public int cups;

        public void OnEventRamDataLoaded(int eventId, SpecialEventDataSO scriptableObject)
        {
            loaded.Add(eventId);
            data = scriptableObject;
        }

        public void OnCupRamDataLoaded(SpecialEventCupSO scriptableObject)
        {
            cups++;
        }
    }

    [Fact]
    public void EventsFollowTheClockAndLoadTheirData()
    {
        EngineHost.Reset();
        var go = new GameObject("Managers");
        // In Unity an inactive object defers each added component's Awake until activation, so
        // every manager runs Awake only once all four are attached.
        go.SetActive(false);
        go.AddComponent<TimeManager>();
        go.AddComponent<ConfigurationManager>().Load();
        var manager = go.AddComponent<SpecialEventsManager>();
        go.AddComponent<SpecialEventsDownloadsManager>();
        go.SetActive(true);

        // The configuration gives a configured, active event.
        int configured = 0;
        manager.EventConfigured += (s, e) => configured++;
        // Configure raises EventConfigured once here, and the count is checked again after the
        // event ends, when a second configuration has raised it to 2.
        manager.Configure();
        Assert.Equal(1, configured);
        ActiveEventState active = manager.GetActiveEvent();
        Assert.Equal(3, active.thisEventId);
        Assert.Equal("wc_season_1", active.thisEvent.scoreboardId);
        Assert.True(active.IsInOngoingState());
        Assert.Equal(3600, active.secsToUIEnd);
        // The visible event can differ from the active one: event 2 is visible while event 3 runs,
        // and cup item 802 maps to event 3.
        Assert.Equal(2, manager.GetVisibleEvent().thisEventId);
        Assert.Equal(3, manager.GetEventFromCupItemId(802).id);

        // Ongoing, then last chance, then UI ended, each change raised; then the end, and the next event.
        int updates = 0, ends = 0;
        active.OnEventStateUpdated += (s, e) => updates++;
        active.OnEventEnd += (s, e) => ends++;
        // Advancing 3010 s in 10 s steps leaves 590 of the 3600 s to UI end, so the event is in
        // last chance while still ongoing, with one state update raised.
        EngineHost.RunFor(3010f, 10f);
        Assert.True(active.IsInLastChanceState() && active.IsInOngoingState());
        Assert.Equal(1, updates);
        // Another 600 s makes 3610 s, past 3600, so the UI has ended, yet the same object stays
        // both active and visible.
        EngineHost.RunFor(600f, 10f);
        Assert.True(active.IsInUIEndedState() && !active.IsInOngoingState());
        Assert.Equal(2, updates);
        Assert.Same(active, manager.GetActiveEvent());
        Assert.Same(active, manager.GetVisibleEvent());
        // Another 300 s (3910 s in all) brings one end event and a second configuration, and event
        // 4 becomes active with its start 270–290 s away, while the ended event stays visible.
        EngineHost.RunFor(300f, 10f);
        Assert.Equal(new[] { 2, 1, 2 }, new[] { updates, ends, configured });
        Assert.Equal(4, manager.GetActiveEvent().thisEventId);
        Assert.InRange(manager.GetActiveEvent().secsToStart, 270, 290);
        Assert.Same(active, manager.GetVisibleEvent());

        // RAM data of another event arrives later through the listener, is held, and released.
        var listener = new Listener();
        // With a listener the call returns Loading at once and delivers on a later frame, so
        // nothing is recorded until RunFrame.
        Assert.Equal(SpecialEventsManager.RamDataResponse<SpecialEventDataSO>.DataState.Loading, manager.GetEventRamData(1, listener).dataState);
        Assert.Empty(listener.loaded);
        EngineHost.RunFrame();
        Assert.Equal(new[] { 1 }, listener.loaded);
        Assert.Equal(1, listener.cups);
        Assert.Equal(new Color(0x7A / 255f, 0x10 / 255f, 0x20 / 255f, 1f), listener.data.LogoBgColor);
        Assert.Same(listener.data, manager.GetEventRamData(1).data);
        manager.RemoveEventRamData(1, listener);
        // After RemoveEventRamData the data is no longer held, so a new request loads again, an
        // unknown id (99) gives Error, and event 4's data is already present.
        Assert.Equal(SpecialEventsManager.RamDataResponse<SpecialEventDataSO>.DataState.Loading, manager.GetEventRamData(1, listener).dataState);
        Assert.Equal(SpecialEventsManager.RamDataResponse<SpecialEventDataSO>.DataState.Error, manager.GetEventRamData(99).dataState);
        Assert.NotNull(manager.GetEventRamData(4).data);

        // An extra data package loaded on request, reported under its own name only.
        var names = new List<string>();
        manager.OnExtraDataLoaded += (name, data) => names.Add(name);
        // Extra data loads only after a request through the downloads manager and arrives a frame
        // later, so GetExtraDataIfPresent is false until RunFrame.
        SpecialEventsDownloadsManager.Get().SetRequestLoadInRam("wc_final_phase");
        Assert.False(manager.GetExtraDataIfPresent("wc_final_phase", out SpecialEventExtraDataSO extra));
        EngineHost.RunFrame();
        Assert.Equal(new[] { "wc_final_phase" }, names);
        Assert.True(manager.GetExtraDataIfPresent("wc_final_phase", out extra));
        Assert.Equal("wc_final_phase_text", extra.GetLocalizationById("phase_text"));
        Assert.Null(extra.GetLocalizationById("absent"));
        // Only the requested package is loaded and reported, so another name stays absent.
        Assert.False(manager.GetExtraDataIfPresent("wc_group_phase", out extra));
        Assert.Empty(EngineHost.Exceptions);
    }
}
