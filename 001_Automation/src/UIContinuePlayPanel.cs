using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The offer to continue a lost minigame, telling why it was lost.</summary>
public class UIContinuePlayPanel : MonoBehaviour
{
    [SerializeField]
    private Text reasonText;

    public void Show(LoseReason reason)
    {
        reasonText.text = LocalizationManager.Instance.GetLocaleString(
            reason == LoseReason.LifeLimit ? "continue_life_limit" : "continue_red_box_down");
        gameObject.SetActive(true);
    }

    public enum LoseReason
    {
        LifeLimit,
        RedBoxDown
    }
}
