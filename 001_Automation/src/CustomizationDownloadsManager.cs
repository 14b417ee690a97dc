using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomizationDownloadsManager : Manager<CustomizationDownloadsManager>
{
    public bool IsSubscribed(AssetBundleDownloadsManager.IListener listener)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public void Subscribe(AssetBundleDownloadsManager.IListener listener)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public void Unsubscribe(AssetBundleDownloadsManager.IListener listener)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
}
