using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CurrencyBar
{
    public bool LerpingHardCurrencyEnabled;
    public void UpdateCurrencyBar(bool a = true)
    {
        throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
    }
}
