/*
 * Shows a user's profile header: the avatar, flag, level, name and id, and a horizontal row of
 * cups won in special events, with an enlarged avatar view. FillData resets the panel and loads
 * the avatar through the sprite cache. It then orders the cups by tier and gives each cup its own
 * slot in elementsTuple. Artwork for the first slot is requested from the special-events manager,
 * and when it arrives FillCupEvent fills the slider, using logo-less placeholders for the other
 * cups. Slider callbacks later request artwork for cups scrolling into view and mark the ones
 * scrolling out, and Update releases the data of slots marked that way. The panel registers itself
 * as a listener with the events manager, so OnHide or ResetData must run to drop those
 * registrations.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using DTO;
using GameDTO;
using soccer;
using DALTETEC.Math;

/// <summary>
/// Implements ISpecialEventStateListener so the special-events manager can hand back cup artwork
/// through OnEventRamDataLoaded for requests made with this panel as the listener.
/// </summary>
public class UIUserDataHeader : MonoBehaviour, ISpecialEventStateListener
{
    /// <summary>
    /// May be left unassigned; every use checks for null. It is disabled while the enlarged avatar
    /// is opening and enabled again on close and in ResetData.
    /// </summary>
    public UnityEngine.UI.Button closePanelButton;

    [Header("User Section")]
    public Image avatarImage;
    public GameObject flagRoot;
    public Image userFlag;
    public Text tfName;
    public Text tfLevel;
    public RectTransform userImageRoot;
    public Image officialKitImage;
    public Text tfUserId;
    /// <summary>
    /// Both loading objects are spun in Update while they are active. They are hidden once cups or
    /// the avatar are ready.
    /// </summary>
    public GameObject loadingEventCups;
    public GameObject loadingAvatar;
    /// <summary>
    /// Length in seconds of AnimateCupFadeIn, during which the alpha of cupCanvasGroup is eased
    /// from 1 down to 0.
    /// </summary>
    public float timeToCupFadeIn = 1f;
    /// <summary>
    /// Filled in SetupExpBar from the local player's xp, not from the user being shown.
    /// </summary>
    public Image expBar;

    /// <summary>
    /// Shown only when an avatar sprite is available and CanShowZoom allows zoom for this user.
    /// </summary>
    public GameObject btZoom;

    [Header("Cup Section")]
    public GameObject noCupsRoot;
    public LocalizedText noCupsText;
    public GameObject scrollerRoot;
    /// <summary>
    /// Gradient at the right edge of the cup row. It is shown only when there are more cups than
    /// the slider can display, and it slides together with the count text.
    /// </summary>
    public GameObject rightShadow;

    /// <summary>
    /// Indexed by cup quantity minus one, clamped to the array bounds: quantity 3 picks index 2 and
    /// quantity 1 picks index 0. The array needs at least one entry, or the clamp yields -1.
    /// </summary>
    public Color[] badgeColors;


    /// <summary>
    /// Shows the overflow count, such as "+3", when the cups do not all fit in view.
    /// </summary>
    public LocalizedText cupsCountText;
    public GameObject cupInformationRoot;
    public CanvasGroup cupCanvasGroup;

    [Header("User Zoomed Image Section")]
    public GameObject zoomedImageRoot;
    public RectTransform zoomedImageContent;
    public Image zoomedImage;
    /// <summary>
    /// Mask around the zoomed image. It grows to 1.7 times its size on zoom-in and is divided by
    /// 1.7 on zoom-out.
    /// </summary>
    public RectTransform iconMask;

    public CanvasGroup closeButtonCanvasGroup;
    public CanvasGroup bgClickableCanvasGroup;

    /// <summary>
    /// Read from the "otherZoomType" configuration value by an int cast, so the order matters: 0 is
    /// everybody, 1 is friends and 2 is nobody.
    /// </summary>
    private enum ZoomFor
    {
        everybody,
        friends,
        nobody,
    }

    [Header("Cup Information Popup Section")]
    public LocalizedText tfEventName;
    public Image eventImage;
    public LocalizedText tfWonTheCup;
    public Image descriptionBgImage;
    public Animator CupPopupAnimator;
    /// <summary>
    /// Hash of the popup animator state that Update compares against the current state before it
    /// hides cupInformationRoot.
    /// </summary>
    private static int pageExitId = Animator.StringToHash("Base Layer.PopupStart");

    /// <summary>
    /// URL of the most recent avatar request. The async callbacks compare against it so that
    /// replies for an earlier FillData are ignored. Because zooming replaces it with the large URL,
    /// a small-avatar reply arriving after a zoom is ignored too.
    /// </summary>
    private string avatarUrl;
    private UISliderComponent scrollerController;

    private RectTransform cupsCountRT;
    private RectTransform gradientRT;
    /// <summary>
    /// Captured once in Awake. ResetData restores both positions, and the count text animations use
    /// them as their targets.
    /// </summary>
    private Vector2 cupCountOriginalPosition;
    private Vector2 gradientOriginalPosition;
    /// <summary>
    /// Track the state of the count text: cntTextIsOut means it has slid off, and animatingOut and
    /// animatingIn guard against starting overlapping coroutines.
    /// </summary>
    private bool cntTextIsOut;
    private bool animatingOut;
    private bool animatingIn;
    /// <summary>
    /// Set while a zoom coroutine runs. New zoom-in or zoom-out requests are not animated while it
    /// is true.
    /// </summary>
    private bool animatingZoomed;
    private bool closingCupInfo;

    private Vector3 zoomedImageStartPosition;
    /// <summary>
    /// Used in the rich-text size tag on the id line, giving "&lt;size=32&gt; id:
    /// ...&lt;/size&gt;".
    /// </summary>
    private string sizeInfo = "32";

    private user_data userData;

    private string userIdForImage;

    private float cupsCountAnimDuration = 0.3f;
    /// <summary>
    /// The count text is shown again when the slider's x position is within plus or minus 10 units
    /// of its origin.
    /// </summary>
    private float cupCountDisappearThreshold = 10f;

    private bool isGuest;

    private float zoomedImageAnimDuration = 0.25f;
    private float closeButtonzoomedImageAnimDuration = 0.1f;

    private bool zoomedImageOpen;
    private CanvasGroup zoomedImageCanvasGroup;

    public bool ZoomedImageOpen { get { return zoomedImageOpen; } }

    /// <summary>
    /// Number of cups that will appear in the slider. It starts as the filtered count and goes down
    /// for cups with no event description or whose first artwork load failed.
    /// </summary>
    private int receivedCupsCount;
    private bool cupPresentationOpen;

    private List<product_info> allReceivedCups;

    /// <summary>
    /// With both constants at 1, every slot holds one cup, and only the first slot gets its artwork
    /// before the slider is first filled.
    /// </summary>
    private bool waitingFirstIteration = true;
    private const int FIRST_ITERATION_AMOUNT = 1;
    private const int MAX_ELEMENTS_PER_TUPLE = 1;

    /// <summary>
    /// Refreshed from configuration in every ResetData.
    /// </summary>
    private ZoomFor currentZoomIsFor = ZoomFor.nobody;

    /// <summary>
    /// Set by OnElementIsOut when some slot can release its artwork, and consumed in Update.
    /// </summary>
    private bool removeFlag;

    /// <summary>
    /// Count of first-batch artwork answers still outstanding. When it reaches zero, FillCupEvent
    /// runs.
    /// </summary>
    private int remainingForFirstIteration;

    /// <summary>
    /// One slot of cups held as parallel lists indexed from 0 to count-1. Because the struct is a
    /// value type, changes to count or canBeDeallocated must be written back into elementsTuple.
    /// Edits to list elements, such as isOut[i], land in place because the lists are shared
    /// references.
    /// </summary>
    private struct SliderElementTuple
    {
        public List<int> ids;
        public List<bool> isOut;
        public List<SpecialEventDataSO> eventDataSo;
        public List<int> quantities;
        public int count;
        /// <summary>
        /// True once every cup in the slot has scrolled out; Update then drops its artwork and
        /// unregisters the ids.
        /// </summary>
        public bool canBeDeallocated;

        public SliderElementTuple(List<int> ids, List<bool> isOut, List<SpecialEventDataSO> eventDataSo, List<int> quantities, int count, bool canBeDeallocated = false)
        {
            this.ids = ids;
            this.eventDataSo = eventDataSo;
            this.isOut = isOut;
            this.count = count;
            this.canBeDeallocated = canBeDeallocated;
            this.quantities = quantities;
        }
    }

    private List<SliderElementTuple> elementsTuple;
    /// <summary>
    /// Ids requested after the first batch whose artwork should still update the slider logo when
    /// it arrives. Ids are removed when their cup scrolls out, so a late answer for them is
    /// ignored.
    /// </summary>
    private List<int> elementsWaitingForResponse;

    /// <summary>
    /// Zoom-in start time and flag. Update uses them to make the close controls interactable once
    /// the full zoom duration has passed.
    /// </summary>
    private float openAnimationStartTime;
    private bool openAnimationFlag;


    /// <summary>
    /// Cleared in OnDestroy so that avatar callbacks arriving after destruction return without
    /// touching the UI.
    /// </summary>
    private bool isAlive;

    /// <summary>
    /// Caches components and subscribes to the slider's move, click, out and in events. The zoomed
    /// content's world position as placed in the scene becomes the target of every zoom-in.
    /// </summary>
    void Awake()
    {
        isAlive = true;

        cupsCountRT = cupsCountText.GetComponent<RectTransform>();
        gradientRT = rightShadow.GetComponent<RectTransform>();

        scrollerController = scrollerRoot.GetComponent<UISliderComponent>();
        scrollerController.SliderMovedListeners += OnScrollerMoved;
        scrollerController.ElementClickedListeners += OnCupClicked;
        scrollerController.ElementIsOutListeners += OnElementIsOut;
        scrollerController.ElementIsInListeners += OnElementIsIn;

        zoomedImageStartPosition = this.zoomedImageContent.position;
        zoomedImageCanvasGroup = zoomedImageContent.GetComponent<CanvasGroup>();

        gradientOriginalPosition = gradientRT.anchoredPosition;
        cupCountOriginalPosition = cupsCountRT.anchoredPosition;
    }

    /// <summary>
    /// Refreshes the experience bar each time the panel is enabled.
    /// </summary>
    void OnEnable()
    {
        SetupExpBar();
    }

    /// <summary>
    /// Stops the slider's light animation, destroys its elements, closes any open cup presentation
    /// and unregisters this listener for every cup id. elementsTuple itself is kept here;
    /// ResetEventData empties it on the next fill.
    /// </summary>
    public void OnHide()
    {
        if (scrollerController)
        {
            scrollerController.StopLightAnimation();
            scrollerController.DestroyElements();
        }

        if (cupPresentationOpen)
        {
            UIRoot.Instance.RemoveCupPresentation(true);
        }

        if (elementsTuple != null)
        {
            for (int j = 0; j < elementsTuple.Count; j++)
            {
                for (int i = 0; i < elementsTuple[j].count; i++)
                {
                    Manager<SpecialEventsManager>.Get().RemoveEventRamData(elementsTuple[j].ids[i], this);
                }
            }
        }
    }

    /// <summary>
    /// Returns every widget to its loading or placeholder state. FillData calls this first, so the
    /// data of a previous user never shows through.
    /// </summary>
    public void ResetData()
    {
        if (loadingAvatar != null)
            loadingAvatar.SetActive(true);
        if (loadingEventCups != null)
            loadingEventCups.SetActive(true);

        avatarImage.sprite = Manager<UIData>.Get().DefaultAvatarSprite;
        officialKitImage.gameObject.SetActive(false);
        flagRoot.SetActive(false);
        zoomedImageContent.gameObject.SetActive(false);
        scrollerController.gameObject.SetActive(false);

        tfLevel.text = String.Empty;
        tfName.text = String.Empty;
        tfUserId.text = String.Empty;
        noCupsText.text = String.Empty;
        cupsCountText.gameObject.SetActive(false);

        noCupsRoot.SetActive(true);

        // The count text and gradient may have been moved by the slide animations, so they go back
        // to the positions captured in Awake.
        cupsCountText.GetComponent<RectTransform>().anchoredPosition = cupCountOriginalPosition;
        rightShadow.GetComponent<RectTransform>().anchoredPosition = gradientOriginalPosition;

        if (zoomedImageRoot)
        {
            zoomedImageRoot.SetActive(false);
        }

        zoomedImageContent.gameObject.SetActive(false);
        animatingZoomed = false;

        cupInformationRoot.SetActive(false);

        btZoom.SetActive(false);
        isGuest = false;

        if (closePanelButton != null)
        {
            closePanelButton.enabled = true;
        }

        cntTextIsOut = false;
        animatingOut = false;
        animatingIn = false;

        ResetEventData();

        // The zoom mode is read from configuration on every reset, with 1 (friends) as the
        // default.
        currentZoomIsFor = (ZoomFor)ConfigurationManager.Instance.GetGeneralParameter("otherZoomType", 1);
    }

    /// <summary>
    /// This methods owns the responsability to remove any reference from the events manager that singned interest to on this panel.
    /// </summary>
    private void ResetEventData()
    {
        // Each id is unregistered before the list is cleared; otherwise the manager would keep
        // calling back with artwork for slots that no longer exist.
        if (elementsTuple != null)
        {
            for (int j = 0; j < elementsTuple.Count; j++)
            {
                for (int i = 0; i < elementsTuple[j].count; i++)
                {
                    Manager<SpecialEventsManager>.Get().RemoveEventRamData(elementsTuple[j].ids[i], this);
                }
            }
            elementsTuple.Clear();
        }        
    }

    /// <summary>
    /// Fills the panel for one user. profileImageSize chooses the avatar resolution, the avatar may
    /// arrive later through the cache callbacks, and the cups are built at the end.
    /// </summary>
    public void FillData(user_data userData, string userIdForImage, ServerConnection.AvatarUrlSizeTier profileImageSize)
    {
        ResetData();

        this.userData = userData;
        this.userIdForImage = userIdForImage;

        zoomedImageOpen = false;

        int currentRevision;

        string category = SpriteCacheManager.TEMPORARY_CATEGORY;

        // The revision number returned here is passed to the sprite cache together with the URL.
        avatarUrl = ServerConnection.Instance.GetAvatarUrl(userIdForImage, out currentRevision, profileImageSize);

        // Guests, recognised by the display-name prefix, get the default avatar URL in the
        // permanent cache category. isGuest also hides the zoom button in the everybody and
        // friends modes.
        if (userData.display_name.StartsWith(ServerConnection.Instance.guestPrefix))
        {
            isGuest = true;
            avatarUrl = ServerConnection.Instance.GetDefaultAvatarUrl();
            category = SpriteCacheManager.PERMANENT_CATEGORY;
        }
        // The local player's own avatar is cached permanently; other users' avatars go to the
        // temporary category.
        if (userData.user_id.Equals(PlayerData.Instance.userData.id))
        {
            category = SpriteCacheManager.PERMANENT_CATEGORY;
        }

        Sprite avatarSprite = SpriteCacheManager.Instance.GetSpriteFromCache(avatarUrl, category, currentRevision,
            OnAvatarReceived, OnAvatarFailedReceived);

        // When the cache has no sprite yet, the default avatar stands in and the zoom button stays
        // hidden until OnAvatarReceived delivers the sprite.
        if (!avatarSprite)
        {
            avatarImage.sprite = Manager<UIData>.Get().DefaultAvatarSprite;
            btZoom.SetActive(false);
        }
        else
        {
            avatarImage.sprite = avatarSprite;
            btZoom.SetActive(CanShowZoom(userData.user_id));
        }

        flagRoot.SetActive(true);
        userFlag.sprite = Manager<UIData>.Get().GetCountryFlagSprite(userData.country_code);
        // The shown level comes from LevelPerceptionManager, given the user id and the raw level,
        // and is not userData.level itself.
        int userLevel = Manager<LevelPerceptionManager>.Get().GetVisiblePlayerLevel(userData.user_id, userData.level);
        tfLevel.text = userLevel.ToString();

        string displayName = userData.display_name;
        // Only non-guest names are cut at the configured characters; guest names are shown
        // unchanged.
        if (!userData.display_name.StartsWith(ServerConnection.Instance.guestPrefix))
        {
            string usernameLimitCharacters = ConfigurationManager.Instance.GetUsernameLimitCharacters();
            displayName = GameUtils.GetSubstringBeforeLastOcurrenceOf(displayName, usernameLimitCharacters);
        }
        // For example, user id 12345 renders as "<size=32> id: 12345</size>".
        tfUserId.text = "<size=" + sizeInfo + "> id: " + userData.user_id + "</size>";
        tfName.text = displayName;

        InitializeCups(userData.cups);

    }

    /// <summary>
    /// Builds the ordered cup list, gives each cup with a known event its own slot, and requests
    /// artwork for the first slot only. For example, cups {id 5 q1, id 9 q3, id 7 q3, id 2 q2}
    /// become the order 9, 7, 2, 5.
    /// </summary>
    private void InitializeCups(System.Collections.Generic.List<product_info> cupsInfo)
    {

        allReceivedCups = new List<product_info>();

        // Cups are ordered by tier, highest quantity first (3, then 2, then 1), and by descending
        // id within a tier. Cups with any other quantity or null entries are dropped, and are not
        // counted.
        InsertByColor(allReceivedCups, cupsInfo, 3);
        InsertByColor(allReceivedCups, cupsInfo, 2);
        InsertByColor(allReceivedCups, cupsInfo, 1);

        // Starts from the filtered count; the steps below lower it for cups the events manager
        // cannot map.
        receivedCupsCount = allReceivedCups.Count;

        // The lists are reused between fills and only emptied, so references held from earlier
        // calls see the new contents.
        if (elementsTuple == null)
        {
            elementsTuple = new List<SliderElementTuple>();
        }
        else
        {
            elementsTuple.Clear();
        }

        if (elementsWaitingForResponse == null)
        {
            elementsWaitingForResponse = new List<int>();
        }
        else
        {
            elementsWaitingForResponse.Clear();
        }

        for (int k = 0; k < allReceivedCups.Count; k++)
        {
            SpecialEventDescription eventDescription = Manager<SpecialEventsManager>.Get().GetEventFromCupItemId(allReceivedCups[k].id);
            if (eventDescription == null)
            {
                receivedCupsCount--;
                allReceivedCups.RemoveAt(k);
            }
        }

        // Becomes 0 when there are no cups. Then nothing is awaited, and FillCupEvent is called
        // directly below.
        int amountPerTuple = Mathf.Min(receivedCupsCount, FIRST_ITERATION_AMOUNT);
        waitingFirstIteration = true;
        remainingForFirstIteration = amountPerTuple;
        // Each cup with an event description gets a slot keyed by the event id, not the cup item
        // id. Only index 0 starts in view, so isOut is false for it and true for every later cup.
        for (int i = 0; i < allReceivedCups.Count; i++)
        {
            SpecialEventDescription eventDescription =
            Manager<SpecialEventsManager>.Get().GetEventFromCupItemId(allReceivedCups[i].id);
            if (eventDescription == null)
            {
                receivedCupsCount--;
            }
            else
            {
                InsertEmptyTuple(eventDescription.id, i >= amountPerTuple, allReceivedCups[i].quantity);
            }
        }

        // With no cups, no artwork answer will ever arrive, so the empty state is drawn at once.
        if (receivedCupsCount == 0)
        {
            FillCupEvent();
        }

        // limit is max(1, 1) = 1, so only the first slot asks for artwork now. The rest are loaded
        // by OnElementIsIn as they scroll into view.
        for (int j = 0, limit = Mathf.Max(FIRST_ITERATION_AMOUNT, MAX_ELEMENTS_PER_TUPLE); j < limit; j++)
        {
            if (j < elementsTuple.Count)
            {
                RequestCupSO(elementsTuple[j]);
            }
        }
    }

    /// <summary>
    /// Asks the events manager for each id's artwork, passing this panel as the listener. Data
    /// already in RAM is delivered at once through AddCupToList. Other states wait for
    /// OnEventRamDataLoaded. Outside the first batch, ids are added to elementsWaitingForResponse
    /// so their later answers are accepted.
    /// </summary>
    private void RequestCupSO(SliderElementTuple elementTuple)
    {
        for (int i = 0; i < elementTuple.count; i++)
        {
            int key = elementTuple.ids[i];
            var soData = Manager<SpecialEventsManager>.Get().GetEventRamData(key, this);
            switch (soData.dataState)
            {
                // An error leaves the slot's artwork null; in the first batch it still counts as
                // answered, and FillCupEvent then drops that cup from the count.
                case SpecialEventsManager.RamDataResponse<SpecialEventDataSO>.DataState.Error:
                    if (waitingFirstIteration)
                    {
                        AddCupToList(key, null);
                    }
                    break;
                // Data already in memory: the id is recorded as waiting first, so the AddCupToList
                // call right after accepts it outside the first batch as well.
                case SpecialEventsManager.RamDataResponse < SpecialEventDataSO>.DataState.InRam:
                        if (!waitingFirstIteration && !elementsWaitingForResponse.Contains(key))
                        {
                            elementsWaitingForResponse.Add(key);
                        }
                        AddCupToList(key, soData.data);
                    break;
                // Still loading: in the first batch the callback is counted in AddCupToList; later
                // the id must be listed as waiting, or the answer would be dropped.
                default:
                    if (!waitingFirstIteration && !elementsWaitingForResponse.Contains(key))
                    {
                        elementsWaitingForResponse.Add(key);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Works in two phases. During the first batch it stores each answer, counts down
    /// remainingForFirstIteration, and fills the slider when the count reaches zero. Afterwards it
    /// accepts only ids still in elementsWaitingForResponse, which cups that scrolled out have
    /// left, then stores the artwork and pushes its logo to the slider.
    /// </summary>
    private void AddCupToList(int eventID, SpecialEventDataSO data)
    {
        if (waitingFirstIteration)
        {
            remainingForFirstIteration--;
            SetSOForEvent(eventID, data);
            if (remainingForFirstIteration <= 0)
            {
                waitingFirstIteration = false;
                FillCupEvent();
            }
        }
        else if (elementsWaitingForResponse.Contains(eventID))
        {
            SetSOForEvent(eventID, data);
            scrollerController.SetLogoForElement(eventID, data.Logo);
        }
    }

    /// <summary>
    /// Draws the cup row from elementsTuple. For example, with 8 cups and 5 visible, the count text
    /// reads "+3" and horizontal scrolling is turned on; with 4 cups, the count text and gradient
    /// are hidden and scrolling is off.
    /// </summary>
    private void FillCupEvent()
    {

        if (loadingEventCups != null)
            loadingEventCups.SetActive(false);

        int totalCupsCount = receivedCupsCount;

        if (totalCupsCount == 0)
        {
            noCupsRoot.SetActive(true);
            // The "no cups" message is shown only on the local player's own profile; for other
            // users the text stays empty from ResetData.
            if (userData.user_id == PlayerData.Instance.userData.id)
            {
                noCupsText.text = LocalizationManager.Instance.GetLocaleString("no_events_cup_info");
            }
            cupsCountText.gameObject.SetActive(false);
            scrollerController.gameObject.SetActive(false);
            rightShadow.SetActive(false);
        }
        else
        {
            noCupsRoot.SetActive(false);
            cupsCountText.gameObject.SetActive(true);
            scrollerController.gameObject.SetActive(true);
            rightShadow.SetActive(true);

            if (totalCupsCount <= scrollerController.GetMaxVisibleElements())
            {
                rightShadow.SetActive(false);
                cupsCountText.gameObject.SetActive(false);

                scrollerController.SetHorizontalScroll(false);
            }
            else
            {
                rightShadow.SetActive(true);
                cupsCountText.gameObject.SetActive(true);
                cupsCountText.text = "+" + (totalCupsCount - scrollerController.GetMaxVisibleElements());

                scrollerController.SetHorizontalScroll(true);
            }
          
            List<UISliderElementContent> contentList = new List<UISliderElementContent>();

            int count = Mathf.Max(FIRST_ITERATION_AMOUNT, MAX_ELEMENTS_PER_TUPLE);
            // Loaded slots: cups whose first artwork failed are left out and deducted from the
            // total passed to Populate.
            for (int j = 0; j < count; j++)
            {
                if (j < elementsTuple.Count)
                {
                    for (int i = 0; i < elementsTuple[j].count; i++)
                    {
                        // Quantity 2 picks badgeColors[1]; any value outside 1 to Length is
                        // clamped to the first or last color.
                        Color elementColor = badgeColors[Mathf.Clamp(elementsTuple[j].quantities[i] - 1, 0, badgeColors.Length - 1)];
                        if (elementsTuple[j].eventDataSo[i] == null)
                        {
                            receivedCupsCount--;
                        }
                        else
                        {
                            // The last argument flags cups of quantity 3, the top tier in the
                            // ordering.
                            UISliderElementContent element = new UISliderElementContent(elementsTuple[j].eventDataSo[i].Logo, elementsTuple[j].ids[i],
                                elementColor, elementsTuple[j].quantities[i] == 3);
                            contentList.Add(element);
                        }
                    }
                }
            }

            // Populate gets the total cup count, not only the loaded entries, so the slider can
            // size for the whole row.
            scrollerController.Populate(contentList, receivedCupsCount);


            contentList.Clear();
            // Every remaining slot is appended with a null logo as a placeholder; its artwork is
            // requested when OnElementIsIn reports it in view.
            for (int j = count; j < elementsTuple.Count; j++)
            {
                if (j < elementsTuple.Count)
                {
                    for (int i = 0; i < elementsTuple[j].count; i++)
                    {
                        Color elementColor = badgeColors[Mathf.Clamp(elementsTuple[j].quantities[i] - 1, 0, badgeColors.Length - 1)];
                        UISliderElementContent element = new UISliderElementContent(null, elementsTuple[j].ids[i], elementColor,
                            elementsTuple[j].quantities[i] == 3);
                        contentList.Add(element);
                    }
                }
            }

            scrollerController.AddElements(contentList);

            // The fade coroutine turns scrolling back to the setting chosen above once it ends.
            StartCoroutine(AnimateCupFadeIn());
            scrollerController.StartLightAnimation(); 
        }

    }

    public void PrintInfo()
    {
        for (int j = 0; j < elementsTuple.Count; j++)
        {
            SliderElementTuple tuple = elementsTuple[j];
            for (int i = 0; i < tuple.count; i++)
            {
            }
        }
    }

    /// <summary>
    /// Used to know what element, using the idea of tuples (imagining that is an horizontal row) we should take acction on.
    /// If tuple dont have a spot free we create one.
    /// </summary>
    /// <param name="eventId">Desire element id</param>
    private void InsertEmptyTuple(int eventId, bool isOut, int quantity)
    {
        // The first call creates the initial slot.
        if (elementsTuple.Count <= 0)
        {
            elementsTuple.Add(new SliderElementTuple(new List<int>(), new List<bool>(), new List<SpecialEventDataSO>(),new List<int>(), 0));
        }

        // When the last slot is full, a new one is appended. With MAX_ELEMENTS_PER_TUPLE at 1,
        // every cup after the first opens its own slot.
        SliderElementTuple currentTuple = elementsTuple[elementsTuple.Count - 1];
        if (currentTuple.count == MAX_ELEMENTS_PER_TUPLE)
        {
            elementsTuple.Add(new SliderElementTuple(new List<int>(), new List<bool>(), new List<SpecialEventDataSO>(), new List<int>(), 0));
            currentTuple = elementsTuple[elementsTuple.Count - 1];
        }
        currentTuple.ids.Add(eventId);
        currentTuple.isOut.Add(isOut);
        currentTuple.quantities.Add(quantity);
        currentTuple.eventDataSo.Add(null);
        currentTuple.count++;
        // Writes the copy back so that the incremented count is kept; the list additions were
        // already visible through the shared references.
        elementsTuple[elementsTuple.Count - 1] = currentTuple;
    }

    /// <summary>
    /// Stores artwork for the first slot entry with a matching id. Non-null artwork also marks the
    /// entry as in view, so Update will not release it. A null, as from a failed load, leaves the
    /// flag unchanged.
    /// </summary>
    private void SetSOForEvent(int eventId, SpecialEventDataSO so)
    {
        for (int j = 0; j < elementsTuple.Count; j++)
        {
            for (int i = 0; i < elementsTuple[j].count; i++)
            {
                if (elementsTuple[j].ids[i] == eventId)
                {
                    SliderElementTuple tuple = elementsTuple[j];
                    tuple.eventDataSo[i] = so;
                    if (so != null)
                    {
                        tuple.isOut[i] = false; //Since wee have content, we change display status
                    }
                    elementsTuple[j] = tuple;
                    return;
                }
            }
        }
    }

    #region User zoom

    /// <summary>
    /// Opens the enlarged avatar. It requests the large-size URL and stores it as avatarUrl so the
    /// zoom callbacks match it. Until the large sprite arrives, the small sprite already on screen
    /// is shown.
    /// </summary>
    public void Signal_OnZoomReleased()
    {
        if (!UIRoot.IsInputValid)
        {
            return;
        }

        if (!UIRoot.InputsEnabled)
        {
            return;
        }

        int currentRevision;

        GameAudioManager.Instance.PlaySound("click", false);

        zoomedImageOpen = true;

        avatarUrl = ServerConnection.Instance.GetAvatarUrl(userIdForImage, out currentRevision, ServerConnection.AvatarUrlSizeTier.Large);

        string category = SpriteCacheManager.TEMPORARY_CATEGORY;

        if (userData.user_id.Equals(PlayerData.Instance.userData.id))
        {
            category = SpriteCacheManager.PERMANENT_CATEGORY;
        }

        Sprite avatarSprite = SpriteCacheManager.Instance.GetSpriteFromCache(avatarUrl, category, currentRevision, OnZoomedAvatarReceived, OnZoomedAvatarFailedReceived);

        if (!avatarSprite)
        {
            zoomedImage.sprite = this.avatarImage.sprite;
        }
        else
        {
            zoomedImage.sprite = avatarSprite;
        }

        // A press during a running zoom animation changes the sprite but starts no second
        // animation.
        if (!animatingZoomed)
        {
            StartCoroutine(AnimateZoomedImageIn());
        }
    }

    /// <summary>
    /// Closes the enlarged avatar. The panel's close button is enabled again right away, before the
    /// zoom-out animation runs.
    /// </summary>
    public void Signal_OnZoomObjectClosed()
    {
        if (closePanelButton != null)
        {
            closePanelButton.enabled = true;
        }

        zoomedImageOpen = false;
        GameAudioManager.Instance.PlaySound("click", false);

        if (!animatingZoomed)
        {
            StartCoroutine(AnimateZoomedImageOut());
        }
    }

    #endregion

    /// <summary>
    /// The events manager calls this when requested artwork finishes loading; it follows the same
    /// first-batch and waiting-list rules as an immediate answer.
    /// </summary>
    public void OnEventRamDataLoaded(int eventId, SpecialEventDataSO scriptableObject)
    {
        AddCupToList(eventId, scriptableObject);
    }

    public void OnCupRamDataLoaded(SpecialEventCupSO scriptableObject)
    {
    }

    /// <summary>
    /// Applies the cached avatar once it arrives. Replies after destruction or for a URL other than
    /// the latest request are ignored.
    /// </summary>
    private void OnAvatarReceived(Sprite avatarSprite, string requestedUrl)
    {
        if (!isAlive)
        {
            return;
        }

        if (this.avatarUrl != requestedUrl)
        {
            return;
        }

        btZoom.SetActive(CanShowZoom(userData.user_id));

        avatarImage.sprite = avatarSprite;
        avatarImage.gameObject.SetActive(true);
        if (loadingAvatar != null)
            loadingAvatar.SetActive(false);

    }

    /// <summary>
    /// Swaps in the large avatar for the zoom view, using the same destruction and URL guards.
    /// </summary>
    private void OnZoomedAvatarReceived(Sprite avatarSprite, string requestedUrl)
    {
        if (!isAlive)
        {
            return;
        }

        if (this.avatarUrl != requestedUrl)
        {
            return;
        }
        zoomedImage.sprite = avatarSprite;
    }

    /// <summary>
    /// On failure the zoom view keeps showing the small avatar sprite it already has.
    /// </summary>
    private void OnZoomedAvatarFailedReceived(string requestedUrl)
    {
        if (!isAlive)
        {
            return;
        }

        if (this.avatarUrl != requestedUrl)
        {
            return;
        }
    }

    /// <summary>
    /// Falls back to the default avatar and hides the spinner; the zoom button stays hidden.
    /// </summary>
    private void OnAvatarFailedReceived(string requestedUrl)
    {
        if (!isAlive)
        {
            return;
        }

        if (this.avatarUrl != requestedUrl)
        {
            return;
        }

       avatarImage.sprite = Manager<UIData>.Get().DefaultAvatarSprite;
       avatarImage.gameObject.SetActive(true);
        if (loadingAvatar != null)
            loadingAvatar.SetActive(false);
    }

    #region Animations

    /// <summary>
    /// Eases the alpha of cupCanvasGroup from 1 to 0 while horizontal scrolling is held off. It
    /// then snaps the alpha to 0, makes the group interactable, allows the slider to update and
    /// restores the scroll setting that FillCupEvent chose.
    /// </summary>
    IEnumerator AnimateCupFadeIn()
    {
        float time = 0f;
        float startAlpha = 1f;
        float finalAlpha = 0f;

        cupCanvasGroup.alpha = startAlpha;

        bool horizontal = scrollerController.GetHorizontalScroll();

        scrollerController.SetHorizontalScroll(false);

        while (time <= timeToCupFadeIn)
        {
            cupCanvasGroup.alpha = DALTETECEasing.EaseInCubic(time, startAlpha, finalAlpha - startAlpha, timeToCupFadeIn);
            time += Time.deltaTime;
            yield return null;
        }

        cupCanvasGroup.interactable = true;
        cupCanvasGroup.alpha = finalAlpha;
        scrollerController.canBeUpdated = true;

        scrollerController.SetHorizontalScroll(horizontal);
    }

    /// <summary>
    /// Grows the zoomed avatar out of the small one. The content starts over userImageRoot, scaled
    /// by the ratio of the small avatar's size to the zoomed image's size; for example, 100 over
    /// 400 gives 0.25. Over zoomedImageAnimDuration it moves to its home position at scale 1. The
    /// close button then fades in over closeButtonzoomedImageAnimDuration.
    /// </summary>
    IEnumerator AnimateZoomedImageIn()
    {
        openAnimationStartTime = Time.time;
        openAnimationFlag = true;

        zoomedImageRoot.SetActive(true);
        zoomedImageContent.gameObject.SetActive(true);

        if (closePanelButton != null)
        {
            closePanelButton.enabled = false;
        }

        closeButtonCanvasGroup.interactable = false;
        closeButtonCanvasGroup.alpha = 0f;

        bgClickableCanvasGroup.interactable = false;
        bgClickableCanvasGroup.alpha = 0f;

        zoomedImageCanvasGroup.alpha = 0f;

        Vector3 startPosition = zoomedImageStartPosition;

        float time = 0f;
        zoomedImageContent.position = this.userImageRoot.position;

        float ratioWidth = (userImageRoot.rect.width * userImageRoot.localScale.x) / zoomedImage.rectTransform.rect.width;
        float ratioHeight = (userImageRoot.rect.height * userImageRoot.localScale.y) / zoomedImage.rectTransform.rect.height;

        zoomedImageContent.localScale = new Vector3(ratioWidth, ratioHeight, 1f);

        float maskFinalWidth = iconMask.rect.width * 1.7f;
        float maskFinalHeight = iconMask.rect.height * 1.7f;
        float maskInitialWidth = iconMask.rect.width;
        float maskInitialHeight = iconMask.rect.height;

        animatingZoomed = true;
        while (time < zoomedImageAnimDuration)
        {
            // The image alpha is eased only in the first 5% of the duration and is forced to 1
            // after that.
            if (time / zoomedImageAnimDuration <= 0.05f)
            {
                zoomedImageCanvasGroup.alpha = DALTETECEasing.EaseInQuad(time, 0f, 1f, 0.05f);
            }
            else if (zoomedImageCanvasGroup.alpha != 1f)
            {
                zoomedImageCanvasGroup.alpha = 1f;
            }

            // x eases in and y eases out, so the image travels on a curve rather than a straight
            // line.
            float newX = DALTETECEasing.EaseInQuad(time, userImageRoot.position.x, startPosition.x - userImageRoot.position.x, zoomedImageAnimDuration);
            float newY = DALTETECEasing.EaseOutQuad(time, userImageRoot.position.y, startPosition.y - userImageRoot.position.y, zoomedImageAnimDuration);
            zoomedImageContent.position = new Vector3(newX, newY, zoomedImageContent.position.z);

            float newScaleX = DALTETECEasing.EaseInQuad(time, ratioWidth, 1f - ratioWidth, zoomedImageAnimDuration);
            float newScaleY = DALTETECEasing.EaseInQuad(time, ratioHeight, 1f - ratioHeight, zoomedImageAnimDuration);
            zoomedImageContent.localScale = new Vector3(newScaleX, newScaleY, 1f);

            float newMaskWidth = DALTETECEasing.EaseInQuad(time, maskInitialWidth, (maskFinalWidth - maskInitialWidth), zoomedImageAnimDuration);
            float newMaskHeight = DALTETECEasing.EaseInQuad(time, maskInitialHeight, (maskFinalHeight - maskInitialHeight), zoomedImageAnimDuration);
            iconMask.sizeDelta = new Vector2(newMaskWidth, newMaskHeight);

            // The background fades in only during the second half: the elapsed fraction minus 0.5
            // runs against a 0.5 span.
            if (time / zoomedImageAnimDuration >= 0.5f)
            {
                bgClickableCanvasGroup.alpha = DALTETECEasing.EaseOutQuad((time / zoomedImageAnimDuration) - 0.5f, 0f, 1f, 0.5f);
            }

            time += Time.deltaTime;
            yield return null;
        }

        // The loop stops on whichever frame passes the duration, so the end values are snapped
        // exactly.
        zoomedImageCanvasGroup.alpha = 1f;
        zoomedImageContent.position = zoomedImageStartPosition;

        zoomedImageContent.localScale = new Vector3(1f, 1f, 1f);
        iconMask.sizeDelta = new Vector2(maskFinalWidth, maskFinalHeight);

        time = 0f;
        while (time < closeButtonzoomedImageAnimDuration)
        {
            closeButtonCanvasGroup.alpha = DALTETECEasing.EaseOutQuad(time, 0f, 1f, closeButtonzoomedImageAnimDuration);
            time += Time.deltaTime;
            yield return null;
        }

        closeButtonCanvasGroup.alpha = 1f;
        closeButtonCanvasGroup.interactable = true;
        bgClickableCanvasGroup.interactable = true;
        bgClickableCanvasGroup.alpha = 1f;

        // Waits one more frame before allowing another zoom request.
        yield return null;
        animatingZoomed = false;

       
    }

    

    /// <summary>
    /// Reverses the zoom. The close button fades out first, then the image returns to the small
    /// avatar's position and scale while the mask shrinks by 1.7 and the image fades in the last
    /// quarter. Finally the zoom objects are hidden and the panel's close button is enabled.
    /// </summary>
    IEnumerator AnimateZoomedImageOut()
    {
        closeButtonCanvasGroup.interactable = false;
        bgClickableCanvasGroup.interactable = false;

        animatingZoomed = true;

        float time = 0f;
        Vector3 startPosition = zoomedImageStartPosition;
        Vector3 startScale = zoomedImageContent.localScale;

        float ratioWidth = (userImageRoot.rect.width * userImageRoot.localScale.x) / zoomedImage.rectTransform.rect.width;
        float ratioHeight = (userImageRoot.rect.height * userImageRoot.localScale.y) / zoomedImage.rectTransform.rect.height;

        float maskStartWidth = iconMask.rect.width;
        float maskStartHeight = iconMask.rect.height;

        float maskFinalWidth = iconMask.rect.width / 1.7f;
        float maskFinalHeight = iconMask.rect.height / 1.7f;

        while (time < closeButtonzoomedImageAnimDuration)
        {
            closeButtonCanvasGroup.alpha = DALTETECEasing.EaseOutQuad(time, 1f, -1f, closeButtonzoomedImageAnimDuration);
            time += Time.deltaTime;
            yield return null;
        }

        closeButtonCanvasGroup.alpha = 0f;
        bgClickableCanvasGroup.alpha = 0f;

        time = 0f;
        while (time < zoomedImageAnimDuration)
        {
            float newX = DALTETECEasing.EaseOutQuad(time, startPosition.x,
                (userImageRoot.position.x - startPosition.x),
                zoomedImageAnimDuration);

            float newY = DALTETECEasing.EaseInQuad(time, startPosition.y,
                    (userImageRoot.position.y - startPosition.y),
                    zoomedImageAnimDuration);

            zoomedImageContent.position = new Vector3(newX, newY, zoomedImageContent.position.z);

            float newScaleX = DALTETECEasing.EaseOutQuad(time, startScale.x,
                (ratioWidth - startScale.x), zoomedImageAnimDuration);
            float newScaleY = DALTETECEasing.EaseOutQuad(time, startScale.y,
                                (ratioHeight - startScale.y), zoomedImageAnimDuration);
            zoomedImageContent.localScale = new Vector3(newScaleX, newScaleY, 1f);

            float newMaskWidth = DALTETECEasing.EaseOutQuad(time, maskStartWidth, (maskFinalWidth - maskStartWidth), zoomedImageAnimDuration);
            float newMaskHeight = DALTETECEasing.EaseOutQuad(time, maskStartHeight, (maskFinalHeight - maskStartHeight), zoomedImageAnimDuration);
            iconMask.sizeDelta = new Vector2(newMaskWidth, newMaskHeight);

            // The fade runs in the final 25%: the elapsed fraction minus 0.75 over a 0.25 span.
            if (time / zoomedImageAnimDuration >= 0.75f)
            {
                zoomedImageCanvasGroup.alpha = DALTETECEasing.EaseOutQuad((time / zoomedImageAnimDuration) - 0.75f, 1f, -1f, 0.25f);
            }

            time += Time.deltaTime;
            yield return null;
        }

        zoomedImageCanvasGroup.alpha = 0f;
        zoomedImageContent.position = this.userImageRoot.position;
        zoomedImageContent.localScale = new Vector3(ratioWidth, ratioHeight, 1f);
        iconMask.sizeDelta = new Vector2(maskFinalWidth, maskFinalHeight);

        animatingZoomed = false;
        zoomedImageContent.gameObject.SetActive(false);

        zoomedImageRoot.SetActive(false);

        if (closePanelButton != null)
        {
            closePanelButton.enabled = true;
        }

        // The hidden content is parked back at its home position.
        zoomedImageContent.position = zoomedImageStartPosition;

        yield return null;
        
    }

    /// <summary>
    /// Slides the "+N" text and the gradient out to the right. It waits until Awake has captured
    /// nonzero original positions. The loop ends early if OnScrollerMoved clears animatingOut.
    /// </summary>
    IEnumerator AnimateTextOut()
    {
        while (gradientOriginalPosition == Vector2.zero)
        {
            yield return null;
        }

        animatingOut = true;
        cntTextIsOut = false;

        float t = 0f;

        while (animatingOut && t <= cupsCountAnimDuration)
        {
            // The text aims at its original x plus its own width, taking into account how far it
            // has already moved; the y position is forced to 0.
            cupsCountRT.anchoredPosition = new Vector2(DALTETECEasing.EaseInQuad(t, cupsCountRT.anchoredPosition.x, cupsCountRT.rect.width -
                (cupsCountRT.anchoredPosition.x - cupCountOriginalPosition.x), cupsCountAnimDuration), 0);

            gradientRT.anchoredPosition = new Vector2(DALTETECEasing.EaseInQuad(t, gradientRT.anchoredPosition.x, gradientRT.rect.height, cupsCountAnimDuration), 0);

            yield return null;
            t += Time.deltaTime;
        }

        // The gradient is snapped to its original x plus its rect height.
        gradientRT.anchoredPosition = new Vector2(gradientOriginalPosition.x + gradientRT.rect.height, 0);

        animatingOut = false;
        cntTextIsOut = true;
    }

    /// <summary>
    /// Slides the text and the gradient back to their original x positions, and stops early if
    /// animatingIn is cleared.
    /// </summary>
    IEnumerator AnimateTextIn()
    {
        while (gradientOriginalPosition == Vector2.zero)
        {
            yield return null;
        }

        animatingIn = true;

        float t = 0f;

        while (animatingIn && t <= cupsCountAnimDuration)
        {
            cupsCountRT.anchoredPosition = new Vector2(DALTETECEasing.EaseOutQuad(t, cupsCountRT.anchoredPosition.x, cupCountOriginalPosition.x -
                cupsCountRT.anchoredPosition.x, cupsCountAnimDuration), 0);

            gradientRT.anchoredPosition = new Vector2(DALTETECEasing.EaseOutQuad(t, gradientRT.anchoredPosition.x,
                gradientOriginalPosition.x - gradientRT.anchoredPosition.x, cupsCountAnimDuration), 0);

            yield return null;
            t += Time.deltaTime;
        }

        animatingIn = false;
        cntTextIsOut = false;
        gradientRT.anchoredPosition = new Vector2(gradientOriginalPosition.x, 0);
    }

    #endregion

    /// <summary>
    /// Decides whether the zoom button is shown. In everybody mode, any non-guest qualifies. In
    /// friends mode, a non-guest who is a friend or the local player qualifies. In nobody mode,
    /// only the local player's own profile qualifies.
    /// </summary>
    private bool CanShowZoom(string userId)
    {
        if(currentZoomIsFor == ZoomFor.everybody)
        {
            return !isGuest;
        }
        else if(currentZoomIsFor == ZoomFor.friends)
        {
            return !isGuest && (PlayWithFriendsManager.Instance.IsFriend(userId) || 
                userId == PlayerData.Instance.userData.id);
        }
        else
        {
            //nobody
            return userId == PlayerData.Instance.userData.id;
        }
    }

    /// <summary>
    /// For example, xp 250 with 1000 needed for the next level fills the bar to 0.25. Before the
    /// player data is ready, the bar is empty.
    /// </summary>
    private void SetupExpBar()
    {
        if (expBar == null)
            return;

        if (PlayerData.Instance.dataPlayerReady)
            expBar.fillAmount = (float)PlayerData.Instance.userData.xp / (float)ConfigurationManager.Instance.GetXPToNextLevel();
        else
            expBar.fillAmount = 0;
    }

    private void SetPlayerOfficialKitSprite(Sprite sprite)
    {
        officialKitImage.sprite = sprite;
    }

    /// <summary>
    /// Shows the local player's official kit for slot 2, using the sprite of the first equipped
    /// item in that kit.
    /// </summary>
    private void SetupLocalPlayerOfficialKitLogo()
    {
        PlayerCustomizationDataManager localPlayerCustomizationDataManager = Manager<PlayerCustomizationDataManager>.Get();
        if (localPlayerCustomizationDataManager.HasOfficialKit(2))
        {
            officialKitImage.gameObject.SetActive(true);
            List<int> equippedItemsIds = localPlayerCustomizationDataManager.GetOfficialKitEquippedItems(2);
            SetPlayerOfficialKitSprite(Manager<CharacterCustomizationManager>.Get().GetCustomizationItem(equippedItemsIds[0]).model.officialKitSprite);
        }
    }

    /// <summary>
    /// Appends the entries whose quantity equals colorQuantity, highest id first, and skips null
    /// entries. For input {id 4 q2, id 8 q2, id 6 q1} with colorQuantity 2, it appends 8 and then
    /// 4.
    /// </summary>
    private void InsertByColor(List<product_info> sliderFinalContent, List<product_info> inputList, int colorQuantity)
    {
        List<product_info> aux = new List<product_info>();
        for (int i = 0; i < inputList.Count; i++)
        {
            if (inputList[i] == null || inputList[i].quantity != colorQuantity)
            {
                continue;
            }
            aux.Add(inputList[i]);
        }
        if (aux.Count > 0)
        {
            aux = aux.OrderByDescending(x => x.id).ToList();
            for (int j = 0; j < aux.Count; j++)
            {
                sliderFinalContent.Add(aux[j]);
            }
        }
    }

    /// <summary>
    /// Uses the shown user's equipped items when there are any. Otherwise it falls back to the
    /// official kit in slot 2 held by the opponent customization manager.
    /// </summary>
    private void SetupPlayerOfficialKitLogo()
    {
        if (userData.equipped_items.Count > 0)
        {
            CustomizationItemData officialKitItemEquipped;
            if (IsOfficialKitEquipped(userData.equipped_items, out officialKitItemEquipped) && officialKitItemEquipped.model != null)
            {
                officialKitImage.gameObject.SetActive(true);
                SetPlayerOfficialKitSprite(officialKitItemEquipped.model.officialKitSprite);
            }
        }
        else if (Manager<OpponentCustomizationDataManager>.Get().HasOfficialKit(2))
        {
            officialKitImage.gameObject.SetActive(true);
            List<int> opponentKitIds = Manager<OpponentCustomizationDataManager>.Get().GetOfficialKitEquippedItems(2);
            SetPlayerOfficialKitSprite(Manager<CharacterCustomizationManager>.Get().GetCustomizationItem(opponentKitIds[0]).model.officialKitSprite);
        }
    }

    /// <summary>
    /// Looks through slot 2 entries, reads their comma-separated item ids, and returns the first
    /// item that has an official kit.
    /// </summary>
    private bool IsOfficialKitEquipped(List<customization_info> equippedItems, out CustomizationItemData officialKitEquippedItem)
    {
        CharacterCustomizationManager ccm = Manager<CharacterCustomizationManager>.Get();
        for (int i = 0; i < equippedItems.Count; i++)
        {
            if (equippedItems[i].slot_id == 2)
            {
                List<int> uniformEquippedItems = ConvertCsv(equippedItems[i].equipped_items);
                foreach (int equippedUniformId in uniformEquippedItems)
                {
                    if (ccm.GetCustomizationItem(equippedUniformId).HasOfficialKit())
                    {
                        officialKitEquippedItem = ccm.GetCustomizationItem(equippedUniformId);
                        return true;
                    }
                }
            }
        }
        officialKitEquippedItem = null;
        return false;
    }

    /// <summary>
    /// For example, "3, 7,x,12" gives [3, 7, 12]: each part is trimmed and entries that do not
    /// parse are skipped. Null input returns null, and an empty string gives an empty list.
    /// </summary>
    private List<int> ConvertCsv(string csv)
    {
        if (csv == null)
        {
            return null;
        }

        string[] splittedIds = csv.Split(new char[] { ',' });
        List<int> result = new List<int> { };
        int outputInt;
        for (int i = 0; i < splittedIds.Length; ++i)
        {
            if (int.TryParse(splittedIds[i].Trim(), out outputInt))
            {
                result.Add(outputInt);
            }
        }

        return result;
    }

    /// <summary>
    /// Marks the cup as out of view and drops it from the waiting list, so late artwork for it is
    /// ignored. Then every slot whose entries are all out, including slots that have been out since
    /// creation, is marked for release and removeFlag is raised.
    /// </summary>
    void OnElementIsOut(UISliderElement elementOut)
    {
        int eventId = elementOut.Content.eventId;
        for (int j = 0; j < elementsTuple.Count; j++)
        {
            for (int i = 0; i < elementsTuple[j].count; i++)
            {
                if (elementsTuple[j].ids[i] == eventId)
                {
                    elementsTuple[j].isOut[i] = true;
                    if (elementsWaitingForResponse.Contains(eventId))
                    {
                        elementsWaitingForResponse.Remove(eventId);
                    }
                    break;
                }
            }

            bool allOut = true;
            for (int i = 0; i < elementsTuple[j].count; i++)
            {
                if (!elementsTuple[j].isOut[i])
                {
                    allOut = false;
                    break;
                }
            }

            if (allOut)
            {
                SliderElementTuple tuple = elementsTuple[j];
                tuple.canBeDeallocated = true;
                elementsTuple[j] = tuple;
                removeFlag = true;
            }
        }
    }

    /// <summary>
    /// Removes the event data or the loading data
    /// </summary>
    private void Update()
    {
        // Spinners turn at 150 degrees per second of the master time source.
        float rotDelta = TimeManager.Instance.MasterSource.DeltaTime * 150f;

        // Once 0.35 seconds (0.25 + 0.1) have passed since the zoom-in began, the close button and
        // background are made interactable and opaque, even if the coroutine has not done so.
        if (zoomedImageRoot.activeSelf && openAnimationFlag)
        {
            float timePassed = Time.time - openAnimationStartTime;
            if (timePassed > zoomedImageAnimDuration + closeButtonzoomedImageAnimDuration)
            {
                openAnimationFlag = false;
                if (!closeButtonCanvasGroup.interactable)
                {
                    closeButtonCanvasGroup.alpha = 1f;
                    closeButtonCanvasGroup.interactable = true;
                }
                if (!bgClickableCanvasGroup.interactable)
                {
                    bgClickableCanvasGroup.interactable = true;
                    bgClickableCanvasGroup.alpha = 1f;
                }
            }
        }

        if (loadingAvatar != null && loadingAvatar.activeSelf)
        {
            loadingAvatar.transform.Rotate(-Vector3.forward, rotDelta, Space.Self);
        }

        if (loadingEventCups != null && loadingEventCups.activeSelf)
        {
            loadingEventCups.transform.Rotate(-Vector3.forward, rotDelta, Space.Self);
        }

        if (closingCupInfo)
        {
            if (CupPopupAnimator.GetCurrentAnimatorStateInfo(0).fullPathHash == pageExitId)
            {
                cupInformationRoot.SetActive(false);
            }
        }

        // For each slot marked for release, this drops its artwork references, unregisters its ids
        // from the events manager and clears the mark. The flag is then recomputed from any slot
        // still marked.
        if (removeFlag)
        {
            for (int j = 0; j < elementsTuple.Count; j++)
            {
                if (elementsTuple[j].canBeDeallocated)
                {
                    SliderElementTuple tuple = elementsTuple[j];
                    for (int i = 0; i < elementsTuple[j].count; i++)
                    {
                        tuple.eventDataSo[i] = null;
                        elementsTuple[j] = tuple;
                        Manager<SpecialEventsManager>.Get().RemoveEventRamData(elementsTuple[j].ids[i], this);
                    }
                    tuple.canBeDeallocated = false;
                    elementsTuple[j] = tuple;
                    removeFlag = false;
                }
            }
            for (int j = 0; j < elementsTuple.Count; j++)
            {
                if (elementsTuple[j].canBeDeallocated)
                {
                    removeFlag = true;
                }
            }
        }
    }

    /// <summary>
    /// Clears the cup's out flag and cancels any pending release. It requests the slot's artwork if
    /// it is missing; otherwise it puts the cached logo back on the slider element.
    /// </summary>
    void OnElementIsIn(UISliderElement elementIn)
    {
        int eventId = elementIn.Content.eventId;
        for (int j = 0; j < elementsTuple.Count; j++)
        {
            for (int i = 0; i < elementsTuple[j].count; i++)
            {
                if (elementsTuple[j].ids[i] == eventId)
                {
                    SliderElementTuple tuple = elementsTuple[j];
                    tuple.isOut[i] = false;
                    tuple.canBeDeallocated = false;
                    if (tuple.eventDataSo[i] == null)
                    {
                        RequestCupSO(elementsTuple[j]);
                    }
                    else
                    {
                        scrollerController.SetLogoForElement(eventId, tuple.eventDataSo[i].Logo);
                    }
                    elementsTuple[j] = tuple;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Cup UI presenter.
    /// </summary>
    /// <param name="content"></param>
    void OnCupClicked(UISliderElementContent content)
    {
        if (!UIRoot.IsInputValid)
        {
            return;
        }

        if (!UIRoot.InputsEnabled)
        {
            return;
        }
        // Opens the presentation for each slot entry whose id matches. The quantity is clamped to
        // 0 to 4 and cast to SpecialEventCup, so quantity 3 passes value 3. The artwork passed may
        // still be null if it has not loaded.
        cupPresentationOpen = true;
        int eventId = content.eventId;
        for (int j = 0; j < elementsTuple.Count; j++)
        {
            for (int i = 0; i < elementsTuple[j].count; i++)
            {
                if (elementsTuple[j].ids[i] == eventId)
                {
                    UIRoot.Instance.ShowCupPresentation((SpecialEventCup)Mathf.Clamp(elementsTuple[j].quantities[i], 0, 4), content.eventId, elementsTuple[j].eventDataSo[i]);
                }
            }
        }
    }

    /// <summary>
    /// Acts only while the count text is shown, that is, when there are more cups than fit. Near
    /// the start (|x| ≤ 10) the text slides back in; further along it slides out once.
    /// </summary>
    void OnScrollerMoved(Vector2 newPosition)
    {
        if (cupsCountText.IsActive())
        {
            if (Mathf.Abs(newPosition.x) <= cupCountDisappearThreshold)
            {
                if (animatingOut)
                {
                    StopCoroutine(AnimateTextOut());
                    animatingOut = false;
                }

                if (!animatingIn && cntTextIsOut)
                {
                    StartCoroutine(AnimateTextIn());
                }
            }
            else
            {
                if (!animatingIn && !animatingOut && !cntTextIsOut)
                {
                    StartCoroutine(AnimateTextOut());
                }
            }
        }
    }

    /// <summary>
    /// Lets pending avatar callbacks see that the panel is gone.
    /// </summary>
    void OnDestroy()
    {
        isAlive = false;
    }



}
