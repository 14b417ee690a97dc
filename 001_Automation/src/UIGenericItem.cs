using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGenericItem
{
    public int ItemId;
    public string GetWantedNextPage()
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public int GetWantedNextItem()
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
}
