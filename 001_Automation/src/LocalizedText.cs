using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : Text
{
    /// <summary>Shows the localized string of the id.</summary>
    /// <param name="toUpper">Shows it in capitals (the end page's event name, country names, titles and descriptions).</param>
    /// <param name="fitWidth">Sizes the text's rect to the string's width (the top three's country names beside their flags).</param>
    public void SetLocalizationId(string id, bool toUpper = false, bool fitWidth = false)
    {
        SetText(LocalizationManager.Instance.GetLocaleString(id), toUpper, fitWidth);
    }

    /// <summary>Shows the localized string of the id with the localized value in place of the placeholder.</summary>
    /// <param name="toUpper">Shows it in capitals, as in the other form.</param>
    public void SetLocalizationId(string id, string placeholder, string value, bool toUpper)
    {
        SetText(LocalizationManager.Instance.GetLocaleString(id).Replace(placeholder, LocalizationManager.Instance.GetLocaleString(value)), toUpper, false);
    }

    /// <summary>Shows the text as given, without localizing it.</summary>
    public void SetText(string text)
    {
        SetText(text, false, false);
    }

    private void SetText(string value, bool toUpper, bool fitWidth)
    {
        text = toUpper ? value.ToUpperInvariant() : value;
        if (fitWidth)
        {
            rectTransform.sizeDelta = new Vector2(preferredWidth, rectTransform.sizeDelta.y);
        }
    }
}
