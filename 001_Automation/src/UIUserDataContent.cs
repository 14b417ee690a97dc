using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIUserDataContent : MonoBehaviour
{
    public void FillData(soccer.user_data data)
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public void ResetData()
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
}
