using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRoyaleScroller : MonoBehaviour
{
    public RectTransform myScrollerContentLayout;
    public void Configure(List<UIRoyaleScroller.ScrollableAreaConfiguration> sections)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public void DeleteAll()
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public List<UIScrollableArea> GetScrollableAreas()
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public void SetCanScroll(bool value)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }

    public class ScrollableAreaConfiguration
    {
        public string name;
        public UIScrollableArea prefab;
        public object data;
        public float spacing;
    }
}
