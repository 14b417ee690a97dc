using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerCustomizationDataHolder : Manager<PlayerCustomizationDataHolder>
{
    public Dictionary<int, SlotData> GetAllOpponentDataBySlot()
    {
        throw new System.NotImplementedException("Opponent data: OtherUserDataStorage, OtherUserRepresentation and bot profiles");
    }
}
