using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A product card of the reward picker. A tap reports it to the page. wantedNextPage is set on the
/// prefab: the hub panel that a pick of this kind of product wants shown after the reward (with the
/// picked item in it), empty when it wants none. The card is its own button.
/// </summary>
[RequireComponent(typeof(Button))]
public class UIGenericItem : MonoBehaviour
{
    public int ItemId;

    [SerializeField]
    private Text quantity;

    [SerializeField]
    private GameObject selectedMark;

    [SerializeField]
    private string wantedNextPage;

    private UIRewardPickerPage pickerPage;

    // The prefab this card was made from, so that a pooled card is reused only for the same prefab.
    [NonSerialized]
    public GameObject sourcePrefab;

    public void SetUp(int id, int xCount, UIRewardPickerPage page)
    {
        ItemId = id;
        pickerPage = page;
        quantity.text = "x" + xCount;
        Button button = GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(OnClick);
        Refresh();
    }

    private void OnClick()
    {
        pickerPage.OnItemClicked(this);
        // A pick can drop another card's pick, in any section.
        pickerPage.RequestSectionsUpdateData();
    }

    public void Refresh()
    {
        selectedMark.SetActive(pickerPage.IsSelected(ItemId));
    }

    public string GetWantedNextPage()
    {
        return string.IsNullOrEmpty(wantedNextPage) ? null : wantedNextPage;
    }

    public int GetWantedNextItem()
    {
        return GetWantedNextPage() == null ? -1 : ItemId;
    }
}
