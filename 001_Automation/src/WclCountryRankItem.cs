using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using soccer;

/// <summary>
/// Row of the country leaderboard (WclCountryRankPanel): rank, flag, localized country name and winnings of
/// the country at the row's index in WclManager's sorted list.
/// </summary>
public class WclCountryRankItem : UI.SmartScroller.SScrollItem
{
    public Text rank;
    public Image flag;
    public Text countryName;
    public Text winnings;

    public override void OnItemIndexChanged(int newIndex)
    {
        leaderboard_country_entry country = WclManager.Get().GetLeadearboardCountryAt(newIndex);
        if (country == null)
            return;
        rank.text = country.rank.ToString();
        flag.sprite = Manager<UIData>.Get().GetCountryFlagSprite(country.country_code);
        countryName.text = LocalizationManager.Instance.GetLocaleString(country.country_code);
        winnings.text = country.winnings.ToString();
    }
}
