using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPickerGenericSection : UIScrollableArea
{

    public struct GenericPickerData
    {
        public List<PickerItemData> itemsData;
        public UIRewardPickerPage pickerPageRef;
        public int xCount;
        public string headerStringRef;
        public Transform poolingContainer;
        public bool useHeader;
    }
}
