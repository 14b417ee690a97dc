using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomizationItemData
{
    public int id;
    public CharacterCustomizationModelSO model;
    public bool HasOfficialKit()
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
}
