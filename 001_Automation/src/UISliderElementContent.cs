using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>What a slider element shows: the event's logo (null until it is loaded), the badge colour and the gold flag.</summary>
public class UISliderElementContent
{
    public Sprite logo;
    public int eventId;
    public Color color;
    public bool isGold;

    public UISliderElementContent(Sprite logo, int eventId, Color color, bool flag)
    {
        this.logo = logo;
        this.eventId = eventId;
        this.color = color;
        isGold = flag;
    }
}
