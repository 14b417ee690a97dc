/*
 * Runs the results page shown when a special championship event ends. On show it works out which
 * event to display, applies its colors and extra data (logos, texts, particle effects), hides the
 * content behind a loading indicator and asks for a leaderboard update, asking again every 6
 * seconds until one arrives. The first update fills the top three, profile, reward and bottom
 * text. It then takes one of three paths: request the award from the server (answered through
 * OnRewardResponse), show the leaderboard layout with no reward, or show an award already received
 * with a collect button. The static flags SendServerRequest, AwardReceived and AwardConsumed
 * outlive the page and choose the path. Collecting credits the currency and, after 1.5 seconds,
 * animates out into the leaderboard layout; back destroys the spawned effects and returns to
 * MainPage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The page is passed to GetEventRamData in Signal_OnShow and released with RemoveEventRamData in
/// Signal_OnHide; OnEventRamDataLoaded applies the colors once data for the shown event id arrives.
/// </summary>
public class UIWCEndRewardPage : MonoBehaviour, ISpecialEventStateListener
{
    /// <summary>
    /// When true at show time and AwardConsumed is false, the first leaderboard update is followed
    /// by a server award request; it is cleared in Signal_OnShow and again when the request is
    /// sent.
    /// </summary>
    public static bool SendServerRequest;

    /// <summary>
    /// When true and no request is pending, the first leaderboard update shows the collect layout,
    /// then resets this to false and sets AwardConsumed.
    /// </summary>
    public static bool AwardReceived;
    /// <summary>
    /// Once true, later shows skip the server request even if SendServerRequest is set;
    /// OnRewardResponse also sets it.
    /// </summary>
    public static bool AwardConsumed;

    /// <summary>
    /// Chooses the "Starting" or "Idle" animation on show; Signal_OnShow resets it to true, so
    /// setting it false affects only the next show.
    /// </summary>
    public static bool AnimateEntrance = true;

    public Animator anim;

    public UICustomVerticalGroup verticalGroup;
    public GameObject rootGo;
    public GameObject loadingGO;

    [Header("Particle Effects")]
    public ParticleSystem fireworksEffect;
    public Transform fireworksPlaceholder;
    public Transform downfallPlaceholder;
    /// <summary>
    /// The first entry doubles as the default downfall gradient when the winning country has no
    /// entry, so the list must not be empty once the downfall effect spawns.
    /// </summary>
    [SerializeField] private List<CountryColors> countryColors;

    [Header("Top panel Section")]
    public Transform currencyBarPlaceholder;

    public LocalizedText eventName;
    public LocalizedText endLabel;
    public Image[] logoBgs;
    public Transform uiParticlePlaceHolder;

    [Header("Content")]
    public Image logo;
    public Image logoSmall;
    public GameObject logoContainer;
    public GameObject logoSmallContainer;
    public GameObject topEmptySpace;

    public UIElasticInAndOut inAndOutAnimation;

    [SerializeField] private Image bannerImage;

    [SerializeField] private Canvas top3Canvas;

    [Header("Top 3 Section")]
    [SerializeField] private Top3Info[] top3Info = new Top3Info[3];

    [Header("Leaderboard Section")]
    public GameObject leaderboardContainer;

    [Header("Profile Section")]
    public Text countryRank;
    public Image userFlag;
    public LocalizedText userCountry;
    public Image userAvatar;
    public Text userRank;
    public Text userPoints;
    public GameObject loadingAvatar;

    public GameObject noContribution;
    public GameObject yesContribution;

    [Header("Reward Section")]
    public GameObject rewardContainer;
    public Text wonCashCount;
    public ParticleSystem collectFxPrefab;
    public Button collectButton;
    public Image cashIcon;
    public Sprite cashSprite;
    public Sprite coinSprite;

    [Header("Bottom Text Section")]
    public GameObject bottomTextContainer;
    public GameObject timerContainer;
    public GameObject noWaitForNextPhaseContainer;
    public LocalizedText firstPartTf;
    public CountdownShower endTimer;
    public LocalizedText secondPartTf;
    public Text tfBottomText;

    public bool ShowCollect = false;

    public UIElasticInAndOut btBackAnimation;

    [SerializeField]
    private WclCountryRankPanel rankPanel;

    /// <summary>
    /// registered records whether OnEventUpdate is attached to activeEvent, so it is added once per
    /// event and re-added after the active event changes.
    /// </summary>
    private ActiveEventState activeEvent;
    private SpecialEventDataSO so;
    private bool registered;

    private string avatarUrl;
    private bool isGuest = false;

    private ParticleSystem collectFx;

    /// <summary>
    /// A value of -1 means no request is being timed; from 0 up it counts seconds since the last
    /// leaderboard request, and Update asks again once it passes REQUEST_LEADERBOARD_DELTA.
    /// </summary>
    private float leaderboardsRequestOngoingTimer = -1f;
    /// <summary>
    /// Set to 0 when the award request goes out and back to -1 when OnRewardResponse or OnDisable
    /// runs.
    /// </summary>
    private float rewardRequestOngoingTimer = -1f;
    private const float REQUEST_LEADERBOARD_DELTA = 6f;

    /// <summary>
    /// Filled from WclManager in SetupReward and replaced by the server amount in OnRewardResponse;
    /// CollectReward credits exactly this value.
    /// </summary>
    private int prizeAmount = 0;
    private ParticleSystem fireworksRef;
    private ParticleSystem cupParticleRef;
    private ParticleSystem downfallRef;

    private SpecialEventDescription visibleEvent;
    private SpecialEventExtraDataSO extraDataSo;

    private bool isCash = false;

    /// <summary>
    /// Country code of the leaderboard's first entry; StartDownfall skips the downfall while it is
    /// empty, and it keeps its value across shows.
    /// </summary>
    private string winningCountry;

    /// <summary>
    /// Lets OnLeaderboardUpdate act on one update per show; Signal_OnShow sets it and the first
    /// processed update clears it.
    /// </summary>
    private bool updateRequested;
    /// <summary>
    /// Guards the OnLeaderboardUpdate subscription so it is added once and removed in
    /// Signal_OnHide.
    /// </summary>
    private bool updateSubscribed;

    /// <summary>
    /// Both flags are chosen in Signal_OnShow and consumed by the first leaderboard update, which
    /// then either sends the award request or builds the no-reward layout.
    /// </summary>
    private bool requestAwardPending;
    private bool setupNoRewardPending;

    /// <summary>
    /// Back behaves in three ways: with shouldCollectReward set it collects the reward; otherwise
    /// it leaves only when canGoBack is true.
    /// </summary>
    private bool shouldCollectReward;
    private bool canGoBack;

    public void OnEventUpdate(System.Object sender, System.EventArgs e)
    {
    }

    void Awake()
    {
        // Subscribed once for the component's lifetime; the countdown ending acts like a back
        // press.
        endTimer.OnCountdownEnded += EndTimer_OnCountdownEnded;
    }

    /// <summary>
    /// It goes through the same checks as a back press, so with an uncollected reward the countdown
    /// ending collects it instead of leaving.
    /// </summary>
    private void EndTimer_OnCountdownEnded(object sender, System.EventArgs e)
    {
        if (gameObject.activeInHierarchy)
            Signal_OnBackRelease();
    }

    protected void Signal_OnShow(UIPage page)
    {
        // Back stays ignored until the first leaderboard update or the award response has built
        // the page.
        canGoBack = false;
        Manager<WclManager>.Get().ToggleUpdateGraphic(true, false);

        if (!updateSubscribed)
        {
            Manager<WclManager>.Get().OnLeaderboardUpdate += OnLeaderboardUpdate;
            updateSubscribed = true;
        }

        bool isActiveEvent = Manager<SpecialEventsManager>.Get().HasActiveEvent();

        // When the active event has changed since the last show, the old subscription and cached
        // data are dropped so the branch below rebuilds them for the new event.
        if (isActiveEvent && Manager<SpecialEventsManager>.Get().GetActiveEvent() != activeEvent)
        {
            if (activeEvent != null)
            {
                activeEvent.OnEventStateUpdated -= OnEventUpdate;
            }

            registered = false;
            so = null;
        }

        Manager<StateManagement.AppStateManager>.Get().ChangeState(StateManagement.State.SpecialEventEndPage);

        // The preference is deleted only when it holds a non-zero value, which avoids a write and
        // save when it is already clear.
        if (PlayerPrefs.GetInt(UIWCBufferRewardPage.RANDOM_TIMER_PREF_NAME, 0) != 0)
        {
            PlayerPrefs.DeleteKey(UIWCBufferRewardPage.RANDOM_TIMER_PREF_NAME);
            PlayerPrefs.Save();
        }

        if (AnimateEntrance)
        {
            anim.Play("Starting");
            GameAudioManager.Instance.PlaySoundDelayed("menu_big_panel_close", 0.2f);
        }
        else
        {
            anim.Play("Idle");
        }

        UIBackgroundController.Instance.logoCanvasGroup.gameObject.SetActive(false);

        // The active event wins over the visible one. An already set visibleEvent, for example
        // from SetVisibleEvent, is kept in both branches. For a visible event only data already in
        // RAM is taken; otherwise OnEventRamDataLoaded supplies it later.
        if (isActiveEvent)
        {
            activeEvent = Manager<SpecialEventsManager>.Get().GetActiveEvent();
            so = Manager<SpecialEventsManager>.Get().GetEventRamData(activeEvent.thisEventId).data;

            if (visibleEvent == null)
            {
                visibleEvent = activeEvent.thisEvent;
            }

            if (!registered)
            {
                registered = true;

                activeEvent.OnEventStateUpdated += OnEventUpdate;
            }
        }
        else if(Manager<SpecialEventsManager>.Get().HasVisibleEvent())
        {
            if (visibleEvent == null)
            {
                visibleEvent = Manager<SpecialEventsManager>.Get().GetVisibleEvent().thisEvent;
            }

            var dataResponse = Manager<SpecialEventsManager>.Get().GetEventRamData(visibleEvent.id, this);

            if (dataResponse.dataState == SpecialEventsManager.RamDataResponse<SpecialEventDataSO>.DataState.InRam)
            {
                so = dataResponse.data;
            }
        }

        // Needs visibleEvent set, either by one of the branches above or by an earlier
        // SetVisibleEvent call.
        eventName.SetLocalizationId(visibleEvent.nameId, true, false);

        // SetupLogoBgColors does nothing while so is null; SetupExtraData may finish later through
        // OnExtraDataLoaded.
        SetupLogoBgColors();
        SetupExtraData();

        // Starts nothing until extra data is loaded; on a first show winningCountry is still
        // empty, so only the cup effect can start here.
        StartDownfall();

        // Top bar setup
        Manager<CurrencyBarManager>.Get().ShowCurrencyBar(currencyBarPlaceholder as RectTransform, false)
           .SetButtonActiveForBoth(false)
           .SetUpdateInterfaceEnabled(true)
           .CurrencyBar.UpdateCurrencyBar(false);
        Manager<CurrencyBarManager>.Get().SetUpdateInterfaceEnabled(true)
           .CurrencyBar.UpdateCurrencyBar(false);

        AnimateEntrance = true;
        // Both branches show the loading indicator, restart the poll timer at 0 and request a
        // leaderboard update; they differ only in the pending action. For example,
        // SendServerRequest true and AwardConsumed false leads to an award request; otherwise
        // AwardReceived false sets setupNoRewardPending, and AwardReceived true leaves both flags
        // false, so the update takes its AwardReceived branch.
        if (SendServerRequest && !AwardConsumed)
        {
            DisableAll();
            requestAwardPending = true;
            setupNoRewardPending = false;
            leaderboardsRequestOngoingTimer = 0f;
            updateRequested = true;
            Manager<WclManager>.Get().OnRequestLeaderboardUpdate();
            SendServerRequest = false;
        }
        else
        {
            DisableAll();
            requestAwardPending = false;
            setupNoRewardPending = !AwardReceived;
            leaderboardsRequestOngoingTimer = 0f;
            updateRequested = true;
            Manager<WclManager>.Get().OnRequestLeaderboardUpdate();
        }

        rankPanel.gameObject.SetActive(true);
        ShowCollect = false;

        UIRoot.InputsEnabled = true;
    }

    /// <summary>
    /// Clearing the pending flags and unsubscribing keeps a late leaderboard update from changing
    /// the page after it is hidden.
    /// </summary>
    protected void Signal_OnHide(UIPage page)
    {
        if (visibleEvent != null)
        {
            Manager<SpecialEventsManager>.Get().RemoveEventRamData(visibleEvent.id, this);
        }

        if (updateSubscribed)
        {
            Manager<WclManager>.Get().OnLeaderboardUpdate -= OnLeaderboardUpdate;
            updateSubscribed = false;
        }

        requestAwardPending = false;
        setupNoRewardPending = false;
    }

    void OnLeaderboardUpdate()
    {
        // Ignores updates while hidden and any after the first one of this show.
        if (!gameObject.activeInHierarchy || !updateRequested)
        {
            return;
        }

        updateRequested = false;

        // Stops the 6-second polling in Update.
        leaderboardsRequestOngoingTimer = -1f;

        // The Setup calls run on every path; the chain below then decides which layout becomes
        // visible.
        SetupTop3();
        SetupProfileAndContribution();
        SetupReward();
        SetupBottomText();

        if (gameObject.activeInHierarchy && requestAwardPending)
        {
            requestAwardPending = false;

            // The page stays on the loading indicator until OnRewardResponse calls ActivateAll.
            DisableAll();
            rewardRequestOngoingTimer = 0f;
            ServerConnection.Instance.SpecialEventAwardRequest();
            SendServerRequest = false;
        }
        else if (gameObject.activeInHierarchy && setupNoRewardPending)
        {
            setupNoRewardPending = false;

            ActivateAll();
            ConfigureWithoutCollect();

            canGoBack = true;
            shouldCollectReward = false;

            StartDownfall();

            // On the no-reward path fireworks play only the first time for this event id, because
            // StartFireworks records that they were seen.
            if (!Manager<UserPlayerPrefsHandler>.Get().GetWorldChampionshipSawFireworks(visibleEvent.id))
            {
                StartFireworks();
            }

            inAndOutAnimation.MovementOut = false;
            inAndOutAnimation.outThenIn = false;
            inAndOutAnimation.StartAnimation();
        }
        else if (gameObject.activeInHierarchy && AwardReceived)
        {
            requestAwardPending = false;
            setupNoRewardPending = false;

            ActivateAll();
            inAndOutAnimation.MovementOut = false;
            inAndOutAnimation.outThenIn = false;

            ConfigureWithCollect();
            RefreshReward();

            canGoBack = false;
            shouldCollectReward = true;

            inAndOutAnimation.StartAnimation();
            StartFireworks();

            // Flipped so that later shows take neither this branch nor the server request.
            AwardReceived = false;
            AwardConsumed = true;
        }
    }

    /// <summary>
    /// A collect press is dropped while UIRoot reports invalid input or has inputs disabled.
    /// </summary>
    public void Signal_OnCollectRelease()
    {
        if (!UIRoot.IsInputValid)
        {
            return;
        }

        if (!UIRoot.InputsEnabled)
        {
            return;
        }

        CollectReward();
    }

    private void CollectReward()
    {
        // Clearing the collect flag and disabling the button allows one collect per reward;
        // RefreshReward turns the button back on.
        shouldCollectReward = false;
        canGoBack = true;

        GameAudioManager.Instance.PlaySound("menu_button_collect");
        collectButton.interactable = false;

        // The collect effect is created once under the button and reused; RefreshReward stops it
        // for the next reward.
        if (collectFx == null)
        {
            collectFx = Instantiate(collectFxPrefab);
            collectFx.transform.SetParent(collectButton.transform);
            collectFx.transform.localPosition = Vector3.zero;
            collectFx.transform.localRotation = Quaternion.identity;
        }

        collectFx.Play();

        // A cash prize goes to hard currency with 3 cash sprites and hard-currency lerping on; a
        // coin prize goes to soft currency with 6 coins and that lerping off.
        if (isCash)
        {
            UICoinsFeedback.Instance.SpawnCash(3, cashIcon.transform.position, 0.1f);
            UICoinsFeedback.Instance.CollectedColor(cashIcon);
            Manager<CurrencyBarManager>.Get().SetUpdateInterfaceEnabled(true).
                CurrencyBar.LerpingHardCurrencyEnabled = true;

            PlayerData.Instance.AddHardCurrency(prizeAmount);
        }
        else
        {
            UICoinsFeedback.Instance.SpawnCoins(6, cashIcon.transform.position, 0.1f);
            UICoinsFeedback.Instance.CollectedColor(cashIcon);
            Manager<CurrencyBarManager>.Get().SetUpdateInterfaceEnabled(true).
                CurrencyBar.LerpingHardCurrencyEnabled = false;

            PlayerData.Instance.AddSoftCurrency(prizeAmount);
        }

        // DontRequireReceiver lets objects without an UpdateInterface method ignore the broadcast
        // without an error.
        UIManager.Instance.BroadcastMessage("UpdateInterface", SendMessageOptions.DontRequireReceiver);

        // Stops the fireworks sound coroutine and its looping sound before the delayed transition
        // starts.
        this.StopAllCoroutines();
        GameAudioManager.Instance.StopSound("menu_career_fireworks");

        // After 1.5 seconds the page animates out; OnOutAnimationEnded switches to the leaderboard
        // layout.
        StartCoroutine(SignalChange(1.5f));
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

        if (shouldCollectReward)
        {
            CollectReward();
            return;
        }

        if (!canGoBack)
        {
            return;
        }

        // Every spawned effect is destroyed and its reference nulled, so the null checks in
        // StartDownfall and CollectReward create fresh instances on the next show.
        if (fireworksRef != null)
        {
            Destroy(fireworksRef.gameObject);
            fireworksRef = null;
        }

        if (cupParticleRef != null)
        {
            Destroy(cupParticleRef.gameObject);
            cupParticleRef = null;
        }

        if (downfallRef != null)
        {
            Destroy(downfallRef.gameObject);
            downfallRef = null;
        }

        if (collectFx != null)
        {
            Destroy(collectFx.gameObject.gameObject);
            collectFx = null;
        }

        if (visibleEvent != null)
        {
            Manager<SpecialEventsManager>.Get().RemoveCupRamData(visibleEvent.id);
        }

        GameAudioManager.Instance.PlaySound("click");

        this.StopAllCoroutines();
        GameAudioManager.Instance.StopSound("menu_career_fireworks");

        Manager<UIManager>.Get().GoToPage("MainPage");
        GameManager.Instance.OnChangingToPage("MainPage");

    }

    #region Event Loader Region
    /// <summary>
    /// Call before the page is shown: Signal_OnShow fills visibleEvent only when it is null, and
    /// the value persists across shows until replaced here.
    /// </summary>
    public void SetVisibleEvent(SpecialEventDescription desc)
    {
        visibleEvent = desc;
    }
    #endregion

    /// <summary>
    /// Hides the content behind the loading indicator; ActivateAll does the reverse.
    /// </summary>
    private void DisableAll()
    {
        rootGo.SetActive(false);
        loadingGO.SetActive(true);
    }

    private void ActivateAll()
    {
        rootGo.SetActive(true);
        loadingGO.SetActive(false);
    }

    /// <summary>
    /// Takes the package name from the active event, or else the visible one. If the package is in
    /// memory it is applied at once; otherwise OnExtraDataLoaded applies it. Because extraDataSo is
    /// an out argument, it is reassigned even on a miss.
    /// </summary>
    private void SetupExtraData()
    {
        SpecialEventsManager evMgr = Manager<SpecialEventsManager>.Get();

        string extraDataName = string.Empty;

        if (evMgr.HasActiveEvent())
        {
            extraDataName = evMgr.GetActiveEvent().thisEvent.extraDataPackageName;
        }
        else if (evMgr.HasVisibleEvent())
        {
            extraDataName = evMgr.GetVisibleEvent().thisEvent.extraDataPackageName;
        }

        if (evMgr.GetExtraDataIfPresent(extraDataName, out extraDataSo))
        {
            logo.sprite = extraDataSo.cupSprite;
            logoSmall.sprite = extraDataSo.cupSprite;
            bannerImage.sprite = extraDataSo.banner;

            // An empty localization id clears the label, so text from a previous event does not
            // stay on screen.
            string locId = extraDataSo.GetLocalizationById("has_ended_text");

            if (!string.IsNullOrEmpty(locId))
            {
                endLabel.text = LocalizationManager.Instance.GetLocaleString(locId);
            }
            else
            {
                endLabel.text = string.Empty;
            }

            locId = extraDataSo.GetLocalizationById("next_event_text");

            if (!string.IsNullOrEmpty(locId))
            {
                tfBottomText.text = LocalizationManager.Instance.GetLocaleString(locId);
            }
            else
            {
                tfBottomText.text = string.Empty;
            }
        }
        else
        {
            // The handler stays subscribed until a package with the matching name arrives, then
            // unsubscribes itself.
            evMgr.OnExtraDataLoaded += OnExtraDataLoaded;

            SpecialEventsDownloadsManager.Get().SetRequestLoadInRam(extraDataName);
        }
    }

    private void SetupLogoBgColors()
    {
        // Does nothing until so is available; OnEventRamDataLoaded calls it again when the data
        // arrives.
        if (so != null)
        {
            if (logoBgs != null)
            {
                foreach (var logoBg in logoBgs)
                {
                    logoBg.color = so.LogoBgColor;
                }
            }

            eventName.color = so.Text1Color;
            eventName.GetComponent<Outline>().effectColor = so.TextOutline;

            endLabel.color = so.Text1Color;

            endLabel.color = so.Text1Color;
            endTimer.GetComponent<Text>().color = so.Text2Color;
        }
    }
        
    private void SetupTop3()
    {
        var countries = Manager<WclManager>.Get().GetLeaderboardCountries();

        // A null or empty list leaves the previous slots and winningCountry unchanged.
        if ((countries == null) || (countries.Count <= 0))
        {
            return;
        }

        winningCountry = countries[0].country_code;

        // Bounded by both lengths: with 2 countries only slots 0 and 1 are written, and slot 2
        // keeps its earlier content.
        for (int i = 0; i < top3Info.Length && i < countries.Count; ++i)
        {
            top3Info[i].countryName.SetLocalizationId(countries[i].country_code, true, true);
            top3Info[i].flag.sprite = Manager<UIData>.Get().GetCountryFlagSprite(countries[i].country_code);
        }
    }

    private void SetupProfileAndContribution()
    {
        loadingAvatar.SetActive(true);

        var user = PlayerData.Instance.userData;

        int size;
        string avatarCategory = SpriteCacheManager.TEMPORARY_CATEGORY;
        // avatarUrl is stored so the avatar callbacks can ignore answers for an older request.
        avatarUrl = ServerConnection.Instance.GetAvatarUrl(user.id, out size);

        // A name with the guest prefix switches to the default avatar URL in the permanent cache
        // category.
        if (user.user_name.StartsWith(ServerConnection.Instance.guestPrefix))
        {
            isGuest = true;
            avatarUrl = ServerConnection.Instance.GetDefaultAvatarUrl();
            avatarCategory = SpriteCacheManager.PERMANENT_CATEGORY;
        }

        if (user.id.Equals(PlayerData.Instance.userData.id))
        {
            avatarCategory = SpriteCacheManager.PERMANENT_CATEGORY;
        }

        // A cached sprite is returned at once; otherwise the default avatar is shown until
        // OnAvatarReceived or OnAvatarFailedReceived replaces it.
        Sprite avatarSprite = SpriteCacheManager.Instance.GetSpriteFromCache(avatarUrl, avatarCategory, size,
                                                                OnAvatarReceived, OnAvatarFailedReceived);
        if (!avatarSprite)
        {
            userAvatar.sprite = Manager<UIData>.Get().DefaultAvatarSprite;
        }
        else
        {
            userAvatar.sprite = avatarSprite;
        }

        userFlag.sprite = Manager<UIData>.Get().GetCountryFlagSprite(Manager<WclManager>.Get().userCountry.country_code);
        userFlag.gameObject.SetActive(true);
        countryRank.text = "#" + Manager<WclManager>.Get().userCountry.rank;

        string userCountryStr = LocalizationManager.Instance.GetLocaleString(Manager<WclManager>.Get().userCountry.country_code);
        userCountry.text = userCountryStr;

        userRank.text = "#" + Manager<WclManager>.Get().userData.rank;
        userPoints.text = Manager<WclManager>.Get().userData.winnings.ToString();

        // Zero winnings shows the no-contribution block; any other value shows the contribution
        // block.
        yesContribution.gameObject.SetActive(Manager<WclManager>.Get().userData.winnings != 0);
        noContribution.gameObject.SetActive(!(Manager<WclManager>.Get().userData.winnings != 0));
    }

    private void SetupReward()
    {
        // These are leaderboard-side values; OnRewardResponse overwrites both with the server
        // award.
        prizeAmount = Manager<WclManager>.Get().GetRewardPrize();
        isCash = Manager<WclManager>.Get().GetRewardIsCash();
        
        RefreshReward();
    }

    private void RefreshReward()
    {
        if (isCash)
        {
            cashIcon.sprite = cashSprite;
        }
        else
        {
            cashIcon.sprite = coinSprite;
        }

        // Resets the icon tint and re-enables the collect button, which CollectReward disables.
        cashIcon.color = Color.white;
        wonCashCount.text = prizeAmount.ToString();
        collectButton.interactable = true;

        if (collectFx != null)
        {
            collectFx.Stop();
        }
    }

    private void SetupBottomText()
    {
        var customTag = visibleEvent.customEventTag;

        // Only three tags are handled; any other tag leaves both containers as they were. In the
        // group phase with an active event, the countdown runs to activeEvent.secsToStart, and its
        // end leads to EndTimer_OnCountdownEnded.
        if (customTag == "world_group_phase")
        {
            if (activeEvent != null)
            {
                timerContainer.SetActive(true);
                endTimer.SetRemainigTime(activeEvent.secsToStart);

                noWaitForNextPhaseContainer.SetActive(false);
            }
            else
            {
                timerContainer.SetActive(false);
            }
        }
        else if (customTag == "world_final_phase")
        {
            timerContainer.SetActive(false);
            noWaitForNextPhaseContainer.SetActive(true);
        }
        else if(customTag == "world_cup")
        {
            timerContainer.SetActive(false);
            noWaitForNextPhaseContainer.SetActive(true);
        }
    }
    
    private void ConfigureWithCollect()
    {
        // Enters the CanCollect sub-state; OnOutAnimationEnded leaves it through Back.
        Manager<StateManagement.AppStateManager>.Get().ChangeState(StateManagement.State.SpecialEventEndPage, "CanCollect");

        // Each container changes only when its current state differs; RefreshLayout then
        // recomputes the vertical group for the new set of children.
        if (!logoContainer.activeInHierarchy)
        {
            logoContainer.SetActive(true);
        }

        if (logoSmallContainer.activeInHierarchy)
        {
            logoSmallContainer.SetActive(false);
        }

        if (leaderboardContainer.activeInHierarchy)
        {
            leaderboardContainer.SetActive(false);
        }

        if (!rewardContainer.activeInHierarchy)
        {
            rewardContainer.SetActive(true);
        }

        if (bottomTextContainer.activeInHierarchy)
        {
            bottomTextContainer.SetActive(false);
        }

        if (!topEmptySpace.activeInHierarchy)
        {
            topEmptySpace.SetActive(true);
        }

        verticalGroup.RefreshLayout();
    }

    /// <summary>
    /// The reverse of ConfigureWithCollect: small logo, leaderboard and bottom text instead of the
    /// big logo and reward. It also starts the back button animation.
    /// </summary>
    private void ConfigureWithoutCollect()
    {
        if (logoContainer.activeInHierarchy)
        {
            logoContainer.SetActive(false);
        }

        if (!logoSmallContainer.activeInHierarchy)
        {
            logoSmallContainer.SetActive(true);
        }

        if (!leaderboardContainer.activeInHierarchy)
        {
            leaderboardContainer.SetActive(true);
        }

        if (rewardContainer.activeInHierarchy)
        {
            rewardContainer.SetActive(false);
        }

        if (!bottomTextContainer.activeInHierarchy)
        {
            bottomTextContainer.SetActive(true);
        }

        if (topEmptySpace.activeInHierarchy)
        {
            topEmptySpace.SetActive(false);
        }

        verticalGroup.RefreshLayout();

        btBackAnimation.StartAnimation();
    }

    /// <summary>
    /// Runs at the end of the out phase of the out-then-in animation started by SignalChange. It
    /// unsubscribes itself so it runs once per collect.
    /// </summary>
    private void OnOutAnimationEnded()
    {
        Manager<StateManagement.AppStateManager>.Get().Back(false, false, false);
        ConfigureWithoutCollect();

        inAndOutAnimation.OnOutAnimationEndListeners -= OnOutAnimationEnded;

        if (fireworksRef != null)
        {
            Destroy(fireworksRef.gameObject);
            fireworksRef = null;
        }

        if (cupParticleRef != null)
        {
            Destroy(cupParticleRef.gameObject);
            cupParticleRef = null;
        }

        // Recreates the cup effect destroyed above; an existing downfall is kept because
        // downfallRef is still set.
        StartDownfall();
    }

    private void StartFireworks()
    {
        // Returns until extra data is loaded; OnExtraDataLoaded calls it again once the data
        // arrives.
        if (extraDataSo == null)
        {
            return;
        }
        
        fireworksRef = Instantiate(fireworksEffect, fireworksPlaceholder);
        fireworksRef.Play();

        // The sound loop is sized to the particle system's main duration and starts after 0.6
        // seconds.
        StartCoroutine(FireworksSound(fireworksRef.main.duration, 0.6f));

        // Marks the fireworks as seen for this event id, so the no-reward paths skip them later.
        Manager<UserPlayerPrefsHandler>.Get().SetWorldChampionshipSawFireworks(visibleEvent.id);
    }

    private void StartDownfall()
    {
        if (extraDataSo == null)
        {
            return;
        }


        // The downfall needs a prefab, a known winner and no live instance.
        if (extraDataSo.endPageDownfallEffect != null && !string.IsNullOrEmpty(winningCountry) && downfallRef == null)
        {
            downfallRef = Instantiate(extraDataSo.endPageDownfallEffect, downfallPlaceholder);

            // Defaults to the first gradient and switches to the entry whose countryCode matches
            // winningCountry.
            Gradient colorGradient = countryColors[0].colors;

            foreach (var colorData in countryColors)
            {
                if (colorData.countryCode == winningCountry)
                {
                    colorGradient = colorData.colors;
                    break;
                }
            }

            var em = downfallRef.main;
            em.startColor = colorGradient;

            downfallRef.Play();
        }

        // The cup effect is independent of the winner and spawns once until destroyed.
        if (extraDataSo.endPageCupEffect != null && cupParticleRef == null)
        {
            cupParticleRef = Instantiate(extraDataSo.endPageCupEffect, fireworksPlaceholder);
            cupParticleRef.Play();
        }
    }

    private IEnumerator SignalChange(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        inAndOutAnimation.OnOutAnimationEndListeners += OnOutAnimationEnded;

        inAndOutAnimation.MovementOut = true;
        inAndOutAnimation.outThenIn = true;
        inAndOutAnimation.StartAnimation();
    }

    private IEnumerator FireworksSound(float totalDuration, float initialWaitTime)
    {
        float fireworksDuration = 2.7f;
        float totalElapsed = 0f;
        float remainingToFireworks = fireworksDuration;

        // Worked example with totalDuration 6: count = ceil(6 / 2.7) = 3. The first play after the
        // 0.6-second wait makes it 2, the restart at 2.7 seconds makes it 1, and the restart at
        // 5.4 seconds makes it 0, so that play gets the extra 0.4 argument. The loop ends once
        // more than 6 seconds have passed, not counting the initial wait.
        int count = Mathf.CeilToInt(totalDuration / fireworksDuration);

        GameAudioManager.Instance.PlaySound("menu_career_crowd");

        yield return new WaitForSeconds(initialWaitTime);

        count--;
        GameAudioManager.Instance.PlaySound("menu_career_fireworks");

        while (totalElapsed <= totalDuration)
        {
            // On a restart frame the countdown is not decremented, so each cycle lasts 2.7 seconds
            // plus one frame.
            if (remainingToFireworks <= 0f)
            {
                count--;
                GameAudioManager.Instance.StopSound("menu_career_fireworks");

                if (count <= 0)
                {
                    GameAudioManager.Instance.PlaySound("menu_career_fireworks", 0.4f);
                }
                else
                {
                    GameAudioManager.Instance.PlaySound("menu_career_fireworks");
                }

                remainingToFireworks = fireworksDuration;
            }
            else
            {
                remainingToFireworks -= Time.deltaTime;
            }

            totalElapsed += Time.deltaTime;

            yield return null;
        }

        GameAudioManager.Instance.PlaySound("menu_career_crowd");
    }

    /// <summary>
    /// Marks the award as consumed whatever the result. A null result or null award falls through
    /// to the no-reward layout.
    /// </summary>
    public void OnRewardResponse(soccer.seasonal_leaderboard_result leaderboardResult)
    {
        AwardReceived = false;
        AwardConsumed = true;

        rewardRequestOngoingTimer = -1f;

        ActivateAll();

        if ((leaderboardResult != null) && (leaderboardResult.award != null))
        {
            // The server amount is cast to int, and the award type decides between cash and coins.
            prizeAmount = (int)leaderboardResult.award.amount;

            isCash = (leaderboardResult.award.type == soccer.leaderboard_award.result_type.RESULT_TYPE_CASH);

            inAndOutAnimation.MovementOut = false;
            inAndOutAnimation.outThenIn = false;
            inAndOutAnimation.StartAnimation();

            ConfigureWithCollect();
            RefreshReward();

            canGoBack = false;
            shouldCollectReward = true;

            StartFireworks();
        }
        else
        {
            if (!Manager<UserPlayerPrefsHandler>.Get().GetWorldChampionshipSawFireworks(visibleEvent.id))
            {
                StartFireworks();
            }

            inAndOutAnimation.MovementOut = false;
            inAndOutAnimation.outThenIn = false;
            inAndOutAnimation.StartAnimation();

            ConfigureWithoutCollect();

            canGoBack = true;
            shouldCollectReward = false;

            StartDownfall();
        }
    }

    private void OnAvatarReceived(Sprite avatarSprite, string requestedUrl)
    {
        // Drops answers for a URL other than the latest one from SetupProfileAndContribution.
        if (avatarUrl != requestedUrl)
        {
            return;
        }

        userAvatar.sprite = avatarSprite;
        userAvatar.gameObject.SetActive(true);

        if (loadingAvatar != null)
        {
            loadingAvatar.SetActive(false);
        }
    }

    private void OnAvatarFailedReceived(string requestedUrl)
    {
        if (avatarUrl != requestedUrl)
        {
            return;
        }

        userAvatar.sprite = Manager<UIData>.Get().DefaultAvatarSprite;
        userAvatar.gameObject.SetActive(true);

        if (loadingAvatar != null)
        {
            loadingAvatar.SetActive(false);
        }
    }

    void Update()
    {
        // For example, with no answer the request is repeated about every 6 seconds, and the timer
        // restarts at 0 each time. Polling stops when OnLeaderboardUpdate or OnDisable sets it to
        // -1.
        if (leaderboardsRequestOngoingTimer >= 0f)
        {
            leaderboardsRequestOngoingTimer += Time.deltaTime;

            if (leaderboardsRequestOngoingTimer > REQUEST_LEADERBOARD_DELTA)
            {
                leaderboardsRequestOngoingTimer = 0f;
                Manager<WclManager>.Get().OnRequestLeaderboardUpdate();
            }
        }
    }

    /// <summary>
    /// Stops polling while the page is inactive; Signal_OnShow restarts the timer on the next show.
    /// </summary>
    private void OnDisable()
    {
        leaderboardsRequestOngoingTimer = -1f;
        rewardRequestOngoingTimer = -1f;
    }

    #region ISpecialEventStateListener

    public void OnEventRamDataLoaded(int eventId, SpecialEventDataSO scriptableObject)
    {
        // Ignores data for any event other than the one on screen.
        if (visibleEvent != null && visibleEvent.id == eventId)
        {
            so = scriptableObject;
            SetupLogoBgColors();
        }
    }

    public void OnCupRamDataLoaded(SpecialEventCupSO scriptableObject)
    {
    }

    #endregion

    void OnExtraDataLoaded(string pckName, SpecialEventExtraDataSO dataSo)
    {
        SpecialEventsManager evMgr = Manager<SpecialEventsManager>.Get();

        string extraDataName = string.Empty;

        if (evMgr.HasActiveEvent())
        {
            extraDataName = evMgr.GetActiveEvent().thisEvent.extraDataPackageName;
        }
        else if (evMgr.HasVisibleEvent())
        {
            extraDataName = evMgr.GetVisibleEvent().thisEvent.extraDataPackageName;
        }

        // Packages other than the current event's are ignored, and the handler stays subscribed
        // until the match arrives.
        if (pckName == extraDataName)
        {
            extraDataSo = dataSo;
            logo.sprite = dataSo.cupSprite;
            logoSmall.sprite = dataSo.cupSprite;
            bannerImage.sprite = dataSo.banner;

            string locId = dataSo.GetLocalizationById("has_ended_text");

            if (!string.IsNullOrEmpty(locId))
            {
                endLabel.text = LocalizationManager.Instance.GetLocaleString(locId);
            }
            else
            {
                endLabel.text = string.Empty;
            }

            locId = dataSo.GetLocalizationById("next_event_text");

            if (!string.IsNullOrEmpty(locId))
            {
                tfBottomText.text = LocalizationManager.Instance.GetLocaleString(locId);
            }
            else
            {
                tfBottomText.text = string.Empty;
            }

            evMgr.OnExtraDataLoaded -= OnExtraDataLoaded;

            // Fireworks and downfall wait until the extra data exists, because both return early
            // while extraDataSo is null.
            if (!Manager<UserPlayerPrefsHandler>.Get().GetWorldChampionshipSawFireworks(visibleEvent.id))
            {
                StartFireworks();
            }

            StartDownfall();
        }
    }

    /// <summary>
    /// Links a country code to the gradient used to color the downfall particles.
    /// </summary>
    [System.Serializable]
    struct CountryColors
    {
        public string countryCode;
        public Gradient colors;
    }

    /// <summary>
    /// One slot per leaderboard place; index 0 is the winner.
    /// </summary>
    [System.Serializable]
    struct Top3Info
    {
        public Image flag;
        public LocalizedText countryName;
    }
}
