using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterCustomizationModelSO
{
    public Sprite officialKitSprite;

    public enum EquipmentUIGroups
    {

    }
}
