using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The promotions (POM): the active one is the configuration's "activePromotion".</summary>
public class SoccerPom : Manager<SoccerPom>
{
    /// <summary>The number of cards that the active promotion's reward gives.</summary>
    public int GetActivePromoNumCards()
    {
        Dictionary<string, object> activePromotion = (Dictionary<string, object>)ConfigurationManager.Instance.Data["activePromotion"];
        return ConfigurationManager.Instance.ExtractIntFromDictionary("numCards", activePromotion, 1);
    }
}
