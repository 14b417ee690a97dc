using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRewardPage : MonoBehaviour
{
    public void OnPopupOpened()
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public void OnPopupClosed()
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
}
