using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPickerBallSection : UIScrollableArea
{

    public struct PickerBallSectionData
    {
        public List<PickerItemData> itemsData;
        public UIRewardPickerPage pickerPageRef;
        public int xCount;
        public Transform poolingContainer;
        public bool useHeader;
    }
}
