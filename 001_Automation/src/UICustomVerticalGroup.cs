using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICustomVerticalGroup : MonoBehaviour
{
    public void RefreshLayout()
    {
        throw new System.NotImplementedException("World championship end reward page: UIWCEndRewardPage");
    }
}
