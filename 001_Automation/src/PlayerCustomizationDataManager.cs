using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerCustomizationDataManager : Manager<PlayerCustomizationDataManager>
{
    public bool HasOfficialKit(int slotId)
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public List<int> GetOfficialKitEquippedItems(int slotId)
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
}
