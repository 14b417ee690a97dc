using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICoinsFeedback : Manager<UICoinsFeedback>
{
    public void SpawnCash(int count, Vector3 position, float delay)
    {
        throw new System.NotImplementedException("World championship end reward page: UIWCEndRewardPage");
    }
    public void SpawnCoins(int count, Vector3 position, float delay)
    {
        throw new System.NotImplementedException("World championship end reward page: UIWCEndRewardPage");
    }
    public void CollectedColor(Image image)
    {
        throw new System.NotImplementedException("World championship end reward page: UIWCEndRewardPage");
    }
}
