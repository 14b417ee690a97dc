using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISliderElementContent
{
    public int eventId;
    public UISliderElementContent(Sprite logo, int eventId, Color color, bool flag)
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
}
