using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPickerCounter : MonoBehaviour
{
    public void SetUp(string localizationId, int maxAmount)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public void SetCurrentAmount(int amount)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
}
