using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerCustomizationDataHolder : Manager<PlayerCustomizationDataHolder>
{
    /// <summary>The current opponent's equipped items by customization slot (slot 1: the ball), as the match set them.</summary>
    public Dictionary<int, SlotData> opponentDataBySlot = new Dictionary<int, SlotData>();

    public Dictionary<int, SlotData> GetAllOpponentDataBySlot()
    {
        return opponentDataBySlot;
    }
}
