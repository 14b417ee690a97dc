using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The customization content packages: its subscribers are told when a package is loaded
/// in RAM, the highest priority first.</summary>
public class CustomizationDownloadsManager : Manager<CustomizationDownloadsManager>
{
    private List<AssetBundleDownloadsManager.IListener> listeners = new List<AssetBundleDownloadsManager.IListener>();

    public bool IsSubscribed(AssetBundleDownloadsManager.IListener listener)
    {
        return listeners.Contains(listener);
    }

    public void Subscribe(AssetBundleDownloadsManager.IListener listener)
    {
        listeners.Add(listener);
        listeners.Sort((a, b) => b.GetPriority().CompareTo(a.GetPriority()));
    }

    public void Unsubscribe(AssetBundleDownloadsManager.IListener listener)
    {
        listeners.Remove(listener);
    }

    /// <summary>Loads a package in RAM. Its content here is placeholders, so the load ends at once.</summary>
    public void LoadPackageInRAM(string packageName)
    {
        foreach (AssetBundleDownloadsManager.IListener listener in listeners.ToArray())
        {
            listener.OnPackageLoadInRAMStarted(packageName);
        }
        foreach (AssetBundleDownloadsManager.IListener listener in listeners.ToArray())
        {
            listener.OnPackageLoadInRAMEnded(packageName);
        }
    }
}
