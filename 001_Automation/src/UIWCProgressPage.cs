/*
 * Runs the progress page for the active special event. Each show clears the user fields, drops the
 * previous event's handlers if the active event changed, subscribes to the current event's state
 * and end notifications, and fills the labels, timer, ticket footer, images, avatar, flag and
 * points. State callbacks switch the end label between countdown, last-chance and ended text, and
 * move to a reward page or the main page. Event images come from an extra-data package, either at
 * once or through OnExtraDataLoaded after a load request. An optional info popup is created on
 * show and filled on the next Update.
 */
using UnityEngine;
using UnityEngine.UI;
using StateManagement;

public class UIWCProgressPage : UISpecialEventProgressPage
{
    #region Fields

    [SerializeField] private LocalizedText stageTf;
    [SerializeField] private GameObject footerBarTicketsGO;
    [SerializeField] private Image footerBarTicketsImage;
    [SerializeField] private Text footerBarTicketsCount;
    [SerializeField] private AnimatedTextUpdater pointCount;
    [SerializeField] private WclCountryRankPanel rankPanel;
    [SerializeField] private UIWCprogressInfo progressInfoAutoPopupPrefab;
    [SerializeField] private Image bannerImage;

    [Header("User Section")]
    [SerializeField] private Image userAvatar;
    [SerializeField] private Image userFlag;
    [SerializeField] private GameObject loadingAvatar;

    /// <summary>
    /// URL of the latest avatar request. The avatar callbacks compare against it, so a response for
    /// an older request is dropped.
    /// </summary>
    private string avatarUrl = string.Empty;
    /// <summary>
    /// Set by SetupUser when the user name starts with the guest prefix, and cleared by ResetData.
    /// </summary>
    private bool isGuest = false;

    /// <summary>
    /// Raised when the auto popup is instantiated. Update consumes it once to fill the popup and
    /// store the auto-open preference.
    /// </summary>
    private bool showPopup = false;
    /// <summary>
    /// While non-null, the back button closes this popup instead of leaving the page.
    /// Signal_OnAutoInfoPopupClose destroys it and clears the field.
    /// </summary>
    private UIWCprogressInfo popupRef;

    #endregion

    #region Unity Hooks

    /// <summary>
    /// This subscription pairs with the removal in OnDestroy. It lasts for the object's lifetime,
    /// not for each show.
    /// </summary>
    protected void Awake()
    {
        Manager<WclManager>.Get().OnUserScoredPoints += OnUserScoredPoints;
    }

    protected void OnDestroy()
    {
        Manager<WclManager>.Get().OnUserScoredPoints -= OnUserScoredPoints;
    }

    /// <summary>
    /// Adds the new points to the stored winnings. For example, winnings of 1200 and extraPoints of
    /// 50 animate the counter to 1250; the cast truncates the winnings to an int.
    /// </summary>
    private void OnUserScoredPoints(int extraPoints)
    {
        pointCount.AnimateIntegerCounter((int)Manager<WclManager>.Get().userData.winnings + extraPoints);
    }

    #endregion

    #region Overrides

