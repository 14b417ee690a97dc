using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CurrencyBarManager : Manager<CurrencyBarManager>
{
    public CurrencyBar CurrencyBar;
    public CurrencyBarManager ShowCurrencyBar(RectTransform placeholder, bool a = true)
    {
        throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
    }
    public CurrencyBarManager SetButtonActiveForBoth(bool value)
    {
        throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
    }
    public CurrencyBarManager SetUpdateInterfaceEnabled(bool value = true)
    {
        throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
    }
}
