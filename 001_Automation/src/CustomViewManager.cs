using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomViewManager : Manager<CustomViewManager>
{
    public string GetSpecialEventBufferRewardPageName(string customTag)
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
    public string GetSpecialEventEndRewardPageName(string customTag)
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
}
