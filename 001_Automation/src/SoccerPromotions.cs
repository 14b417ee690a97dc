using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoccerPromotions : Manager<SoccerPromotions>
{
    public GameObject GetPomPrefab(string pomId)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
}
