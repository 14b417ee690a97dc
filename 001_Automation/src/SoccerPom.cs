using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoccerPom : Manager<SoccerPom>
{
    public int GetActivePromoNumCards()
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
}
