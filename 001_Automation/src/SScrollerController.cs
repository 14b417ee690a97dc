using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI.SmartScroller
{
    public class SScrollerController : MonoBehaviour
    {
        public ScrollRect scrollRect;
        public event System.Action<UI.SmartScroller.SScrollItem, int> OnItemClick;
        public event System.Action OnScrolling;
        public event System.Action<int, int, float, float, bool> OnMoveItem;
        public void Setup(UI.SmartScroller.SScrollItem prefab, int count, int initialIndex = 0, float pivot = 0)
        {
            throw new System.NotImplementedException("World championship country leaderboard: WclManager and WclCountryRankPanel");
        }
        public void RequestUpdate(int index)
        {
            throw new System.NotImplementedException("World championship country leaderboard: WclManager and WclCountryRankPanel");
        }
        public UI.SmartScroller.SScrollItem GetItemAt(int index)
        {
            throw new System.NotImplementedException("World championship country leaderboard: WclManager and WclCountryRankPanel");
        }
        public void MoveItem(int from, int to, float duration, float delay)
        {
            throw new System.NotImplementedException("World championship country leaderboard: WclManager and WclCountryRankPanel");
        }
        public void SetDirty()
        {
            throw new System.NotImplementedException("World championship country leaderboard: WclManager and WclCountryRankPanel");
        }
        public void Clear()
        {
            throw new System.NotImplementedException("World championship country leaderboard: WclManager and WclCountryRankPanel");
        }
    }
}
