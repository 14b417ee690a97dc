using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InfoBalloonShower : Manager<InfoBalloonShower>
{
    public InfoBalloonImage ShowUiInfoBalloon(string text, RectTransform target, Transform parent, Vector2 a, Vector3 offset)
    {
        throw new System.NotImplementedException("World championship country leaderboard: WclManager and WclCountryRankPanel");
    }
}
