/*
 * Shows a localized title and a "picked/limit" count; SetUp stores the limit and resets the count
 * to 0, so it has to run before SetCurrentAmount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A header counter of the reward picker: its title and "picked/limit".</summary>
public class UIPickerCounter : MonoBehaviour
{
    [SerializeField]
    private LocalizedText title;

    [SerializeField]
    private Text amountText;

    private int maxAmount;

    public void SetUp(string localizationId, int maxAmount)
    {
        title.SetLocalizationId(localizationId);
        this.maxAmount = maxAmount;
        SetCurrentAmount(0);
    }

    public void SetCurrentAmount(int amount)
    {
        // An amount of 2 with a limit of 5 shows "2/5".
        amountText.text = amount + "/" + maxAmount;
    }
}
