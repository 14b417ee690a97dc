using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRewardPage : MonoBehaviour
{
    /// <summary>The reward's 3D model, drawn over the UI: hidden while a popup is over the page.</summary>
    public GameObject rewardModelRoot;

    public void OnPopupOpened()
    {
        rewardModelRoot.SetActive(false);
    }
    public void OnPopupClosed()
    {
        rewardModelRoot.SetActive(true);
    }
}
