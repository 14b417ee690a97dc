using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterCustomizationManager : Manager<CharacterCustomizationManager>
{
    public List<CustomizationItemData> GetFilteredItems(CharacterFilterFlag flag, CustomizationItemRarity rarity, bool a, bool b, bool c)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public List<CustomizationItemData> GetFilteredItems(CharacterFilterFlag flag, CharacterCustomizationModelSO.EquipmentUIGroups group, bool a, bool b, bool c, object d)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public List<CustomizationItemData> GetFilteredItems(CharacterFilterFlag flag, bool a, bool b)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public CustomizationItemData GetCustomizationItem(int id)
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
    public List<int> GetCustomizationItemIds()
    {
        throw new System.NotImplementedException("POM reward picker page: UIRewardPickerPage");
    }
}
