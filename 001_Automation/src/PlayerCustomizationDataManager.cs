using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The local player's customization, as the login reply gave the equipped items (PlayerData.loginData).</summary>
public class PlayerCustomizationDataManager : Manager<PlayerCustomizationDataManager>
{
    public bool HasOfficialKit(int slotId)
    {
        return GetOfficialKitEquippedItems(slotId).Count > 0;
    }

    /// <summary>The official kit items among the player's items equipped in the slot (a comma-separated id list).</summary>
    public List<int> GetOfficialKitEquippedItems(int slotId)
    {
        List<int> items = new List<int>();
        soccer.customization_info slot = PlayerData.Instance.loginData.equipped_items.Find(info => info.slot_id == slotId);
        if (slot != null && slot.equipped_items != null)
        {
            foreach (string id in slot.equipped_items.Split(','))
                items.Add(int.Parse(id));
        }
        return items.FindAll(id => Manager<CharacterCustomizationManager>.Get().GetCustomizationItem(id).HasOfficialKit());
    }
}
