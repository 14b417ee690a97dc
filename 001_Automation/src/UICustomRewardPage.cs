using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICustomRewardPage : MonoBehaviour
{
    public string pomId;
    public virtual void ParseData(string rewardTable)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public void Signal_OnHide()
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
}
