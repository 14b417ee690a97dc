/*
 * SetUpItems takes each card from the pooling container or instantiates a new one, moves it into
 * the items container and sets it up against the picker page, then sizes the section to the header
 * plus its rows. The pool reference is stored by SetUpItems, so Clear has to come after a
 * SetUpItems call. Clear deactivates every card and moves it back to the pool, where a later
 * section can reuse it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scroller section of product cards (UIGenericItem) in rows of `columns`, under an optional
/// header. Cards come from the pooling container when it holds one of the same prefab and go back
/// there when the section is cleared. OnUpdateData redraws the cards.
/// </summary>
public abstract class UIScrollableUpdateableArea : UIScrollableArea
{
    [SerializeField]
    private RectTransform itemsContainer;

    [SerializeField]
    private int columns = 3;

    private List<UIGenericItem> items = new List<UIGenericItem>();

    private Transform poolingContainer;

    public void OnUpdateData()
    {
        foreach (UIGenericItem item in items)
        {
            item.Refresh();
        }
    }

    protected void SetUpItems(List<PickerItemData> itemsData, UIRewardPickerPage pickerPage, int xCount, Transform pool, GameObject header, bool useHeader)
    {
        poolingContainer = pool;
        header.SetActive(useHeader);
        float cellHeight = 0f;
        foreach (PickerItemData data in itemsData)
        {
            UIGenericItem item = TakeFromPool(data.prefab);
            if (item == null)
            {
                item = Instantiate(data.prefab, itemsContainer).GetComponent<UIGenericItem>();
                item.sourcePrefab = data.prefab;
            }
            // Moving the card out of the pool means the next TakeFromPool call cannot hand out the
            // same card twice.
            item.transform.SetParent(itemsContainer, false);
            item.gameObject.name = data.prefab.name + "_" + data.id;
            item.gameObject.SetActive(true);
            item.SetUp(data.id, xCount, pickerPage);
            items.Add(item);
            // Each card overwrites this value, so every row takes the height of the last card;
            // with no cards, the section is only as tall as the header.
            cellHeight = ((RectTransform)item.transform).sizeDelta.y;
        }

        // This is ceiling division: 7 cards in 3 columns give 3 rows, and with a cellHeight of 200
        // and a header of 80 the section is 680 tall.
        int rows = (itemsData.Count + columns - 1) / columns;
        float headerHeight = useHeader ? ((RectTransform)header.transform).sizeDelta.y : 0f;
        RectTransform rectTransform = (RectTransform)transform;
        rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, headerHeight + rows * cellHeight);
    }

    private UIGenericItem TakeFromPool(GameObject prefab)
    {
        foreach (Transform child in poolingContainer)
        {
            UIGenericItem item = child.GetComponent<UIGenericItem>();
            if (item != null && item.sourcePrefab == prefab)
            {
                return item;
            }
        }
        return null;
    }

    public override void Clear()
    {
        foreach (UIGenericItem item in items)
        {
            item.gameObject.SetActive(false);
            item.transform.SetParent(poolingContainer, false);
        }
        items.Clear();
    }
}
