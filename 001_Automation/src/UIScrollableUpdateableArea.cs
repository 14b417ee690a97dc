using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIScrollableUpdateableArea : UIScrollableArea
{
    public void OnUpdateData()
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
}