    /// <summary>
    /// The order matters: reset first, drop the old event if it changed, then assign activeEvent
    /// and so, then register handlers, before any label, colour or image setup reads them.
    /// </summary>
    protected override void Signal_OnShow(UIPage page)
    {
        ResetData();

        // Closes the event-enter popup only when it is the front popup, matched by its game object
        // name.
        if (UIManager.Instance.FrontPopup != null && UIManager.Instance.FrontPopup.gameObject.name == "SpecialEventEnterPopup")
        {
            UIManager.Instance.PopPopup();
        }

        // When another event became active, this unsubscribes from the old one and clears the
        // setup flags and data. The colours and handlers below are then redone for the new event.
        if (Manager<SpecialEventsManager>.Get().GetActiveEvent() != this.activeEvent)
        {
            if (this.activeEvent != null)
            {
                activeEvent.OnEventStateUpdated -= OnEventUpdate;
                activeEvent.OnEventEnd -= OnEventEnd;
            }

            setupedUi = false;
            registered = false;
            so = null;
        }

        Manager<AppStateManager>.Get().ChangeState(State.SpecialEventProgressPage_WithLeaderboard);

        if (AnimateEntrance)
        {
            anim.Play("Starting");
            GameAudioManager.Instance.PlaySoundDelayed("menu_big_panel_close", 0.2f);
        }
        else
        {
            anim.Play("Idle");
        }

        activeEvent = Manager<SpecialEventsManager>.Get().GetActiveEvent();
        // The event's data is held in so; SetupUi reads its colours, so this must run before
        // SetupUi.
        so = Manager<SpecialEventsManager>.Get().GetEventRamData(activeEvent.thisEventId).data;

        UIBackgroundController.Instance.logoCanvasGroup.gameObject.SetActive(false);

        // The registered flag keeps repeated shows of the same event from subscribing twice.
        if (!registered)
        {
            registered = true;

            activeEvent.OnEventStateUpdated += OnEventUpdate;
            activeEvent.OnEventEnd += OnEventEnd;
        }

        showPopup = false;
        // The prefab copy is parented to this page. Update later calls OnShow on it and records
        // the preference.
        if (Manager<UserPlayerPrefsHandler>.Get().GetWorldChampionshipAutoOpenPopup())
        {
            showPopup = true;
            popupRef = Instantiate(progressInfoAutoPopupPrefab, this.transform);
            popupRef.gameObject.SetActive(true);
        }

        eventName.SetLocalizationId(activeEvent.thisEvent.nameId);
        chooseLabel.SetLocalizationId("special_event_choose_next_match");

        // The same last-chance and countdown branches appear in OnEventUpdate; keep them matching.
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

        // A negative ticket count hides the footer. Zero still shows it with "0".
        var tickets = Manager<WclManager>.Get().GetTicketsQuantity();
        if (tickets >= 0)
        {
            if (!footerBarTicketsGO.activeInHierarchy)
            {
                footerBarTicketsGO.SetActive(true);
            }

            footerBarTicketsCount.text = tickets.ToString();
        }
        else if (footerBarTicketsGO.activeInHierarchy)
        {
            footerBarTicketsGO.SetActive(false);
        }

        specialEventProgressPanel.Setup();

        // Colours are applied once per event; setupedUi is reset only when the active event
        // changes.
        if (!setupedUi)
        {
            SetupUi();
        }

        SetupExtraData();
        SetupUser();

        // After the first show, later shows play the "Starting" animation and delayed sound unless
        // AnimateEntrance is cleared elsewhere.
        AnimateEntrance = true;
        UIRoot.InputsEnabled = true;

        rankPanel.gameObject.SetActive(true);
    }

    #endregion

    #region Privates

