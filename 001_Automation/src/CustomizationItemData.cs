/*
 * Holds one customization item's id, rarity, group and model; the item has an official kit when
 * its model has a kit sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomizationItemData
{
    public int id;
    public CustomizationItemRarity rarity;
    public CharacterCustomizationModelSO.EquipmentUIGroups group;
    public CharacterCustomizationModelSO model;
    public bool HasOfficialKit()
    {
        return model.officialKitSprite != null;
    }
}
