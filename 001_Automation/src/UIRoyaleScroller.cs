/*
 * Builds a vertical list of sections from configurations. Configure first clears the previous
 * sections, then instantiates each prefab under the content, feeds it its data and stacks it below
 * the running height. Each section's height is read from its RectTransform after SetData, so a
 * section has to size itself inside SetData. DeleteAll lets each section give back its pooled
 * pieces through Clear before it is destroyed, then sets the content height back to zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A vertical scroller of sections (UIScrollableArea), each made from its configuration's prefab
/// and data and put below the previous one after its spacing. The content's height is the sum, 0
/// when empty.
/// </summary>
public class UIRoyaleScroller : MonoBehaviour
{
    public RectTransform myScrollerContentLayout;

    [SerializeField]
    private ScrollRect scrollRect;

    private List<UIScrollableArea> scrollableAreas = new List<UIScrollableArea>();

    public void Configure(List<UIRoyaleScroller.ScrollableAreaConfiguration> sections)
    {
        DeleteAll();
        float height = 0f;
        foreach (ScrollableAreaConfiguration section in sections)
        {
            UIScrollableArea area = Instantiate(section.prefab, myScrollerContentLayout);
            area.gameObject.name = section.name;
            area.SetData(section.data);
            // Spacing goes above every section, the first one included: spacings 10 and 20 with
            // heights 100 and 50 put the sections at -10 and -130, and the content ends up 180
            // tall.
            height += section.spacing;
            RectTransform areaTransform = (RectTransform)area.transform;
            areaTransform.anchoredPosition = new Vector2(areaTransform.anchoredPosition.x, -height);
            height += areaTransform.sizeDelta.y;
            scrollableAreas.Add(area);
        }
        SetContentHeight(height);
    }

    public void DeleteAll()
    {
        foreach (UIScrollableArea area in scrollableAreas)
        {
            area.Clear();
            Destroy(area.gameObject);
        }
        scrollableAreas.Clear();
        SetContentHeight(0f);
    }

    private void SetContentHeight(float height)
    {
        myScrollerContentLayout.sizeDelta = new Vector2(myScrollerContentLayout.sizeDelta.x, height);
    }

    public List<UIScrollableArea> GetScrollableAreas()
    {
        return scrollableAreas;
    }

    public void SetCanScroll(bool value)
    {
        scrollRect.vertical = value;
    }

    public class ScrollableAreaConfiguration
    {
        public string name;
        public UIScrollableArea prefab;
        public object data;
        public float spacing;
    }
}
