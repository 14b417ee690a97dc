using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Base of the pages that hand out a promotion's (POM) reward: the promotion's id, and the
/// promotion's reward table read before the page is shown.</summary>
public abstract class UICustomRewardPage : MonoBehaviour
{
    public string pomId;

    public abstract void ParseData(string rewardTable);

    /// <summary>Once the page is left its promotion's reward is done with.</summary>
    public void Signal_OnHide()
    {
        pomId = null;
    }
}
