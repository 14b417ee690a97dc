using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PickerItemData
{
    public int id;
    public int xValue;
    public PickerItemData(int id, int cardQuantity, GameObject prefab)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
}
