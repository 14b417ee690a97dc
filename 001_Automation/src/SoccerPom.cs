using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The promotions (POM): the active one is the configuration's "activePromotion" (its id, reward
/// table and number of cards).</summary>
public class SoccerPom : Manager<SoccerPom>
{
    private Dictionary<string, object> ActivePromotion
    {
        get { return (Dictionary<string, object>)ConfigurationManager.Instance.Data["activePromotion"]; }
    }

    /// <summary>The number of cards that the active promotion's reward gives.</summary>
    public int GetActivePromoNumCards()
    {
        return ConfigurationManager.Instance.ExtractIntFromDictionary("numCards", ActivePromotion, 1);
    }

    /// <summary>Shows the reward picker on the active promotion's reward table (the promotion's button).</summary>
    public void ShowActivePromoReward()
    {
        UICustomRewardPage page = UIManager.Instance.GetPage("RewardPickerPage").GetComponent<UICustomRewardPage>();
        page.pomId = (string)ActivePromotion["pomId"];
        page.ParseData((string)ActivePromotion["rewardTable"]);
        GameManager.Instance.OnChangingToPage("RewardPickerPage");
    }
}
