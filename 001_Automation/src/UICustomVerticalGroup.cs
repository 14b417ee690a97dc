/*
 * Each child is anchored to the top edge and placed below a running offset that grows by its
 * height plus spacing, so inactive children and children without a RectTransform take no room.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Stacks its active children from its top edge down, in sibling order.</summary>
public class UICustomVerticalGroup : MonoBehaviour
{
    public float spacing;

    public void RefreshLayout()
    {
        float y = 0f;
        foreach (Transform child in transform)
        {
            RectTransform rect = child as RectTransform;
            if (rect == null || !child.gameObject.activeSelf)
            {
                continue;
            }
            rect.anchorMin = new Vector2(rect.anchorMin.x, 1f);
            rect.anchorMax = new Vector2(rect.anchorMax.x, 1f);
            // This puts the child's top edge at -y whatever its pivot: with height 100, pivot 0.5
            // and y 0, the position is -50 and the top edge sits at 0.
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -y - (1f - rect.pivot.y) * rect.rect.height);
            y += rect.rect.height + spacing;
        }
    }
}
