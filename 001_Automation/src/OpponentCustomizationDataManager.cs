using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The current opponent's customization, as the match set it in PlayerCustomizationDataHolder.</summary>
public class OpponentCustomizationDataManager : Manager<OpponentCustomizationDataManager>
{
    public bool HasOfficialKit(int slotId)
    {
        return GetOfficialKitEquippedItems(slotId).Count > 0;
    }

    /// <summary>The official kit items among the opponent's items equipped in the slot.</summary>
    public List<int> GetOfficialKitEquippedItems(int slotId)
    {
        SlotData slot;
        if (!Manager<PlayerCustomizationDataHolder>.Get().GetAllOpponentDataBySlot().TryGetValue(slotId, out slot) || slot.list == null)
        {
            return new List<int>();
        }
        return slot.list.FindAll(id => Manager<CharacterCustomizationManager>.Get().GetCustomizationItem(id).HasOfficialKit());
    }
}
