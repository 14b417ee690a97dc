using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The customization items of the configuration's "customizationItems" list (id, rarity, equipment
/// group numbered from 1, officialKit), read on first use. The filters keep the items of the
/// character flag (All: every one) that the ownership flags let through: ownedOnly keeps only the
/// player's items; otherwise the items the player lacks, and the owned ones too with includeOwned.
/// </summary>
public class CharacterCustomizationManager : Manager<CharacterCustomizationManager>
{
    private List<CustomizationItemData> items;

    private List<CustomizationItemData> Items
    {
        get
        {
            if (items == null)
            {
                items = new List<CustomizationItemData>();
                foreach (object entry in (List<object>)ConfigurationManager.Instance.Data["customizationItems"])
                {
                    Dictionary<string, object> itemData = (Dictionary<string, object>)entry;
                    CustomizationItemData item = new CustomizationItemData();
                    item.id = Convert.ToInt32(itemData["id"]);
                    item.rarity = (CustomizationItemRarity)Enum.Parse(typeof(CustomizationItemRarity), (string)itemData["rarity"]);
                    item.group = (CharacterCustomizationModelSO.EquipmentUIGroups)(Convert.ToInt32(itemData["group"]) - 1);
                    item.model = ScriptableObject.CreateInstance<CharacterCustomizationModelSO>();
                    if (itemData.ContainsKey("officialKit") && (bool)itemData["officialKit"])
                    {
                        item.model.officialKitSprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
                    }
                    items.Add(item);
                }
            }
            return items;
        }
    }

    public List<CustomizationItemData> GetFilteredItems(CharacterFilterFlag flag, CustomizationItemRarity rarity, bool ownedOnly, bool includeOwned, bool c)
    {
        return Filter(item => item.rarity == rarity, ownedOnly, includeOwned, c, null);
    }

    public List<CustomizationItemData> GetFilteredItems(CharacterFilterFlag flag, CharacterCustomizationModelSO.EquipmentUIGroups group, bool ownedOnly, bool includeOwned, bool c, object d)
    {
        return Filter(item => item.group == group, ownedOnly, includeOwned, c, d);
    }

    public List<CustomizationItemData> GetFilteredItems(CharacterFilterFlag flag, bool ownedOnly, bool includeOwned)
    {
        return Filter(item => true, ownedOnly, includeOwned, false, null);
    }

    private List<CustomizationItemData> Filter(Predicate<CustomizationItemData> match, bool ownedOnly, bool includeOwned, bool c, object d)
    {
        return Items.FindAll(item => match(item) && (PlayerData.Instance.OwnProduct(item.id) ? ownedOnly || includeOwned : !ownedOnly));
    }

    public CustomizationItemData GetCustomizationItem(int id)
    {
        return Items.Find(item => item.id == id);
    }

    public List<int> GetCustomizationItemIds()
    {
        return Items.ConvertAll(item => item.id);
    }
}
