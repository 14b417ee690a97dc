using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : Text
{
    public void SetLocalizationId(string id, bool a = false, bool b = false)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public void SetLocalizationId(string id, string placeholder, string value, bool a)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public void SetText(string text)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
}
