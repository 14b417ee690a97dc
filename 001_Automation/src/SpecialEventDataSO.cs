/*
 * Builds a ScriptableObject holding an event's four colours and a blank logo sprite named after
 * the package. The colours are parsed from the package's HTML colour strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>An event's colours and logo, built from its content package (the logo is a blank placeholder).</summary>
public class SpecialEventDataSO : ScriptableObject
{
    public Color LogoBgColor;
    public Color Text1Color;
    public Color Text2Color;
    public Color TextOutline;
    public Sprite Logo;

    /// <summary>
    /// The package must hold all four colour keys as strings; a missing key throws
    /// KeyNotFoundException.
    /// </summary>
    public static SpecialEventDataSO FromPackage(string packageName, Dictionary<string, object> package)
    {
        SpecialEventDataSO data = CreateInstance<SpecialEventDataSO>();
        data.name = packageName;
        ColorUtility.TryParseHtmlString((string)package["logoBgColor"], out data.LogoBgColor);
        ColorUtility.TryParseHtmlString((string)package["text1Color"], out data.Text1Color);
        ColorUtility.TryParseHtmlString((string)package["text2Color"], out data.Text2Color);
        ColorUtility.TryParseHtmlString((string)package["textOutline"], out data.TextOutline);
        // The logo's name is the package name with "_logo" appended.
        data.Logo = SpecialEventsDownloadsManager.BlankSprite(packageName + "_logo");
        return data;
    }
}
