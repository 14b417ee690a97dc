using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A progress bar drawn by a filled image.
/// </summary>
public class UIBar : MonoBehaviour
{
    public Image fillImage;

    public void SetValue(int value, int max)
    {
        fillImage.fillAmount = (float)value / max;
    }
}
