using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The state of a special event, following the game clock through the event's timings:
/// waiting (before start; secsToStart counts down) -> ongoing (start to UI end: the event can be played) ->
/// last chance (lastChance to UI end, the closing part of ongoing: the pages hide the countdown) ->
/// UI ended (UI end to end: no longer played, the pages leave for the reward pages) -> ended.
/// Each change raises OnEventStateUpdated, except the last, which raises OnEventEnd.
/// </summary>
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
    /// <summary>Rewards won in the event's matches and not yet shown (UISpecialEventProgressPanel hands them on).</summary>
    public List<SpecialEventReward> rewardsWon = new List<SpecialEventReward>();
    private State state;

    private enum State
    {
        Waiting,
        Ongoing,
        LastChance,
        UIEnded,
        Ended
    }

    public ActiveEventState(SpecialEventDescription description, float now)
    {
        thisEvent = description;
        thisEventId = description.id;
        state = StateAt(now);
        UpdateState(now);
    }

    public bool IsEnded
    {
        get { return state == State.Ended; }
    }

    public bool IsInLastChanceState()
    {
        return state == State.LastChance;
    }
    public bool IsInUIEndedState()
    {
        return state == State.UIEnded;
    }
    public bool IsInOngoingState()
    {
        return state == State.Ongoing || state == State.LastChance;
    }

    /// <summary>Brings the countdowns and the state to the clock's time.</summary>
    public void UpdateState(float now)
    {
        secsToStart = Mathf.Max(0, Mathf.CeilToInt(thisEvent.start - now));
        secsToUIEnd = Mathf.Max(0, Mathf.CeilToInt(thisEvent.uiEnd - now));
        State newState = StateAt(now);
        if (newState == state)
        {
            return;
        }
        state = newState;
        System.EventHandler handler = state == State.Ended ? OnEventEnd : OnEventStateUpdated;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    private State StateAt(float now)
    {
        if (now >= thisEvent.end) return State.Ended;
        if (now >= thisEvent.uiEnd) return State.UIEnded;
        if (now >= thisEvent.lastChance) return State.LastChance;
        if (now >= thisEvent.start) return State.Ongoing;
        return State.Waiting;
    }
}
