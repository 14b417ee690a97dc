/*
 * Fills a skill or customization section of the reward picker from a GenericPickerData: it sets
 * the header's localization id, then lays out the cards through the base class, which shows or
 * hides the header and sizes the section.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The reward picker's section of skills or of customization items, with its header text.</summary>
public class UIPickerGenericSection : UIScrollableUpdateableArea
{
    [SerializeField]
    private LocalizedText header;

    public override void SetData(object data)
    {
        GenericPickerData sectionData = (GenericPickerData)data;
        // The header text is set even when useHeader is false; in that case the base class only
        // hides it.
        header.SetLocalizationId(sectionData.headerStringRef);
        SetUpItems(sectionData.itemsData, sectionData.pickerPageRef, sectionData.xCount, sectionData.poolingContainer, header.gameObject, sectionData.useHeader);
    }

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
