using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Shows the one currency bar on the placeholder of the page that asks for it; the calls chain.</summary>
public class CurrencyBarManager : Manager<CurrencyBarManager>
{
    public CurrencyBar CurrencyBar;

    /// <summary>Moves the bar onto the placeholder and shows it.</summary>
    public CurrencyBarManager ShowCurrencyBar(RectTransform placeholder, bool a = true)
    {
        CurrencyBar.transform.SetParent(placeholder, false);
        CurrencyBar.gameObject.SetActive(true);
        return this;
    }

    /// <summary>Shows or hides the buy buttons of both currencies.</summary>
    public CurrencyBarManager SetButtonActiveForBoth(bool value)
    {
        CurrencyBar.softCurrencyButton.SetActive(value);
        CurrencyBar.hardCurrencyButton.SetActive(value);
        return this;
    }

    public CurrencyBarManager SetUpdateInterfaceEnabled(bool value = true)
    {
        CurrencyBar.updateInterfaceEnabled = value;
        return this;
    }
}
