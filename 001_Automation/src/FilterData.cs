using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FilterData
{
    public FilterData(int productQuantity, int cardQuantity)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public void AddId(int id)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public void AddIds(List<int> ids)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public bool SelectItem(int id, ref int deselectId)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public bool DeselectItem(int id)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
}
