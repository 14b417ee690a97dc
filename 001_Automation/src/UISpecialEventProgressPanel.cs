using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISpecialEventProgressPanel : MonoBehaviour
{
    public static event System.Action<List<SpecialEventReward>> OnRewardsWon;
    public void Setup()
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
}
