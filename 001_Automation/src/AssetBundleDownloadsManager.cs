/*
 * Declares the callbacks that a downloads manager's subscribers implement. These are a priority,
 * and a notice for each package stage: download, load from cache, load into RAM and unload.
 * Further notices come when a request is received, when the current requests complete, and when
 * content updates become allowed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AssetBundleDownloadsManager
{
    /// <summary>What a downloads manager tells its subscribers about its content packages.</summary>
    public interface IListener
    {
        int GetPriority();
        void OnRequestReceived();
        void OnPackageDownloadStarted(string packageName);
        void OnPackageDownloadEnded(string packageName, string error);
        void OnPackageLoadFromCacheStarted(string packageName);
        void OnPackageLoadFromCacheEnded(string packageName);
        void OnPackageLoadInRAMStarted(string packageName);
        void OnPackageLoadInRAMEnded(string packageName);
        void OnPackageUnloadFromRAM(string packageName);
        void OnCurrentRequestsCompleted(bool newContentDownloaded);
        void OnUpdateContentAllowed();
    }
}
