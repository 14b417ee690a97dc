/*
 * Runs the entry screen for the current special event: its name, phase text, description and
 * images, the entry button, and the player's avatar, flag, points and rank. Each time the page is
 * shown, Signal_OnShow clears cached state if the active event has changed. It then subscribes to
 * the event's state updates, picks the locked, ticket or pay layout for the button, and calls
 * SetupUi and SetupUser. Update runs every frame: it leaves the page once the event is gone or has
 * reached its UI-ended state, and it finishes a deferred entrance once a pending leaderboard
 * request clears. Taps on the entry button go through Signal_OnEnterRelease, which asks for
 * confirmation near the end of the event, and then into HandleEnterEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using StateManagement;
using System;

public class UISpecialEventEnterPage : MonoBehaviour
{
	// Constantes
	private static int CANNOT_ENTER_SECS = 600; // 10 mins

	// Variáveis do UISpecialEventEnterPage
	public LocalizedText eventName;
	public LocalizedText phaseTf;
	public LocalizedText desc;
	public LocalizedText endLabel;
	public CountdownShower endTimer;

	public Transform currencyBarPlaceholder;

	// Colorable Ui elements
	public Image[] logoBgs;
	public Image cup;
	public Image[] tickets;

	[SerializeField]
	private Image bannerImage;
	public Transform uiParticlePlaceHolder;
	public GameObject ticketsGO;
	public Text ticketsCount;

	// Elastic Animations
	[Header("Animations")]
	public List<UIElasticInAndOut> elasticIn;

	// Enter button section
	[Header("Enter Button Section")]
	public Button enterBtn;
	public Button lockedButton;
	public CanvasGroup enterBtnCanvas;
	public LocalizedText btEnterText;
	public Text btEnterValue;
	public GameObject btEnterCash;
	public GameObject btEnterTickets;

	// requires info panel
	public GameObject requiresPanel;
	public LocalizedText requiresLabel;
	public LocalizedText requiresValue;

    public List<ParticleSystem> decorationCardsRef;

    /// <summary>
    /// When true and no leaderboard update is pending, Signal_OnShow plays the elastic animations
    /// right away. Signal_OnShow sets it back to true at the end, so setting it to false affects
    /// only the next show.
    /// </summary>
    public static bool AnimateEntrance = true;
    /// <summary>
    /// HandleEnterEvent sets this public static flag to true; nothing in this class reads it.
    /// </summary>
    public static bool ShouldShowProgressPage = false;

    /// <summary>
    /// Hash of the full state path, passed to Animator.Play in Signal_OnLockedRelease.
    /// </summary>
    private static int lockedId = Animator.StringToHash("Base Layer.locked_feedback");
    private string avatarUrl;
    /// <summary>
    /// The event this page last set itself up for. Signal_OnShow compares it by reference to spot a
    /// change of event, and OnEventUpdate reads it.
    /// </summary>
    private ActiveEventState activeEvent;
    /// <summary>
    /// Holds the event's colors. Signal_OnShow assigns it before calling SetupUi, which reads it
    /// without a null check.
    /// </summary>
    private SpecialEventDataSO so;
    private bool setupedUi = false;
    /// <summary>
    /// Makes sure OnEventUpdate is added to the event's OnEventStateUpdated only once, however
    /// often the page is shown.
    /// </summary>
    protected bool registered = false;
    private bool entryClicked = false;
    private Animator lockedButtonAnimator;

    // User nformation Panel section
    [SerializeField]
    GameObject profileData;
    [SerializeField]
    private AnimatedTextUpdater pointCount;
    [Header("User Section")]
    [SerializeField]
	private Image userAvatar;
	[SerializeField]
	private Image userFlag;
	[SerializeField]
	private GameObject loadingAvatar;
    [SerializeField]
    private WclCountryRankPanel rankPanel;
    [SerializeField]
    private GameObject loading;

    /// <summary>
    /// Set by Signal_OnShow when the entrance is deferred; Update clears it once the leaderboard
    /// request is no longer pending.
    /// </summary>
    bool waitingForServerUpdate;

    /// <summary>
    /// The handler stays subscribed for the whole life of the component, not just while the page is
    /// visible. OnDestroy removes it so the manager does not keep calling a destroyed page.
    /// </summary>
    protected void Awake()
    {
        Manager<WclManager>.Get().OnUserScoredPoints += OnUserScoredPoints;
    }

    protected void OnDestroy()
    {
        Manager<WclManager>.Get().OnUserScoredPoints -= OnUserScoredPoints;
    }

    private void OnUserScoredPoints(int extraPoints)
    {
        // Adds the new points to the stored winnings, so the counter heads for the new total. For
        // example, 1200 winnings and 50 extra points animate to 1250.
        pointCount.AnimateIntegerCounter((int)Manager<WclManager>.Get().userData.winnings + extraPoints, 0f);
    }

    private void Signal_OnShow(UIPage page)
    {
        // Another event has become active. The handler is removed from the old event, and the
        // flags and data are cleared, so the code below subscribes to the new event and loads its
        // data.
        if (Manager<SpecialEventsManager>.Get().GetActiveEvent() != activeEvent)
        {
            if (activeEvent != null)
            {
                activeEvent.OnEventStateUpdated -= OnEventUpdate;
            }

            setupedUi = false;
            registered = false;
            so = null;
        }

        // cup wiggle animations
        if (AnimateEntrance && !Manager<WclManager>.Get().leaderboardUpdateRequested)
        {
            foreach (UIElasticInAndOut elastic in elasticIn)
            {
                elastic.StartAnimation();
            }
            loading.gameObject.SetActive(false);
        }
        else
        {
            // In this branch animation is turned off or a leaderboard update is pending. Data is
            // requested only if none exists yet. The element at index 1 is reset, so elasticIn
            // needs at least two entries. The spinner stays up until Update sees the request
            // finish.
            if (!Manager<WclManager>.Get().hasData)
                Manager<WclManager>.Get().OnDesireLeaderboardUpdate();

            elasticIn[1].ResetPosition();
            loading.gameObject.SetActive(true);
            waitingForServerUpdate = true;
        }

        // GetActiveEvent must return an event here, because its id is used at once to fetch the
        // event's data.
        activeEvent = Manager<SpecialEventsManager>.Get().GetActiveEvent();
        so = Manager<SpecialEventsManager>.Get().GetEventRamData(activeEvent.thisEventId).data;

        UIBackgroundController.Instance.logoCanvasGroup.gameObject.SetActive(false);

        if (!registered)
        {
            registered = true;
            activeEvent.OnEventStateUpdated += OnEventUpdate;
        }

        entryClicked = false;

        eventName.SetLocalizationId(activeEvent.thisEvent.nameId);
        // A player below minEntryLevel gets the locked layout: the button is disabled and faded to
        // half alpha, its bounce animation is stopped, the locked button is shown, and the level
        // requirement appears in the requires panel.
        if (PlayerData.Instance.userData.level < activeEvent.thisEvent.minEntryLevel)
        {
            Manager<AppStateManager>.Get().ChangeState(State.SpecialEventEnterPage, "LevelTooLow");

            enterBtn.interactable = false;
            lockedButton.gameObject.SetActive(true);
            lockedButtonAnimator = lockedButton.GetComponent<Animator>();
            if (lockedButtonAnimator)
            {
                lockedButtonAnimator.enabled = true;
            }

            Animation bounce = enterBtn.GetComponent<Animation>();
            if (bounce != null)
            {
                bounce.enabled = false;
            }

            enterBtnCanvas.alpha = 0.5f;

            requiresPanel.SetActive(true);
            requiresLabel.SetLocalizationId("menu_requires");
            // Joins the localized level label, a space and the number, so a minEntryLevel of 15
            // gives a value ending in " 15".
            requiresValue.SetText(LocalizationManager.Instance.GetLocaleString("level_label") + " " + activeEvent.thisEvent.minEntryLevel.ToString());
        }
        else
        {
            enterBtn.interactable = true;
            lockedButton.gameObject.SetActive(false);

            Animation bounce = enterBtn.GetComponent<Animation>();
            if (bounce != null)
            {
                bounce.enabled = true;
            }

            enterBtnCanvas.alpha = 1f;

            requiresPanel.SetActive(false);
        }

        btEnterText.SetLocalizationId("special_event_join_pay");
        btEnterValue.gameObject.SetActive(true);
        int ticketQnt = Manager<WclManager>.Get().GetTicketsQuantity();
        // With tickets in hand, the button shows a cost of "1" ticket. The app state changes only
        // for players who meet the level, so an earlier "LevelTooLow" state is not overwritten.
        if (ticketQnt > 0)
        {
            if (PlayerData.Instance.userData.level >= activeEvent.thisEvent.minEntryLevel)
            {
                Manager<AppStateManager>.Get().ChangeState(State.SpecialEventEnterPage, "EnterWithTicket");
            }
            btEnterValue.text = "1";
            btEnterCash.SetActive(false);
            btEnterTickets.SetActive(true);
            if (!ticketsGO.activeInHierarchy)
            {
                ticketsGO.SetActive(true);
            }
            ticketsCount.text = ticketQnt.ToString();
        }
        else
        {
            if (PlayerData.Instance.userData.level >= activeEvent.thisEvent.minEntryLevel)
            {
                Manager<AppStateManager>.Get().ChangeState(State.SpecialEventEnterPage, "PayToEnter");
            }
            btEnterCash.SetActive(true);
            btEnterTickets.SetActive(false);
            // With no tickets, the button shows the price of the event's ticket product instead.
            btEnterValue.text = ConfigurationManager.Instance.GetProductInfo(activeEvent.thisEvent.ticketProductId).price.ToString();
            ticketsCount.text = "0";
            if (!ticketsGO.activeInHierarchy)
            {
                ticketsGO.SetActive(true);
            }
        }

        // Check the event state
        if (activeEvent.IsInLastChanceState())
        {
            // Same branch as in OnEventUpdate. In the last-chance state the countdown is hidden,
            // and otherwise it gets the seconds left until the event ends.
            endLabel.SetLocalizationId("pom_lastchance");
            endTimer.gameObject.SetActive(false);
        }
        else
        {
            endLabel.SetLocalizationId("special_event_ends_in");
            endTimer.SetRemainigTime(activeEvent.secsToUIEnd);

            if (!endTimer.gameObject.activeSelf)
            {
                endTimer.gameObject.SetActive(true);
            }
        }

        // initializing UI elements
        SetupUi();

        // Places the currency bar in this page's placeholder, turns off both of its buttons, turns
        // on interface updates and refreshes the values.
        Manager<CurrencyBarManager>.Get().ShowCurrencyBar(currencyBarPlaceholder as RectTransform).SetButtonActiveForBoth(false).SetUpdateInterfaceEnabled().CurrencyBar.UpdateCurrencyBar();
        AnimateEntrance = true;

        // The loading spinner stays visible until an avatar callback hides it; a sprite straight
        // from the cache reaches that callback at once.
        loadingAvatar.SetActive(true);
        SetupUser();
        rankPanel.gameObject.SetActive(true);

        UIRoot.InputsEnabled = true;

        // Marks this event as seen through the events manager.
        Manager<SpecialEventsManager>.Get().SetEventSeen(activeEvent.thisEventId, 10);

        UISpecialEventBadgeBase.shouldStartDelayedTapCoroutine = false;
    }

    private void SetupUser()
    {
        ActiveEventState thisEvent = Manager<SpecialEventsManager>.Get().GetActiveEvent();
        // Players with no attempts in the event get no profile section, and the avatar, flag and
        // points setup is skipped.
        int attempts = thisEvent.attemptCount;

        if (attempts <= 0)
        {
            profileData.SetActive(false);
            return;
        }
        else
        {
            if (!profileData.gameObject.activeSelf)
            {
                profileData.SetActive(true);
            }
        }

        // Avatar
        PlayerData.UserData user = PlayerData.Instance.userData;

        int avatarTimestamp = -1;
        string pictureCategory = SpriteCacheManager.TEMPORARY_CATEGORY;

        // Kept in a field so that OnAvatarReceived and OnAvatarFailedReceived can ignore answers
        // to older requests.
        avatarUrl = ServerConnection.Instance.GetAvatarUrl(user.id, out avatarTimestamp, ServerConnection.AvatarUrlSizeTier.Default);

        // Guest accounts get the default avatar URL, stored in the permanent cache category.
        if (user.user_name.StartsWith(ServerConnection.Instance.guestPrefix))
        {
            avatarUrl = ServerConnection.Instance.GetDefaultAvatarUrl();
            pictureCategory = SpriteCacheManager.PERMANENT_CATEGORY;
        }

        if (user.id.Equals(PlayerData.Instance.userData.id))
        {
            pictureCategory = SpriteCacheManager.PERMANENT_CATEGORY;
        }

        // Returns the sprite if it is already cached; otherwise it returns null and one of the two
        // callbacks fires later.
        Sprite avatarSprite = SpriteCacheManager.Instance.GetSpriteFromCache(avatarUrl, pictureCategory, avatarTimestamp, OnAvatarReceived, OnAvatarFailedReceived);

        if(avatarSprite == null)
        {
            // The default sprite stands in until a callback replaces it.
            userAvatar.sprite = Manager<UIData>.Get().DefaultAvatarSprite;
        }
        else
        {
            userAvatar.sprite = avatarSprite;
        }

        // Flag
        userFlag.sprite = Manager<UIData>.Get().GetCountryFlagSprite(Manager<WclManager>.Get().userData.country_code);
        userFlag.gameObject.SetActive(true);

        // Starts the counter at the stored winnings; OnUserScoredPoints later animates it upward
        // from this value.
        pointCount.SetIntegerCounter((int)Manager<WclManager>.Get().userData.winnings);
    }

	private void Update() {

        // Polled every frame. Signal_OnBackRelease returns early while input is invalid or turned
        // off, so this call repeats each frame until it gets through.
        if (Manager<SpecialEventsManager>.Get().GetActiveEvent() == null)
        {
            // quit the entry page, the event isnt active anymore
            Signal_OnBackRelease();
        }
        else
        {
            // if not in active state we should quit
            if (Manager<SpecialEventsManager>.Get().GetActiveEvent().IsInUIEndedState())
            {
                // if user is on page just go to next relevant page
                if (gameObject.activeInHierarchy)
                {
                    // The event's custom tag picks the reward page to open; if no page name comes
                    // back, the player goes to MainPage.
                    string customTag = Manager<SpecialEventsManager>.Get().GetActiveEvent().thisEvent.customEventTag;
                    string pageName = Manager<CustomViewManager>.Get().GetSpecialEventBufferRewardPageName(customTag);

                    if(!string.IsNullOrEmpty(pageName))
                    {
                        UIManager.Instance.GoToPage(pageName);
                    }
                    else
                    {
                        UIManager.Instance.GoToPage("MainPage");
                    }
                }
            }
        }

        if (waitingForServerUpdate)
        {
            // Finishes the entrance that Signal_OnShow put off. Turning the rank panel off and on
            // again runs its components' disable and enable callbacks once more.
            if (!Manager<WclManager>.Get().leaderboardUpdateRequested)
            {
                foreach (UIElasticInAndOut elastic in elasticIn)
                {
                    elastic.StartAnimation();
                }
                rankPanel.gameObject.SetActive(false);
                rankPanel.gameObject.SetActive(true);
                loading.gameObject.SetActive(false);
                waitingForServerUpdate = false;
            }
        }
    }

    /// Setting up elements and colors
    void SetupUi()
    {
        // The package name comes from the active event, or else from the visible event, or is
        // empty. If the package is already in memory, its images and texts are applied at once.
        // Otherwise the page subscribes to OnExtraDataLoaded and asks for the package to be
        // loaded. The colors from so are applied in both cases.
        SpecialEventsManager specialEventsManager = Manager<SpecialEventsManager>.Get();

        string assetName = string.Empty;

        if (specialEventsManager.HasActiveEvent())
            assetName = specialEventsManager.GetActiveEvent().thisEvent.extraDataPackageName;
        else if (specialEventsManager.HasVisibleEvent())
            assetName = specialEventsManager.GetVisibleEvent().thisEvent.extraDataPackageName;

        SpecialEventExtraDataSO assetSO;

        if (specialEventsManager.GetExtraDataIfPresent(assetName, out assetSO))
        {
            cup.sprite = assetSO.cupSprite;
			bannerImage.sprite = assetSO.banner;
            for (int i = 0; i < tickets.Length; i++)
            {
                tickets[i].sprite = assetSO.ticket;
            }
            string tempTag = assetSO.GetLocalizationById("phase_text");
            if (!string.IsNullOrEmpty(tempTag))
            {
                phaseTf.text = LocalizationManager.Instance.GetLocaleString(tempTag);
            }
            else
            {
                phaseTf.text = string.Empty;
            }

            tempTag = assetSO.GetLocalizationById("enter_description");
            if (!string.IsNullOrEmpty(tempTag))
            {
                string playerCountry = LocalizationManager.Instance.GetLocaleString(Manager<WclManager>.Get().userCountry.country_code);
                string text = LocalizationManager.Instance.GetLocaleString(tempTag);
                // Every "$" in the localized description is replaced by the player's localized
                // country name. For example, "Best of $" becomes "Best of" followed by the country
                // name.
                text = text.Replace("$", playerCountry);
                desc.text = text;
            }
            else
            {
                desc.text = string.Empty;
            }
        }
        else
        {
            // This subscription is removed in OnExtraDataLoaded, but only when the matching
            // package arrives.
            specialEventsManager.OnExtraDataLoaded += OnExtraDataLoaded;
            SpecialEventsDownloadsManager.Get().SetRequestLoadInRam(assetName, true);
        }

        if (logoBgs != null)
        {
            for (int i = 0; i < logoBgs.Length; i++)
            {
                logoBgs[i].color = so.LogoBgColor;
            }
        }

        // Colorable Text elements 1
        eventName.color = so.Text1Color;
        // eventName must have an Outline component; otherwise this line throws.
        eventName.GetComponent<Outline>().effectColor = so.TextOutline;
        desc.color = so.Text1Color;
        endLabel.color = so.Text1Color;

        // Colorable Text elements 2
        endTimer.GetComponent<Text>().color = so.Text2Color;
    }

    /// <summary>
    /// A ticket counts as usable if the player owns the ticket product with a quantity above zero.
    /// Entry with a free ticket or an owned ticket is logged to analytics as free and sent straight
    /// to the server. Otherwise a purchase of the ticket product starts.
    /// </summary>
    private void HandleEnterEvent()
    {
        bool canUseTicket = false;
        ShouldShowProgressPage = true;

        ProductData product = ConfigurationManager.Instance.GetProductInfo(activeEvent.thisEvent.ticketProductId);

        if (product != null)
        {
            canUseTicket = PlayerData.Instance.OwnProduct(product.productId) && PlayerData.Instance.GetProductInfo(product.productId).quantity > 0;
        }

        if (activeEvent.freeTicketAvalable || canUseTicket)
        {
            // USED FOR ANALYTICS PURPOSES TO DIFFERENTIATE BETWEEN PAID & FREE ENTRIES
            if (SoccerAnalyticsEvents.Instance != null)
            {
                SoccerAnalyticsEvents.Instance.OnCupEventStart_Free();
            }

            if (!activeEvent.freeTicketAvalable)
            {
                // Only owned tickets are spent. For example, with no free ticket and a quantity of
                // 2, the local quantity drops to 1 before the entry request is sent.
                PlayerData.Instance.GetProductInfo(product.productId).quantity--;
            }
            ServerConnection.Instance.SpecialEventEntryRequest();
        }
        else
        {
            GameManager.Instance.BuyProductByPurchaseId(activeEvent.thisEvent.ticketProductId, -1, 0.2f);
        }
    }

    private void OnAvatarReceived(Sprite avatarSprite, string requestedUrl)
    {
        // The field holds the newest request, so a late answer for an older URL is dropped and
        // does not overwrite the current avatar.
        if (avatarUrl != requestedUrl)
        {
            return;
        }

        userAvatar.sprite = avatarSprite;
        userAvatar.gameObject.SetActive( true );

        if (loadingAvatar != null)
        {
            loadingAvatar.SetActive(false);
        }
    }

    private void OnAvatarFailedReceived(string requestedUrl)
    {
        // The same stale check as OnAvatarReceived; a failed current request shows the default
        // sprite and hides the spinner.
        if (avatarUrl != requestedUrl)
        {
            return;
        }

        userAvatar.sprite = Manager<UIData>.Get().DefaultAvatarSprite;

        userAvatar.gameObject.SetActive( true );

        if (loadingAvatar != null)
        {
            loadingAvatar.SetActive(false);
        }
    }

    public void Signal_OnEnterRelease()
    {
        // Both input checks must pass before a tap does anything, so taps are ignored while the UI
        // blocks input.
        if (!UIRoot.IsInputValid)
        {
            return;
        }

        if (!UIRoot.InputsEnabled)
        {
            return;
        }

        ActiveEventState thisEvent = Manager<SpecialEventsManager>.Get().GetActiveEvent();

        if (thisEvent == null)
        {
            return;
        }

        GameAudioManager.Instance.PlaySound("click");

        if (thisEvent.secsToUIEnd < CANNOT_ENTER_SECS)
        {
            // UserConfirm is passed as the callback that runs with the player's answer.
            UIRoot.Instance.ShowYesOrNo("quitconfirm_descr_practice", "world_cup_entry_popup_desc", null, null, UserConfirm);
        }
        else
        {
            foreach (UIElasticInAndOut elastic in elasticIn)
            {
                elastic.StopAnimation();
            }
            HandleEnterEvent();
        }
    }

    public void UserConfirm(bool confirm)
    {
        // The active event is read again because it may have ended while the popup was open. A
        // "no" answer or a missing event ends the call without entering.
        ActiveEventState thisEvent = Manager<SpecialEventsManager>.Get().GetActiveEvent();
        if (!confirm || thisEvent == null)
        {
            return;
        }
        foreach (UIElasticInAndOut elastic in elasticIn)
        {
            elastic.StopAnimation();
        }
        HandleEnterEvent();
    }

    public void Signal_OnLockedRelease()
    {
        // The feedback animation is replayed only when it is not already running, so repeated taps
        // do not restart it halfway.
        if (lockedButtonAnimator && !GameUtils.IsPlaying(lockedButtonAnimator, "locked_feedback"))
        {
            lockedButtonAnimator.Play(lockedId);
        }
    }

    public void Signal_OnHide()
	{
		// Hiding this page closes the top popup.
		UIManager.Instance.PopPopup();
	}

	public void Signal_OnBackRelease()
	{
        if (!UIRoot.IsInputValid)
        {
            return;
        }

        if (!UIRoot.InputsEnabled)
        {
            return;
        }

		GameAudioManager.Instance.PlaySound ("click");

        foreach (UIElasticInAndOut elastic in elasticIn)
        {
            elastic.StopAnimation();
        }

        // Stops the entrance animations first, then switches to MainPage and informs GameManager
        // of the change.
        Manager<UIManager>.Get().GoToPage("MainPage");

        GameManager.Instance.OnChangingToPage("MainPage");
    }

    public void Signal_OnInfoRelease()
    {
        if (!UIRoot.IsInputValid)
        {
            return;
        }

        if (!UIRoot.InputsEnabled)
        {
            return;
        }

        GameAudioManager.Instance.PlaySound("click");

        // Passes the same input checks as the other buttons before opening the info popup.
        UIManager.Instance.PushPopup("wcInfoPopup");
    }

    #region Event Updates
    /// <summary>
    /// Subscribed once to the active event through the registered flag; refreshes the end label and
    /// countdown in the same way as Signal_OnShow.
    /// </summary>
    public void OnEventUpdate(object sender, EventArgs e)
    {
        //Check the event state
        if (activeEvent.IsInLastChanceState())
        {
            endLabel.SetLocalizationId("pom_lastchance");
            endTimer.gameObject.SetActive(false);
        }
        else
        {
            endLabel.SetLocalizationId("special_event_ends_in");
            endTimer.SetRemainigTime(activeEvent.secsToUIEnd);
            if (!endTimer.gameObject.activeSelf)
            {
                endTimer.gameObject.SetActive(true);
            }
        }
    }

    void OnExtraDataLoaded(string pckName, SpecialEventExtraDataSO dataSo)
    {
        // The package name is worked out again in the same way as in SetupUi. Packages with other
        // names are ignored, and the handler stays subscribed until the matching one arrives.
        SpecialEventsManager specialEventsManager = Manager<SpecialEventsManager>.Get();

        string assetName = string.Empty;

        if (specialEventsManager.HasActiveEvent())
            assetName = specialEventsManager.GetActiveEvent().thisEvent.extraDataPackageName;
        else if (specialEventsManager.HasVisibleEvent())
            assetName = specialEventsManager.GetVisibleEvent().thisEvent.extraDataPackageName;

        if (pckName == assetName)
        {
            cup.sprite = dataSo.cupSprite;
            bannerImage.sprite = dataSo.banner;
            for (int i = 0; i < tickets.Length; i++)
            {
                tickets[i].sprite = dataSo.ticket;
            }

            string tempTag = dataSo.GetLocalizationById("phase_text");
            if (!string.IsNullOrEmpty(tempTag))
            {
                phaseTf.text = LocalizationManager.Instance.GetLocaleString(tempTag);
            }
            else
            {
                phaseTf.text = string.Empty;
            }

            tempTag = dataSo.GetLocalizationById("enter_description");
            if (!string.IsNullOrEmpty(tempTag))
            {
                string playerCountry = LocalizationManager.Instance.GetLocaleString(Manager<WclManager>.Get().userCountry.country_code);
                string text = LocalizationManager.Instance.GetLocaleString(tempTag);
                text = text.Replace("$", playerCountry);
                desc.text = text;
            }
            else
            {
                desc.text = string.Empty;
            }

            // Unsubscribes only after the matching package has been applied, so later loads of
            // other packages do not reach this page.
            specialEventsManager.OnExtraDataLoaded -= OnExtraDataLoaded;
        }
    }
    #endregion
}
