using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI.SmartScroller
{
    public class SScrollItem : MonoBehaviour
    {
        public virtual void OnItemIndexChanged(int newIndex)
        {
            throw new System.NotImplementedException("World championship country leaderboard: WclManager and WclCountryRankPanel");
        }
    }
}
