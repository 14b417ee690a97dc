using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsManager : Manager<AchievementsManager>
{
    public void AchievementEvent<T>(Dictionary<string, object> parameters)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
}
