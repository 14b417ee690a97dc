/*
 * Turns a promotion's reward table into picker candidates and lets the player choose a fixed
 * number of them before claiming. ParseData sorts the table entries into ball, skill and
 * customization item lists, with one FilterData per recognised entry and per-kind pick limits.
 * Signal_OnShow must run after ParseData: it builds scroller sections and counter headers from
 * those lists and creates the selection lists. OnItemClicked and UpdateCounters then edit and show
 * that selection. Signal_OnConfirmReleased sends the picks to the server and picks the next page,
 * and OnBagDataResponse goes there once the server answers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Soccer;
using System.Collections.Generic;
using com.ootii.Messages;
using System.Linq;

public class UIRewardPickerPage : UICustomRewardPage, AssetBundleDownloadsManager.IListener
{
    /// <summary>
    /// Names must match the table's productType strings exactly, because Enum.IsDefined and
    /// Enum.Parse are case-sensitive. Declaration order sets the indices 0, 1 and 2 used in
    /// maxPickPerItem and pickerCounters.
    /// </summary>
    public enum ProductType
    {
        ball,
        skill,
        item
    }

    [Header("References")]
    [SerializeField]
    private Button confirmButton;

    [SerializeField]
    private RectTransform loading;

    [SerializeField]
    private UIRoyaleScroller pickerScroller;

    [SerializeField]
    private RectTransform viewportRectTransform;

    [SerializeField]
    private Transform HeaderContainer;

    [SerializeField]
    private Transform poolingContainer;

    [SerializeField]
    private GameObject headerWithCounters;

    [SerializeField]
    private GameObject headerWithoutCounters;

    [SerializeField]
    private RectTransform withoutCountersStartPosition;

    [Header("Item Prefabs")]
    [SerializeField]
    private GameObject ballPickerGOPrefab;

    [SerializeField]
    private GameObject skillPickerGOPrefab;

    [SerializeField]
    private GameObject itemPickerGoPrefab;

    [SerializeField]
    private UIPickerBallSection pickerBallSectionPrefab;

    [SerializeField]
    private UIPickerGenericSection genericPickerSectionPrefab;

    [SerializeField]
    private GameObject pickerCounterPrefab;

    [Header("TextFields")]
    [SerializeField]
    private LocalizedText description;

    [SerializeField]
    private Text confirm;

    /// <summary>
    /// Page name chosen in Signal_OnConfirmReleased and used by OnBagDataResponse once the server
    /// replies.
    /// </summary>
    private string nextPage;

    private List<PickerItemData> ballList;

    private List<PickerItemData> skillList;

    private List<PickerItemData> itemList;

    private List<FilterData> filters;

    private int maxPickCount;

    /// <summary>
    /// selectedItemsIds, selectedItemWantedPages and selectedItemWantedIds are parallel lists.
    /// Entry i of each belongs to the same pick, so every add or removal must touch all three at
    /// the same index.
    /// </summary>
    private List<int> selectedItemsIds;

    private List<string> selectedItemWantedPages;

    private List<int> selectedItemWantedIds;

    /// <summary>
    /// One slot per ProductType plus a last slot for the shared counter. Slots stay null for kinds
    /// that got no counter.
    /// </summary>
    private UIPickerCounter[] pickerCounters;

    /// <summary>
    /// Sized like pickerCounters. Each kind's slot is the sum of productQuantity over that kind's
    /// entries, and the last slot holds the overall cap when the shared counter is used.
    /// </summary>
    private int[] maxPickPerItem;

    private bool useGenericCounter;

    /// <summary>
    /// Reset on each show so Update works out scrolling again once the new content has a height.
    /// </summary>
    private bool set;

    #region Parsing and GameData Init

    public override void ParseData(string rewardTable)
    {
        PrepareToParse();

        // The promotion's card count is the total number of picks required before confirm is
        // enabled.
        maxPickCount = SoccerPom.Instance.GetActivePromoNumCards();

        List<object> pomRewardTable = ConfigurationManager.Instance.ParsePomRewardTable(rewardTable, pomId);

        // With three ProductType values this gives four slots: 0 to 2 per kind and 3 for the
        // shared counter.
        maxPickPerItem = new int[Enum.GetValues(typeof(ProductType)).Length + 1];

        int maxItems = 0;
        if (pomRewardTable != null && pomRewardTable.Count >= 1)
        {
            foreach (object item in pomRewardTable)
            {
                ParseItem(item, ref maxItems);
            }
        }

        // maxItems is summed before ParseItem checks the type, so entries with an unknown
        // productType still count. Example: entries with quantities 2 and 3 give 5. With 3 cards
        // the sum is larger, so one shared counter capped at 3 replaces the per-kind counters.
        useGenericCounter = maxItems > maxPickCount;
        if (useGenericCounter)
        {
            maxPickPerItem[maxPickPerItem.Length - 1] = maxPickCount;
        }
    }

    /// <summary>
    /// Reads one table entry, adds its candidates to the matching kind list and records their ids
    /// in a new FilterData. productQuantity and cardQuantity default to 1 when absent. An empty or
    /// unknown productType returns before a filter is created.
    /// </summary>
    private void ParseItem(object data, ref int maxItems)
    {
        Dictionary<string, object> itemData = data as Dictionary<string, object>;
        string productType = ConfigurationManager.Instance.ExtractNullableString("productType", itemData);
        string extraInfo = ConfigurationManager.Instance.ExtractAsString("productFilter", itemData);
        int[] productList = ConfigurationManager.Instance.extractIntArrayFromDictionary("productList", itemData);

        int productQuantity = ConfigurationManager.Instance.ExtractIntFromDictionary("productQuantity", itemData, 1);
        maxItems += productQuantity;
        int cardQuantity = ConfigurationManager.Instance.ExtractIntFromDictionary("cardQuantity", itemData, 1);

        if (string.IsNullOrEmpty(productType) || Enum.IsDefined(typeof(ProductType), productType) == false)
        {
            return;
        }

        ProductType type = (ProductType)Enum.Parse(typeof(ProductType), productType);
        FilterData filterData = new FilterData(productQuantity, cardQuantity);

        switch (type)
        {
            case ProductType.ball:
                // An explicit productList wins for balls. Only ids the ball manager resolves are
                // kept, and the rest are dropped without notice.
                if (productList != null && productList.Length > 0)
                {
                    foreach (int id in productList)
                    {
                        if (Manager<BallsManager>.Get().GetBall(id) != null)
                        {
                            PickerItemData ball = new PickerItemData(id, cardQuantity, ballPickerGOPrefab);
                            ballList.Add(ball);
                            filterData.AddId(id);
                        }
                    }
                }
                else if (string.IsNullOrEmpty(extraInfo) == false && Enum.IsDefined(typeof(BallJsonData.BallCategory), extraInfo) == true)
                {
                    BallJsonData.BallCategory category = (BallJsonData.BallCategory)Enum.Parse(typeof(BallJsonData.BallCategory), extraInfo);

                    List<BallObj> categoryList = Manager<BallsManager>.Get().GetBallListByCategory(category);

                    for (int i = 0; i < categoryList.Count; ++i)
                    {
                        PickerItemData ball = new PickerItemData(categoryList[i].BallData.id, cardQuantity, ballPickerGOPrefab);
                        ballList.Add(ball);
                        filterData.AddId(categoryList[i].BallData.id);
                    }
                }
                else
                {
                    // With neither list nor category, all vip, premium and common balls are
                    // offered, in that order.
                    List<BallObj> allBallsList = new List<BallObj>();
                    allBallsList.AddRange(Manager<BallsManager>.Get().GetBallListByCategory(BallJsonData.BallCategory.vip));
                    allBallsList.AddRange(Manager<BallsManager>.Get().GetBallListByCategory(BallJsonData.BallCategory.premium));
                    allBallsList.AddRange(Manager<BallsManager>.Get().GetBallListByCategory(BallJsonData.BallCategory.common));

                    foreach (BallObj ball in allBallsList)
                    {
                        PickerItemData ballData = new PickerItemData(ball.BallData.id, cardQuantity, ballPickerGOPrefab);
                        ballList.Add(ballData);
                        filterData.AddId(ball.BallData.id);
                    }
                }
                // Per-kind limits add up across entries. Two ball entries with quantities 1 and 2
                // give a ball limit of 3.
                maxPickPerItem[(int)ProductType.ball] += productQuantity;
                break;
            case ProductType.skill:
                // For skills a productFilter naming a SkillTypes value comes before productList
                // and yields exactly one candidate, that type's skill.
                if (string.IsNullOrEmpty(extraInfo) == false && Enum.IsDefined(typeof(SkillTypes), extraInfo) == true)
                {
                    SkillTypes category = (SkillTypes)Enum.Parse(typeof(SkillTypes), extraInfo);
                    PickerItemData skill = new PickerItemData(SkillsManager.Instance.GetSkillByType(category).SkillData.ID, cardQuantity, skillPickerGOPrefab);
                    skillList.Add(skill);
                    filterData.AddId(SkillsManager.Instance.GetSkillByType(category).SkillData.ID);
                }
                else if (productList != null && productList.Length > 0)
                {
                    foreach (var item in productList)
                    {
                        if( SkillsManager.Instance.GetSkill( item ) != null )
                        {
                            PickerItemData skill = new PickerItemData(item, cardQuantity, skillPickerGOPrefab);
                            skillList.Add(skill);
                            filterData.AddId(item);
                        }
                    }
                }
                else
                {
                    // Fallback offers every skill id, and the filter receives the whole id set in
                    // one call.
                    foreach (int id in SkillsManager.Instance.GetSkillIds())
                    {
                        PickerItemData skill = new PickerItemData(id, cardQuantity, skillPickerGOPrefab);
                        skillList.Add(skill);
                    }
                    filterData.AddIds(SkillsManager.Instance.GetSkillIds());
                }
                maxPickPerItem[(int)ProductType.skill] += productQuantity;
                break;
            case ProductType.item:
                if (!string.IsNullOrEmpty(extraInfo))
                {
                    // A productFilter that names a rarity selects every customization item of that
                    // rarity.
                    if (Enum.IsDefined(typeof(CustomizationItemRarity), extraInfo))
                    {
                        CustomizationItemRarity itemRarity = (CustomizationItemRarity)Enum.Parse(typeof(CustomizationItemRarity), extraInfo);
                        List<CustomizationItemData> items = Manager<CharacterCustomizationManager>.Get().GetFilteredItems(CharacterFilterFlag.All, itemRarity, false, false, false);
                        for (int i = 0; i < items.Count; ++i)
                        {
                            PickerItemData item = new PickerItemData(items[i].id, cardQuantity, itemPickerGoPrefab);
                            itemList.Add(item);
                            filterData.AddId(items[i].id);
                        }
                    }
                    else
                    {
                        int equipmentType;
                        // Otherwise a numeric productFilter is a 1-based equipment group turned
                        // into the 0-based enum value. For example "3" selects group index 2. Text
                        // that neither parses nor names a rarity adds no candidates.
                        if (int.TryParse(extraInfo, out equipmentType) == true && equipmentType <= 9)
                        {
                            CharacterCustomizationModelSO.EquipmentUIGroups gourp = (CharacterCustomizationModelSO.EquipmentUIGroups)(equipmentType - 1);
                            List<CustomizationItemData> items = Manager<CharacterCustomizationManager>.Get().GetFilteredItems(CharacterFilterFlag.All, gourp, false, true, false, null);
                            if (items != null)
                            {
                                for (int i = 0; i < items.Count; ++i)
                                {
                                    PickerItemData item = new PickerItemData(items[i].id, cardQuantity, itemPickerGoPrefab);
                                    itemList.Add(item);
                                    filterData.AddId(items[i].id);
                                }
                            }
                        }
                    }
                }
                else if (productList != null && productList.Length > 0)
                {
                    foreach (var item in productList)
                    {
                        if( Manager<CharacterCustomizationManager>.Get().GetCustomizationItem( item ) != null )
                        {
                            PickerItemData skill = new PickerItemData(item, cardQuantity, itemPickerGoPrefab);
                            itemList.Add(skill);
                            filterData.AddId(item);
                        }
                    }
                }
                else
                {
                    List<CustomizationItemData> items = Manager<CharacterCustomizationManager>.Get().GetFilteredItems(CharacterFilterFlag.All, true, false);
                    // Fallback offers every customization item id the manager reports.
                    foreach (int id in Manager<CharacterCustomizationManager>.Get().GetCustomizationItemIds())
                    {
                        PickerItemData item = new PickerItemData(id, cardQuantity, itemPickerGoPrefab);
                        itemList.Add(item);
                    }
                    filterData.AddIds(Manager<CharacterCustomizationManager>.Get().GetCustomizationItemIds());
                }
                maxPickPerItem[(int)ProductType.item] += productQuantity;
                break;
            default:
                break;
        }

        // Every entry with a recognised type adds one filter, even if it found no candidates. The
        // filter order is the order SelectItem and DeselectItem search.
        filters.Add(filterData);
    }

    /// <summary>
    /// Gives each ParseData call fresh lists so candidates from an earlier table do not pile up.
    /// </summary>
    private void PrepareToParse()
    {
        //we prepare an empty list
        ballList = new List<PickerItemData>();
        skillList = new List<PickerItemData>();
        itemList = new List<PickerItemData>();
        filters = new List<FilterData>();
        maxPickCount = 1;
    }

    #endregion

    #region Page Signal Functions

    /// <summary>
    /// Resets selection state and counters, then builds one scroller section per non-empty kind. A
    /// section gets a header when another kind also has candidates.
    /// </summary>
    private void Signal_OnShow(UIPage page)
    {
        set = false;
        confirmButton.interactable = false;
        confirmButton.gameObject.SetActive(true);
        loading.gameObject.SetActive(false);

        selectedItemsIds = new List<int>();
        selectedItemWantedPages = new List<string>();
        selectedItemWantedIds = new List<int>();
        pickerCounters = new UIPickerCounter[Enum.GetValues(typeof(ProductType)).Length + 1];

        // Guarded so that showing the page twice does not register the listener twice.
        // Signal_OnHide removes it.
        if (!CustomizationDownloadsManager.Get().IsSubscribed(this))
        {
            CustomizationDownloadsManager.Get().Subscribe(this);
        }

        List<UIRoyaleScroller.ScrollableAreaConfiguration> sections = new List<UIRoyaleScroller.ScrollableAreaConfiguration>();
        bool useHeaders = false;
        if (ballList.Count > 0)
        {
            //balls are shown by descending id
            ballList = ballList.OrderBy(x => -x.id).ToList();
            UIPickerBallSection.PickerBallSectionData ballSectionData;
            ballSectionData.itemsData = ballList;
            ballSectionData.pickerPageRef = this;
            ballSectionData.xCount = ballList[0].xValue;
            ballSectionData.poolingContainer = poolingContainer;
            ballSectionData.useHeader = skillList.Count > 0 || itemList.Count > 0;
            // Each SetUpSection call overwrites useHeaders. With several sections each passes
            // hasMultipleSections true, so without the shared counter any one of them returns the
            // same answer.
            useHeaders = SetUpSection(sections, "Balls", "shop_balls", ProductType.ball, ballSectionData, pickerBallSectionPrefab, ballSectionData.useHeader);
        }

        if (skillList.Count > 0)
        {
            UIPickerGenericSection.GenericPickerData statsSectionData;
            statsSectionData.itemsData = skillList;
            statsSectionData.pickerPageRef = this;
            statsSectionData.xCount = skillList[0].xValue;
            statsSectionData.headerStringRef = "picker_stats_header";
            statsSectionData.poolingContainer = poolingContainer;
            statsSectionData.useHeader = ballList.Count > 0 || itemList.Count > 0;
            useHeaders = SetUpSection(sections, "Stats", "skills_title", ProductType.skill, statsSectionData, genericPickerSectionPrefab, statsSectionData.useHeader);
        }

        if (itemList.Count > 0)
        {
            //sort items so unowned ones go to the front
            itemList = itemList.OrderBy(x => PlayerData.Instance.OwnProduct(x.id) ? x.id + 1000000 : x.id).ToList();

            UIPickerGenericSection.GenericPickerData itemSectionData;
            itemSectionData.itemsData = itemList;
            itemSectionData.pickerPageRef = this;
            itemSectionData.xCount = itemList[0].xValue;
            itemSectionData.headerStringRef = "picker_item_header";
            itemSectionData.poolingContainer = poolingContainer;
            itemSectionData.useHeader = skillList.Count > 0 || ballList.Count > 0;
            useHeaders = SetUpSection(sections, "Items", "picker_item_header", ProductType.item, itemSectionData, genericPickerSectionPrefab, itemSectionData.useHeader);
        }

        pickerScroller.Configure(sections);

        // The shared counter goes in the last slot and always forces the counter header, since
        // SetUpSection made no per-kind counters in this mode.
        if (useGenericCounter)
        {
            useHeaders = true;
            GameObject pCounter = Instantiate(pickerCounterPrefab, HeaderContainer);
            UIPickerCounter pickerCounter = pCounter.GetComponent<UIPickerCounter>();
            pickerCounter.SetUp("picker_item_generic", maxPickPerItem[maxPickPerItem.Length - 1]);
            pickerCounters[pickerCounters.Length - 1] = pickerCounter;
        }

        if (useHeaders)
        {
            headerWithoutCounters.SetActive(false);
            headerWithCounters.SetActive(true);
        }
        else
        {
            headerWithCounters.SetActive(false);
            headerWithoutCounters.SetActive(true);
            //we update the scrollers position
            viewportRectTransform.pivot = withoutCountersStartPosition.pivot;
            viewportRectTransform.anchoredPosition = withoutCountersStartPosition.anchoredPosition;
            viewportRectTransform.sizeDelta = withoutCountersStartPosition.sizeDelta;
        }

        GameObject pomPrefab = SoccerPromotions.Instance.GetPomPrefab(pomId);
        // Default description key, which the promotion's prefab may replace through its bundle
        // container.
        string descriptionLocalizationKey = "Picker";
        if (pomPrefab != null)
        {
            descriptionLocalizationKey = pomPrefab.GetComponent<POMBundleContainer>().GetLocalizationId(descriptionLocalizationKey);
        }
        description.SetLocalizationId(descriptionLocalizationKey, true);

        confirm.text = LocalizationManager.Instance.GetLocaleString("menu_confirm");
    }

    /// <summary>
    /// Adds one scroller section and, in per-kind mode, creates a counter when there are several
    /// sections or this kind allows more than one pick. Example: a lone ball section with limit 1
    /// gets no counter and spacing 0. With limit 2 it gets a counter, spacing 50 and a true result.
    /// </summary>
    private bool SetUpSection(List<UIRoyaleScroller.ScrollableAreaConfiguration> scrollerSections, string name, string counterLocalizeId, ProductType pType, object data, UIScrollableArea prefab, bool hasMultipleSections)
    {
        bool useHeader = false;
        int maxCards = maxPickPerItem[(int)pType];

        UIRoyaleScroller.ScrollableAreaConfiguration section = new UIRoyaleScroller.ScrollableAreaConfiguration();
        section.name = name;
        section.prefab = prefab;
        section.data = data;
        section.spacing = 0;
        if (!useGenericCounter)
        {
            if (hasMultipleSections || maxCards > 1)
            {
                useHeader = true;
                GameObject pCounter = Instantiate(pickerCounterPrefab, HeaderContainer);
                UIPickerCounter pickerCounter = pCounter.GetComponent<UIPickerCounter>();
                pickerCounter.SetUp(counterLocalizeId, maxCards);
                pickerCounters[(int)pType] = pickerCounter;
                section.spacing = 50.0f;
            }
        }

        scrollerSections.Add(section);

        return useHeader;
    }

    /// <summary>
    /// Undoes Signal_OnShow: stops listening for downloads, clears the scroller and destroys the
    /// counters made in the header container. pickerCounters is null afterwards until the next
    /// show.
    /// </summary>
    private void Signal_OnHide(UIPage page)
    {
        if (CustomizationDownloadsManager.Get().IsSubscribed(this))
        {
            CustomizationDownloadsManager.Get().Unsubscribe(this);
        }

        pickerScroller.DeleteAll();
        for (int i = 0; i < pickerCounters.Length; i++)
        {
            if (pickerCounters[i])
            {
                Destroy(pickerCounters[i].gameObject);
            }
        }
        pickerCounters = null;
        Signal_OnHide();
    }

    /// <summary>
    /// Picks the page to open after claiming from the pages the selected items ask for. Example:
    /// [null, "Shop", "Shop"] opens HubPage on the Shop panel. All null opens MainPage. "A" and "B"
    /// set differentPages, so HubPage opens and the hub statics stay as they were.
    /// </summary>
    public void Signal_OnConfirmReleased()
    {
        //We check if the user has all pickers going to their correspondent page
        string sameWantedPage = null;
        int sameWantedItemId = -1;
        bool differentPages = false;

        foreach (string wantedPages in selectedItemWantedPages)
        {
            if (wantedPages != null)
            {
                if (sameWantedPage != null && sameWantedPage != wantedPages)
                {
                    differentPages = true;
                    break;
                }
                else
                {
                    sameWantedPage = wantedPages;
                }
            }
        }

        // If several picks ask for an item, the last non-negative id in selection order is kept.
        foreach (int wantedItemId in selectedItemWantedIds)
        {
            if (wantedItemId >= 0)
            {
                sameWantedItemId = wantedItemId;
            }
        }

        if (!differentPages)
        {
            UIHubPage.panelToShow = sameWantedPage;
            UIHubPage.itemToShowInPanel = sameWantedItemId;
            UIHubPage.forcePanel = true;
        }

        // Swaps the button for the loading indicator while the request is out, so confirm cannot
        // be pressed again.
        confirmButton.gameObject.SetActive(false);
        loading.gameObject.SetActive(true);

        if (!differentPages && sameWantedPage == null)
        {
            nextPage = "MainPage";
        }
        else
        {
            nextPage = "HubPage";
        }

        ServerConnection.Instance.SendPOMBagRequest(pomId, selectedItemsIds);
    }

    /// <summary>
    /// Runs after the server answers the bag request: clears the picker, goes to the page chosen at
    /// confirm, then sends one ball-collected achievement event for each picked id that is a known
    /// ball.
    /// </summary>
    public void OnBagDataResponse()
    {
        pickerScroller.DeleteAll();
        GameManager.Instance.OnChangingToPage(nextPage, false);
        UIManager.Instance.GoToPage(nextPage);
        for (int i = 0; i < selectedItemsIds.Count; i++)
        {
            if (PlayerData.ProductIsBall(selectedItemsIds[i]))
            {
                BallObj ball = Manager<BallsManager>.Get().GetBall(selectedItemsIds[i]);
                if (ball != null)
                {
                    SendBallCollectedAchievementEvent(ball);
                }
            }
        }
    }

    /// <summary>
    /// Asks each scroller area to refresh its shown data. It is called when a download package has
    /// been loaded into memory.
    /// </summary>
    public void RequestSectionsUpdateData()
    {
        List<UIScrollableArea> scrollableAreasList = pickerScroller.GetScrollableAreas();
        foreach (UIScrollableArea area in scrollableAreasList)
        {
            UIScrollableUpdateableArea updateArea = (UIScrollableUpdateableArea)area;
            if (updateArea != null)
            {
                updateArea.OnUpdateData();
            }
        }
    }

    #endregion

    #region Picker Items Logic Functions

    /// <summary>
    /// Clicking a picked item removes it. Clicking a new item asks the filters whether it pushes
    /// out an earlier pick. If none is named and the total cap is reached, the oldest pick (index
    /// 0) is dropped. Example: cap 2, picks [4, 9], clicking 11 with no filter choice gives [9,
    /// 11].
    /// </summary>
    public void OnItemClicked(UIGenericItem item)
    {
        if (selectedItemsIds.Contains(item.ItemId))
        {
            DeselectItem(item.ItemId);
            // The index is read before the id is removed so that the two wanted lists lose the
            // same position.
            int index = selectedItemsIds.IndexOf(item.ItemId);
            selectedItemWantedPages.RemoveAt(index);
            selectedItemWantedIds.RemoveAt(index);
            selectedItemsIds.Remove(item.ItemId);
        }
        else
        {
            int deselectItemId = -1;
            SelectItem(item.ItemId, ref deselectItemId);
            if (deselectItemId == -1)
            {
                if (selectedItemsIds.Count >= maxPickCount)
                {
                    deselectItemId = selectedItemsIds[0];
                }
                if (deselectItemId == -1 && selectedItemsIds.Count >= maxPickCount)
                {
                    Debug.LogError("Error not finding pick item");
                    return;
                }
                DeselectItem(deselectItemId);
            }
            selectedItemWantedPages.Add(item.GetWantedNextPage());
            selectedItemWantedIds.Add(item.GetWantedNextItem());
            // The new pick is added before the displaced one is removed. IndexOf then still finds
            // the displaced id, and the three lists stay aligned.
            selectedItemsIds.Add(item.ItemId);
            if (deselectItemId != -1)
            {
                int index = selectedItemsIds.IndexOf(deselectItemId);
                selectedItemWantedPages.RemoveAt(index);
                selectedItemWantedIds.RemoveAt(index);
                selectedItemsIds.Remove(deselectItemId);
            }
        }

        // Confirm is enabled only when the picks exactly equal the required count.
        if (selectedItemsIds.Count == maxPickCount)
        {
            confirmButton.interactable = true;
        }
        else
        {
            confirmButton.interactable = false;
        }
        UpdateCounters();
    }

    /// <summary>
    /// In shared mode the single counter shows the total number of picks. Otherwise picks are
    /// counted per kind by id and written to the counters that exist, skipping the shared slot.
    /// </summary>
    public void UpdateCounters()
    {
        if (useGenericCounter)
        {
            pickerCounters[3].SetCurrentAmount(selectedItemsIds.Count);
        }
        else
        {
            int[] countPerProductList = new int[3] { 0, 0, 0 };
            foreach (int id in selectedItemsIds)
            {
                if (PlayerData.ProductIsBall(id))
                {
                    countPerProductList[(int)ProductType.ball]++;
                }
                else if (PlayerData.ProductIsSkill(id))
                {
                    countPerProductList[(int)ProductType.skill]++;
                }
                else if (PlayerData.ProductIsCustomizationItem(id))
                {
                    countPerProductList[(int)ProductType.item]++;
                }
            }
            for (int i = 0; i < pickerCounters.Length - 1; i++)
            {
                if (pickerCounters[i] != null)
                {
                    pickerCounters[i].SetCurrentAmount(countPerProductList[i]);
                }
            }
        }
    }

    public bool IsSelected(int id)
    {
        return selectedItemsIds.Contains(id);
    }

    /// <summary>
    /// Stops at the first filter that returns true. deselectId stays as given, -1 from
    /// OnItemClicked, unless a filter sets it.
    /// </summary>
    public void SelectItem(int id, ref int deselectId)
    {
        for (int i = 0; i < filters.Count; i++)
        {
            if (filters[i].SelectItem(id, ref deselectId))
            {
                return;
            }
        }
    }

    /// <summary>
    /// Stops at the first filter that reports it handled the id.
    /// </summary>
    public void DeselectItem(int id)
    {
        for (int i = 0; i < filters.Count; i++)
        {
            if (filters[i].DeselectItem(id))
            {
                break;
            }
        }
    }

    #endregion

    #region Achievements Events

    /// <summary>
    /// Builds the achievement payload from the ball's id, category as an int, current level,
    /// upgrade cost and the number of balls collected.
    /// </summary>
    private void SendBallCollectedAchievementEvent(BallObj ball)
    {
        Dictionary<string, object> achievementParameters = new Dictionary<string, object>();
        achievementParameters.Add("ballId", ball.BallData.id);
        achievementParameters.Add("ballType", (int)ball.BallData.category);
        achievementParameters.Add("ballLevel", ball.getCurrentLevel());
        achievementParameters.Add("upgradeCost", ball.UpgradeCost);
        achievementParameters.Add("collectedBallCount", Manager<BallsManager>.Get().GetCollectedBallsCount());

        AchievementsManager.Instance.AchievementEvent<ball_collected>(achievementParameters);
    }

    #endregion

    #region Check Scroller Update

    /// <summary>
    /// Content height is 0 until layout has run, so the check waits for it. It runs once per
    /// showing and allows scrolling when the viewport is no taller than the content.
    /// </summary>
    void Update()
    {
        //UpdateCanScroll
        if (pickerScroller.myScrollerContentLayout.rect.height > 0 && !set)
        {
            set = true;
            pickerScroller.SetCanScroll(viewportRectTransform.rect.height <= pickerScroller.myScrollerContentLayout.rect.height);
        }
    }
    #endregion

    #region IListener Implementation

    public int GetPriority()
    {
        return 100;
    }

    public void OnRequestReceived()
    {
    }

    public void OnPackageDownloadStarted(string packageName)
    {
    }

    public void OnPackageDownloadEnded(string packageName, string error)
    {
    }

    public void OnPackageLoadFromCacheStarted(string packageName)
    {
    }

    public void OnPackageLoadFromCacheEnded(string packageName)
    {
    }

    public void OnPackageLoadInRAMStarted(string packageName)
    {
    }

    /// <summary>
    /// The only listener callback that does anything. Loading a package into memory refreshes the
    /// picker sections.
    /// </summary>
    public void OnPackageLoadInRAMEnded(string packageName)
    {
        RequestSectionsUpdateData();
    }

    public void OnPackageUnloadFromRAM(string packageName)
    {
    }

    public void OnCurrentRequestsCompleted(bool newContentDownloaded)
    {
    }

    public void OnUpdateContentAllowed()
    {
    }

    #endregion
}
