using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pick rule of one reward table entry: among the entry's ids at most productQuantity may be
/// picked; a pick past that drops the entry's oldest pick.
/// </summary>
public class FilterData
{
    private int maxPicks;
    private List<int> ids = new List<int>();
    // Oldest pick first.
    private List<int> selectedIds = new List<int>();

    // cardQuantity is the cards each pick gives; the pick rule does not depend on it.
    public FilterData(int productQuantity, int cardQuantity)
    {
        maxPicks = productQuantity;
    }

    public void AddId(int id)
    {
        ids.Add(id);
    }

    public void AddIds(List<int> ids)
    {
        this.ids.AddRange(ids);
    }

    /// <summary>False when the id is not this entry's. Otherwise picks it and, when the entry was
    /// already at its limit, drops its oldest pick and names it in deselectId.</summary>
    public bool SelectItem(int id, ref int deselectId)
    {
        if (!ids.Contains(id))
        {
            return false;
        }
        if (selectedIds.Count >= maxPicks)
        {
            deselectId = selectedIds[0];
            selectedIds.RemoveAt(0);
        }
        selectedIds.Add(id);
        return true;
    }

    /// <summary>False when the id is not picked in this entry.</summary>
    public bool DeselectItem(int id)
    {
        return selectedIds.Remove(id);
    }
}
