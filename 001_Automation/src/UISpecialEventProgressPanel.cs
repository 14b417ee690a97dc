using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The progress page's panel: the active event's attempts, and the rewards won in it.</summary>
public class UISpecialEventProgressPanel : MonoBehaviour
{
    public static event System.Action<List<SpecialEventReward>> OnRewardsWon;
    public Text attemptCount;

    /// <summary>Shows the active event's attempt count and hands on the rewards won and not yet shown.</summary>
    public void Setup()
    {
        ActiveEventState activeEvent = Manager<SpecialEventsManager>.Get().GetActiveEvent();
        attemptCount.text = activeEvent.attemptCount.ToString();
        if (activeEvent.rewardsWon.Count > 0)
        {
            List<SpecialEventReward> rewards = new List<SpecialEventReward>(activeEvent.rewardsWon);
            activeEvent.rewardsWon.Clear();
            if (OnRewardsWon != null)
            {
                OnRewardsWon(rewards);
            }
        }
    }
}
