using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelPerceptionManager : Manager<LevelPerceptionManager>
{
    public int GetVisiblePlayerLevel(string userId, int level)
    {
        throw new System.NotImplementedException("Top contributors popup: WclTopContributorsPopup and WclTopContributorItem");
    }
}
