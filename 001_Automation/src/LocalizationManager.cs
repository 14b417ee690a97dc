using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationManager : Manager<LocalizationManager>
{
    public string GetLocaleString(string key)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
}
