using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CountdownShower : MonoBehaviour
{
    public event System.EventHandler OnCountdownEnded;
    public void SetRemainigTime(int secs)
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
}
