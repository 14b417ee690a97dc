using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationManager : Manager<LocalizationManager>
{
    private Dictionary<string, object> strings;

    /// <summary>The string of the localization file (Resources/localization, read on first use) for the key;
    /// a key without a string gives the key itself.</summary>
    public string GetLocaleString(string key)
    {
        if (strings == null)
        {
            strings = (Dictionary<string, object>)ConfigurationManager.ParseJson(Resources.Load<TextAsset>("localization").text);
        }
        object text;
        return strings.TryGetValue(key, out text) ? (string)text : key;
    }
}
