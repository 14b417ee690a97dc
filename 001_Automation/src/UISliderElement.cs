using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>One element of a UISliderComponent row: logo, badge in the content's colour, gold flag and a light.</summary>
public class UISliderElement : MonoBehaviour
{
    public Image logo;
    public Image badge;
    public GameObject goldFlag;
    public GameObject lightEffect;
    public Button button;

    public UISliderElementContent Content;

    /// <summary>Whether the slider last saw the element in its view.</summary>
    public bool inView;

    public void SetContent(UISliderElementContent content)
    {
        Content = content;
        badge.color = content.color;
        goldFlag.SetActive(content.isGold);
        lightEffect.SetActive(false);
        SetLogo(content.logo);
    }

    public void SetLogo(Sprite sprite)
    {
        Content.logo = sprite;
        logo.sprite = sprite;
        logo.gameObject.SetActive(sprite != null);
    }
}
