using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoccerAnalyticsEvents : Manager<SoccerAnalyticsEvents>
{
    public void OnCupEventStart_Free()
    {
        throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
    }
}
