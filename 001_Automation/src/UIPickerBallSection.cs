/*
 * Fills the ball section from a PickerBallSectionData and passes its own serialized header object,
 * so the base class can show or hide it and size the section.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The reward picker's section of balls.</summary>
public class UIPickerBallSection : UIScrollableUpdateableArea
{
    [SerializeField]
    private GameObject header;

    public override void SetData(object data)
    {
        // A boxed struct unboxes only to its exact type, so any other configuration data makes
        // this cast throw.
        PickerBallSectionData sectionData = (PickerBallSectionData)data;
        SetUpItems(sectionData.itemsData, sectionData.pickerPageRef, sectionData.xCount, sectionData.poolingContainer, header, sectionData.useHeader);
    }

    public struct PickerBallSectionData
    {
        public List<PickerItemData> itemsData;
        public UIRewardPickerPage pickerPageRef;
        public int xCount;
        public Transform poolingContainer;
        public bool useHeader;
    }
}
