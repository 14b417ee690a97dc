using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A promotion's content: the localization ids that replace the generic ones in its pages.</summary>
public class POMBundleContainer : MonoBehaviour
{
    [Serializable]
    public struct LocalizationEntry
    {
        public string key;
        public string localizationId;
    }

    [SerializeField]
    private List<LocalizationEntry> localizationIds = new List<LocalizationEntry>();

    /// <summary>The promotion's localization id for the key; the key itself when the promotion has none.</summary>
    public string GetLocalizationId(string key)
    {
        foreach (LocalizationEntry entry in localizationIds)
        {
            if (entry.key == key)
            {
                return entry.localizationId;
            }
        }
        return key;
    }
}
