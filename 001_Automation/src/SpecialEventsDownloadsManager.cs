using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialEventsDownloadsManager : Manager<SpecialEventsDownloadsManager>
{
    public void SetRequestLoadInRam(string packageName, bool value = true)
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
}
