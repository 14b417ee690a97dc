using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI.SmartScroller
{
    public class SScrollerItemFocus : MonoBehaviour
    {
        public event System.Action<UI.SmartScroller.SScrollerItemFocus.State, UI.SmartScroller.SScrollerItemFocus.State> OnStateChanged;
        public event System.Action<UI.SmartScroller.SScrollItem, int> OnItemClick;
        public event System.Action<int, float, float, float, bool> OnAnimateToPosition;
        public RectTransform content;
        public int currentIndex;
        public int visibleCount;
        public Vector2 parentSize;
        public void FocusOn(int index, int a, float pivot)
        {
            throw new System.NotImplementedException("World championship country leaderboard: WclManager and WclCountryRankPanel");
        }
        public UI.SmartScroller.SScrollItem GetItemAt(int index)
        {
            throw new System.NotImplementedException("World championship country leaderboard: WclManager and WclCountryRankPanel");
        }
        public void RequestUpdate(int index)
        {
            throw new System.NotImplementedException("World championship country leaderboard: WclManager and WclCountryRankPanel");
        }
        public void SetCurrentIndex(int index, float pivot)
        {
            throw new System.NotImplementedException("World championship country leaderboard: WclManager and WclCountryRankPanel");
        }
        public void AnimateToIndex(int index, float duration, float delay, float pivot)
        {
            throw new System.NotImplementedException("World championship country leaderboard: WclManager and WclCountryRankPanel");
        }

        public enum State
        {
            Disabled,
            Bottom,
            Top
        }
    }
}
