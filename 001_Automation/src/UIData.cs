using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIData : Manager<UIData>
{
    public Sprite DefaultAvatarSprite;
    public Sprite GetCountryFlagSprite(string countryCode)
    {
        throw new System.NotImplementedException("World championship country leaderboard: WclManager and WclCountryRankPanel");
    }
}
