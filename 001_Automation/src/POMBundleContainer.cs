using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class POMBundleContainer : MonoBehaviour
{
    public string GetLocalizationId(string key)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
}
