using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The bar of the player's soft and hard currency, with a button to buy more of each.</summary>
public class CurrencyBar : MonoBehaviour
{
    public Text softCurrencyText;
    public Text hardCurrencyText;
    public GameObject softCurrencyButton;
    public GameObject hardCurrencyButton;
    /// <summary>While set, a rise of the hard currency counts up on the bar instead of showing at once.</summary>
    public bool LerpingHardCurrencyEnabled;
    /// <summary>While set, the bar follows the player's currencies each frame (CurrencyBarManager.SetUpdateInterfaceEnabled).</summary>
    [NonSerialized]
    public bool updateInterfaceEnabled;
    public float hardCurrencyPerSecond = 100f;
    private float shownHardCurrency;

    /// <summary>Shows the player's currencies; lerp lets a rise of the hard currency count up when lerping is enabled.</summary>
    public void UpdateCurrencyBar(bool lerp = true)
    {
        float hard = PlayerData.Instance.hardCurrency;
        shownHardCurrency = lerp && LerpingHardCurrencyEnabled && shownHardCurrency < hard
            ? Mathf.MoveTowards(shownHardCurrency, hard, hardCurrencyPerSecond * Time.deltaTime)
            : hard;
        softCurrencyText.text = PlayerData.Instance.softCurrency.ToString();
        hardCurrencyText.text = Mathf.RoundToInt(shownHardCurrency).ToString();
    }

    private void Update()
    {
        if (updateInterfaceEnabled)
        {
            UpdateCurrencyBar();
        }
    }
}
