using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>One product offered by the reward picker: its id, the cards one pick gives (shown as
/// "x" and the value) and the item prefab that shows it.</summary>
public class PickerItemData
{
    public int id;
    public int xValue;
    public GameObject prefab;

    public PickerItemData(int id, int cardQuantity, GameObject prefab)
    {
        this.id = id;
        xValue = cardQuantity;
        this.prefab = prefab;
    }
}