    /// <summary>
    /// Puts the page in a loading look: points at 0, loading indicator shown and flag hidden until
    /// SetupUser fills them.
    /// </summary>
    private void ResetData()
    {
        pointCount.SetIntegerCounter(0);
        isGuest = false;
        avatarUrl = string.Empty;
        stageTf.text = string.Empty;
        footerBarTicketsCount.text = string.Empty;

        loadingAvatar.SetActive(true);
        userFlag.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resolves the avatar URL and version from the user id. Guests switch to the default avatar
    /// URL. Both paths then read the cache with callbacks for a later result.
    /// </summary>
    private void SetupUser()
    {
        var dto = PlayerData.Instance.userData;
        var cat = SpriteCacheManager.TEMPORARY_CATEGORY;
        var version = -1;

        avatarUrl = ServerConnection.Instance.GetAvatarUrl(dto.id, out version, ServerConnection.AvatarUrlSizeTier.Default);

        if (dto.user_name.StartsWith(ServerConnection.Instance.guestPrefix))
        {
            isGuest = true;
            avatarUrl = ServerConnection.Instance.GetDefaultAvatarUrl();
            cat = SpriteCacheManager.PERMANENT_CATEGORY;
        }

        // Here dto is the same PlayerData userData, so the permanent cache category is chosen for
        // this page's own user.
        if (dto.id.Equals(PlayerData.Instance.userData.id))
        {
            cat = SpriteCacheManager.PERMANENT_CATEGORY;
        }

        // When no sprite is returned, the default avatar is shown. The passed callbacks, matched
        // on avatarUrl, set the final sprite and hide the loading indicator.
        var s = SpriteCacheManager.Instance.GetSpriteFromCache(avatarUrl, cat, version, OnAvatarReceived, OnAvatarFailedReceived);

        if (!s)
        {
            userAvatar.sprite = Manager<UIData>.Get().DefaultAvatarSprite;
        }
        else
        {
            userAvatar.sprite = s;
        }

        userFlag.sprite = Manager<UIData>.Get().GetCountryFlagSprite(Manager<WclManager>.Get().userCountry.country_code);
        userFlag.gameObject.SetActive(true);

        // Sets the counter without animation. Later point gains animate from this value through
        // OnUserScoredPoints.
        pointCount.SetIntegerCounter((int)Manager<WclManager>.Get().userData.winnings);
    }

    /// <summary>
    /// Paints the logo backgrounds and texts with the event data colours. Outline derives from
    /// Shadow, so effectColor sets the outline colour.
    /// </summary>
    private void SetupUi()
    {
        if (logoBgs != null)
        {
            foreach (Image img in logoBgs)
            {
                img.color = so.LogoBgColor;
            }
        }

        eventName.color = so.Text1Color;
        (eventName.GetComponent<Outline>() as Shadow).effectColor = so.TextOutline;

        chooseLabel.color = so.Text1Color;
        (chooseLabel.GetComponent<Outline>() as Shadow).effectColor = so.TextOutline;

        endLabel.color = so.Text1Color;
        endTimer.GetComponent<Text>().color = so.Text2Color;

        setupedUi = true;
    }

    /// <summary>
    /// Chooses the package of the active event, or otherwise the visible one. With neither, the
    /// name stays empty.
    /// </summary>
    private void SetupExtraData()  //Images
    {
        var sem = Manager<SpecialEventsManager>.Get();
        var eventPackageName = string.Empty;
        if (sem.HasActiveEvent())
        {
            eventPackageName = sem.GetActiveEvent().thisEvent.extraDataPackageName;
        }
        else if (sem.HasVisibleEvent())
        {
            eventPackageName = sem.GetVisibleEvent().thisEvent.extraDataPackageName;
        }

        // When the data is already loaded, the cup, ticket and banner sprites and the phase text
        // are set at once.
        if (sem.GetExtraDataIfPresent(eventPackageName, out SpecialEventExtraDataSO extraData))
        {
            logo.sprite = extraData.cupSprite;
            footerBarTicketsImage.sprite = extraData.ticket;
            bannerImage.sprite = extraData.banner;

            // A missing phase key leaves the stage text empty instead of showing a lookup result.
            var phaseLocKey = extraData.GetLocalizationById("phase_text");
            if (!string.IsNullOrEmpty(phaseLocKey))
            {
                stageTf.text = LocalizationManager.Instance.GetLocaleString(phaseLocKey);
            }
            else
            {
                stageTf.text = string.Empty;
            }
        }
        else
        {
            // Otherwise this subscribes and asks for the package to be loaded into memory.
            // OnExtraDataLoaded applies the same fields and unsubscribes once the matching package
            // arrives.
            sem.OnExtraDataLoaded += OnExtraDataLoaded;
            SpecialEventsDownloadsManager.Get().SetRequestLoadInRam(eventPackageName);
        }
    }

    #endregion

    #region Interface Callbacks

    /// <summary>
    /// Both input checks must pass before the click sound and info popup.
    /// </summary>
    public override void Signal_OnInfoRelease()
    {
        if (!UIRoot.IsInputValid) return;
        if (!UIRoot.InputsEnabled) return;

        GameAudioManager.Instance.PlaySound("click");
        UIManager.Instance.PushPopup("wcInfoPopup");
    }

    public void Signal_OnBackRelease()
    {
        if (!UIRoot.IsInputValid) return;
        if (!UIRoot.InputsEnabled) return;

        // The first back press closes an open auto popup; only a later press leaves the page.
        if (popupRef != null)
        {
            popupRef.Signal_OnCloseRelease();
            return;
        }

        // The particle effect is stopped and its object destroyed before leaving, so it does not
        // outlive the page.
        if (uiParticleEffect != null)
        {
            uiParticleEffect.Stop();
            Destroy(uiParticleEffect.gameObject);
        }

        GameAudioManager.Instance.PlaySound("click");

        Manager<UIManager>.Get().GoToPage("MainPage");
        GameManager.Instance.OnChangingToPage("MainPage");
    }

    public void Signal_OnUserClick()
    {
        UIRoot.Instance.ShowUserInfoPanelForUserId(PlayerData.Instance.userData.id);
    }

    public void Signal_OnAutoInfoPopupClose()
    {
        if (popupRef != null)
        {
            Destroy(popupRef.gameObject);
        }

        popupRef = null;
    }

    #endregion

    #region Callbacks

    /// <summary>
    /// When the page is not in the hierarchy, the method returns at once, and the unsubscribe at
    /// its end is skipped too.
    /// </summary>
    public void OnEventEnd(object sender, System.EventArgs e)
    {
        if (!gameObject.activeInHierarchy) return;

        // With a visible event and a reward page name, the end reward page is configured and
        // opened. With a visible event but an empty name, nothing navigates. With no visible
        // event, the page goes back.
        if (Manager<SpecialEventsManager>.Get().HasVisibleEvent())
        {
            var rewardPageStr = Manager<CustomViewManager>.Get().GetSpecialEventEndRewardPageName(Manager<SpecialEventsManager>.Get().GetVisibleEvent().thisEvent.customEventTag);

            if (!string.IsNullOrEmpty(rewardPageStr))
            {
                var rewardPage = UIManager.Instance.GetPage(rewardPageStr).GetComponent<UIWCEndRewardPage>();
                rewardPage.ShowCollect = false;
                rewardPage.SetVisibleEvent(Manager<SpecialEventsManager>.Get().GetVisibleEvent().thisEvent);
                UIWCEndRewardPage.SendServerRequest = true;
                UIManager.Instance.GoToPage(rewardPageStr);
            }
        }
        else
        {
            Signal_OnBackRelease();
        }

        // The ended event's handlers are removed; with activeEvent cleared, the next Signal_OnShow
        // sees a different event and redoes setup and handler registration.
        activeEvent.OnEventStateUpdated -= OnEventUpdate;
        activeEvent.OnEventEnd -= OnEventEnd;
        this.activeEvent = null;
    }

    /// <summary>
    /// Acts only while some event is active. It picks last-chance, ongoing or ended display from
    /// this page's activeEvent state.
    /// </summary>
    public void OnEventUpdate(object sender, System.EventArgs e)
    {
        if (Manager<SpecialEventsManager>.Get().HasActiveEvent())
        {
            if (this.activeEvent.IsInLastChanceState())
            {
                endLabel.SetLocalizationId("pom_lastchance");
                endTimer.gameObject.SetActive(false);
            }
            else if (this.activeEvent.IsInOngoingState())
            {
                endLabel.SetLocalizationId("special_event_ends_in");
                endTimer.SetRemainigTime(this.activeEvent.secsToUIEnd);
                if (!endTimer.gameObject.activeSelf)
                {
                    endTimer.gameObject.SetActive(true);
                }
            }
            else if (this.activeEvent.IsInUIEndedState())
            {
                endLabel.SetLocalizationId("special_event_ended_label");
                endTimer.gameObject.SetActive(false);

                // Navigation happens only while this page is shown. It goes to the event's buffer
                // reward page when one is named, and otherwise to the main page.
                if (gameObject.activeInHierarchy)
                {
                    var evenTag = Manager<SpecialEventsManager>.Get().GetActiveEvent().thisEvent.customEventTag;
                    var pageName = Manager<CustomViewManager>.Get().GetSpecialEventBufferRewardPageName(evenTag);
                    if (!string.IsNullOrEmpty(pageName))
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
    }

    /// <summary>
    /// Handles the load notification for any package. Only the package of the current active or
    /// visible event is applied, and only then is the handler removed, so other loads leave it
    /// subscribed.
    /// </summary>
    private void OnExtraDataLoaded(string pckName, SpecialEventExtraDataSO dataSo)
    {
        var sem = Manager<SpecialEventsManager>.Get();

        var eventPackageName = string.Empty;
        if (sem.HasActiveEvent())
        {
            eventPackageName = sem.GetActiveEvent().thisEvent.extraDataPackageName;
        }
        else if (sem.HasVisibleEvent())
        {
            eventPackageName = sem.GetVisibleEvent().thisEvent.extraDataPackageName;
        }

        if (pckName == eventPackageName)
        {
            logo.sprite = dataSo.cupSprite;
            footerBarTicketsImage.sprite = dataSo.ticket;
            bannerImage.sprite = dataSo.banner;

            var phaseLocKey = dataSo.GetLocalizationById("phase_text");
            if (!string.IsNullOrEmpty(phaseLocKey))
            {
                stageTf.text = LocalizationManager.Instance.GetLocaleString(phaseLocKey);
            }
            else
            {
                stageTf.text = string.Empty;
            }

            sem.OnExtraDataLoaded -= OnExtraDataLoaded;
        }
    }

    /// <summary>
    /// Ignores results for a URL other than the latest requested one, so a late response cannot
    /// overwrite a newer avatar.
    /// </summary>
    private void OnAvatarReceived(Sprite avatarSprite, string requestedUrl)
    {
        if (avatarUrl != requestedUrl) return;

        userAvatar.sprite = avatarSprite;
        userAvatar.gameObject.SetActive(true);

        if (loadingAvatar != null) loadingAvatar.SetActive(false);
    }

    /// <summary>
    /// On failure the default avatar is shown and the loading indicator hidden, as in the success
    /// path.
    /// </summary>
    private void OnAvatarFailedReceived(string requestedUrl)
    {
        if (avatarUrl != requestedUrl) return;

        userAvatar.sprite = Manager<UIData>.Get().DefaultAvatarSprite;
        userAvatar.gameObject.SetActive(true);

        if (loadingAvatar != null) loadingAvatar.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Runs every frame while the component is enabled. When no event is active, it takes the back
    /// path to the main page.
    /// </summary>
    private void Update()
    {
        if (Manager<SpecialEventsManager>.Get().GetActiveEvent() == null)
        {
            Signal_OnBackRelease();
        }

        // One-shot: the flag is cleared first, so the popup is filled and the preference stored
        // only once per show.
        if (showPopup)
        {
            showPopup = false;
            popupRef.OnShow(activeEvent.thisEvent.nameId, activeEvent.thisEvent.customEventTag);
            Manager<UserPlayerPrefsHandler>.Get().SetWorldChampionshipAutoOpenPopup();
        }
    }
}
