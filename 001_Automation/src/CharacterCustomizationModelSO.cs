using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The art of a customization item; an official kit has its kit sprite.</summary>
public class CharacterCustomizationModelSO : ScriptableObject
{
    public Sprite officialKitSprite;

    /// <summary>The groups of the equipment screen, numbered from 1 in the configuration.</summary>
    public enum EquipmentUIGroups
    {

    }
}
