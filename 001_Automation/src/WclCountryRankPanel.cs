/*
 * Drives a scrolling country leaderboard. It feeds the country list from WclManager into an
 * SScrollerController, can pin the user's country row in a footer, and shows a tap-prompt balloon
 * over that row. Setup runs once per enable: straight from OnEnable when a list is already cached,
 * otherwise from the first OnLeaderboardUpdate after a request. About a second after setup the
 * manager releases buffered points. The OnUserScoredPoints that follows slides the user's row to
 * its new rank, the footer then follows, and scrolling stays locked until that chain ends.
 * OnDisable unhooks every handler this class attached and settles a move still in flight.
 */
using UnityEngine;
using UI.SmartScroller;
using System.Collections;
using System.Collections.Generic;
using soccer;

public class WclCountryRankPanel : MonoBehaviour
{
    public SScrollerController controller;
    public SScrollerItemFocus footer;
    public RectTransform scrollerMask;
    public RectTransform scrollerContainer;
    public GameObject moreImage;
    public WclCountryRankItem prefab;
    public CanvasGroup loading;
    /// <summary>
    /// Tap-prompt balloon currently shown; null means none, which lets Update and SetupInfoBubble
    /// place a new one.
    /// </summary>
    private InfoBalloonImage balloon;
    private List<leaderboard_country_entry> countries;
    /// <summary>
    /// TimeManager time of the last scroll or finished row move; 0 means none yet, which keeps
    /// Update from showing the balloon.
    /// </summary>
    private float lastScrollTime;
    /// <summary>
    /// Time after which Update re-enables scrolling; -1 means nothing is scheduled.
    /// </summary>
    private float enableScrollAfterTime = -1f;
    /// <summary>
    /// Set by any tap on a list or footer row; it suppresses the balloon until the next OnEnable
    /// resets it.
    /// </summary>
    private bool wasItemTaped;
    public bool focusOnPlayer;
    /// <summary>
    /// True while the user's row is, or is about to be, moved to a new rank; scrolling and the
    /// balloon wait for it to clear.
    /// </summary>
    private bool animatingItems;
    /// <summary>
    /// Remembers that this enable started with buffered points, so OnDisable asks the manager for a
    /// fresh leaderboard.
    /// </summary>
    private bool hasAnimateItems;
    /// <summary>
    /// Keeps Init from running twice per enable, since both OnEnable and OnLeaderboardUpdate can
    /// call it.
    /// </summary>
    private bool inited;

    void Init()
    {
        // With no footer, focusOnPlayer starts the list at the user's row; ranks are 1-based, so
        // rank 7 gives index 6.
        int initialIndex = focusOnPlayer && footer == null ? (int)(WclManager.Get().userCountry.rank - 1) : 0;

        controller.OnItemClick += OnItemClick;
        // A null list sets up zero items.
        controller.Setup(prefab, countries != null ? countries.Count : 0, initialIndex, 0.5f);
        controller.OnScrolling += OnControllerScrolling;
        controller.OnMoveItem += OnMovingItem;

        SetupFooter();

        WclManager.Get().OnUserScoredPoints += OnUserScoredPoints;

        if (loading != null)
            loading.gameObject.SetActive(false);

        if (!WclManager.Get().HasToUpdatePlayerScore())
        {
            // OnDesireLeaderboardUpdate is consulted only when no request is outstanding. It sends
            // a request itself once the server's refresh interval has passed, and the loading
            // overlay then covers the wait.
            if (WclManager.Get().leaderboardUpdateRequested || WclManager.Get().OnDesireLeaderboardUpdate())
            {
                if (loading != null)
                    StartCoroutine(ShowLoadingLeaderboards());
            }
            else if (!WclManager.Get().HasToUpdatePlayerScore())
            {
                if (loading != null)
                    loading.gameObject.SetActive(false);
                SetupInfoBubble();
            }
        }

        // Buffered points mean a row move is coming, so scrolling is locked from the start.
        hasAnimateItems = animatingItems = WclManager.Get().HasToUpdatePlayerScore();
        controller.scrollRect.enabled = !animatingItems;
        enableScrollAfterTime = -1f;
        // After one second the manager flushes the buffered points through OnUserScoredPoints and
        // from then on reports new points at once.
        WclManager.Get().ToggleUpdateGraphicDelayed(true, 1f);
        inited = true; 
    }

    void OnEnable()
    {
        // A fresh enable allows the balloon again.
        wasItemTaped = false;

        if (moreImage != null)
            moreImage.gameObject.SetActive(false);

        WclManager.Get().OnLeaderboardUpdate += OnLeaderboardUpdate;

        // With no cached data, Init waits for the OnLeaderboardUpdate that answers this request.
        if (countries == null)
            WclManager.Get().OnRequestLeaderboardUpdate();
        else
            Init();
    }

    void OnDisable()
    {
        controller.OnScrolling -= OnControllerScrolling;
        controller.OnItemClick -= OnItemClick;
        controller.OnMoveItem -= OnMovingItem;

        if (footer != null)
        {
            footer.OnStateChanged -= OnFooterStateChanged;
            footer.OnItemClick -= OnItemClick;
            footer.OnAnimateToPosition -= OnFooterAnimateToIndex;
        }

        WclManager.Get().OnLeaderboardUpdate -= OnLeaderboardUpdate;
        WclManager.Get().OnUserScoredPoints -= OnUserScoredPoints;
        // Turns off live point reporting so points scored while the panel is hidden are buffered.
        WclManager.Get().ToggleUpdateGraphic(false);

        balloon = null;

        // A move was still running. Any buffered points are flushed without re-enabling live
        // updates; this panel no longer hears that event. The rank is then set directly from the
        // winnings, so the data ends where the animation would have left it.
        if (animatingItems)
        {
            WclManager.Get().ToggleUpdateGraphic(true, false);
            int newRank = WclManager.Get().GetRankForWinnings((int)WclManager.Get().userCountry.winnings, (int)WclManager.Get().userCountry.rank);
            WclManager.Get().userCountry.rank = (uint)newRank;
            WclManager.Get().SortCountryLeaderboard();
            controller.RequestUpdate(-1);
            if (footer != null)
                footer.RequestUpdate(-1);
        }

        // OnDesireLeaderboardUpdate only sends a request when the server interval has passed.
        if (hasAnimateItems)
        {
            hasAnimateItems = false;
            WclManager.Get().OnDesireLeaderboardUpdate();
        }

        inited = false;
    }

    void Update()
    {
        // Shows the balloon once the list has been idle for more than a second after the last
        // scroll or move. This needs a footer, no loading overlay, no running move and no tap.
        if (lastScrollTime != 0 && balloon == null && footer != null)
        {
            if (loading == null || !loading.gameObject.activeSelf)
            {
                if (TimeManager.time - lastScrollTime > 1f && !animatingItems && !wasItemTaped)
                {
                    SetupInfoBubble();
                }
            }
        }

        // Once the time set by OnUserScoredPoints has passed, scrolling is enabled on every frame.
        if (enableScrollAfterTime != -1)
        {
            if (TimeManager.time > enableScrollAfterTime)
            {
                controller.scrollRect.enabled = true;
            }
        }
    }

    /// <summary>
    /// Holds the overlay fully opaque for at least 1.4 s and for as long as the request is
    /// outstanding. It then fades alpha from 1 to 0 over 0.2 s and places the balloon.
    /// </summary>
    IEnumerator ShowLoadingLeaderboards()
    {
        loading.gameObject.SetActive(true);
        loading.alpha = 1;
        float duration = 1.4f;
        float t = 0;
        while(t < duration || WclManager.Get().leaderboardUpdateRequested)
        {
            t += TimeManager.deltaTime;
            yield return null;
        }
        duration = 0.2f;
        t = 0;
        while (t < duration)
        {
            t += TimeManager.deltaTime;
            loading.alpha = Mathf.Lerp(1, 0, t / duration);
            yield return null;
        }
        SetupInfoBubble();
        loading.gameObject.SetActive(false);
    }
 
    void SetupFooter()
    {
        if (footer != null)
        {
            int index = (int)WclManager.Get().userCountry.rank - 1;
            footer.OnItemClick += OnItemClick;
            footer.OnStateChanged += OnFooterStateChanged;
            footer.OnAnimateToPosition += OnFooterAnimateToIndex;
            // The second argument is 1 for the first three ranks (indices 0 to 2) and 3 below
            // them.
            footer.FocusOn(index, index <= 2 ? 1 : 3, 0.5f); 
        }
    }

    void SetupInfoBubble()
    {
        if (wasItemTaped)
            return;

        // Anchors to the footer's copy of the user's row when the footer content is active,
        // otherwise to the scroller's row; if neither returns an item, no balloon is shown.
        SScrollItem user = footer != null && footer.content.gameObject.activeSelf ? footer.GetItemAt((int)WclManager.Get().userCountry.rank - 1) : null;
        if (user == null)
            user = controller.GetItemAt((int)WclManager.Get().userCountry.rank - 1);
        if (user != null)
        {
            string textBalloon = LocalizationManager.Instance.GetLocaleString("tap_prompt");
            if (balloon == null)
            {
                balloon = Manager<InfoBalloonShower>.Get().ShowUiInfoBalloon(textBalloon, user.transform as RectTransform, transform, Vector2.one, new Vector3(-14f, 24f));
            }
            else
            {
                balloon.Setup(textBalloon, user.transform as RectTransform, transform, Vector2.one, new Vector3(-14f, 24f));
            }
            // Moving the balloon last among its siblings makes it draw above the rows.
            balloon.transform.SetAsLastSibling();
        }
    }

    void OnItemClick(SScrollItem item, int index)
    {
        // Hides the balloon immediately and blocks it for the rest of this enable.
        wasItemTaped = true;
        if (balloon != null)
        {
            balloon.Hide(0);
            balloon = null;
        }
    }

    void OnLeaderboardUpdate()
    {
        // Arrives after each server response. Init runs only on the first one of an enable; later
        // ones just refocus the footer and redraw.
        countries = WclManager.Get().GetLeaderboardCountries();

        if (!inited)
            Init();

        if (footer != null)
        {
            int index = (int)WclManager.Get().userCountry.rank - 1;
            footer.SetCurrentIndex(index, 0.5f);
            footer.FocusOn(index, index <= 2 ? 1 : 3, 0.5f); 
            footer.RequestUpdate(0);
        }

        controller.RequestUpdate(0);
    }

    void OnUserScoredPoints(int extraPoints)
    {
        // The manager raises this event before it adds the points, so the new rank is searched
        // with winnings plus extraPoints, starting from the current rank.
        int newRank = WclManager.Get().GetRankForWinnings((int)WclManager.Get().userCountry.winnings + extraPoints, (int)WclManager.Get().userCountry.rank);
        if (newRank != WclManager.Get().userCountry.rank)
        {
            // Slides the user's row; the last argument grows with the points, e.g. 5 points give 5
            // * 0.4 + 0.8 = 2.8. Completion arrives in OnMovingItem.
            controller.MoveItem((int)WclManager.Get().userCountry.rank - 1, newRank - 1, 0.08f, extraPoints * 0.4f + 0.8f);
        }
        else
        {
            // An unchanged rank ends the move phase here. The balloon can appear a second later
            // and scrolling returns after extraPoints * 0.4 s.
            animatingItems = false;
            lastScrollTime = TimeManager.time;
            enableScrollAfterTime = TimeManager.time + extraPoints * 0.4f;
        }
    }

    void OnFooterAnimateToIndex(int index, float duration, float delay, float pivot, bool finished)
    {
        if (finished)
        {
            animatingItems = false;
            controller.scrollRect.enabled = true;
            lastScrollTime = TimeManager.time;
        }
    }

    void OnMovingItem(int index, int toIndex, float duration, float delay, bool finished)
    {
        if (finished)
        {
            // Commits the new rank, re-sorts so list order matches it, and redraws every item.
            WclManager.Get().userCountry.rank = (uint)(toIndex + 1);
            WclManager.Get().SortCountryLeaderboard();
            controller.RequestUpdate(-1);
            if (footer != null)
            {
                footer.RequestUpdate(-1);
                // The footer follows over max(0.3, 0.02 per row moved) seconds, e.g. 40 rows give
                // 0.8 s; OnFooterAnimateToIndex ends the move phase when it finishes.
                footer.AnimateToIndex((int)WclManager.Get().userCountry.rank - 1, Mathf.Max(0.3f, Mathf.Abs(toIndex - footer.currentIndex) * 0.02f), 0.1f, 0.5f);
            }
            // With no active footer content the move phase is ended here instead of in
            // OnFooterAnimateToIndex.
            if (footer == null || !footer.content.gameObject.activeSelf)
            {
                controller.scrollRect.enabled = true;
                lastScrollTime = TimeManager.time;
                animatingItems = false;
            }
        }
        else if (balloon != null)
        {
            // Any move still in progress hides the balloon.
            balloon.Hide(0);
            balloon = null;
        }
    }

    void OnFooterStateChanged(SScrollerItemFocus.State state, SScrollerItemFocus.State prevState)
    {
        // The more indicator shows only when the footer is not Disabled and has more than one
        // visible row.
        if (moreImage.activeSelf != (state != SScrollerItemFocus.State.Disabled))
        {
            moreImage.SetActive(state != SScrollerItemFocus.State.Disabled);
        }

        moreImage.SetActive(moreImage.activeSelf && this.footer.visibleCount > 1);
        RectTransform moreTransform = moreImage.transform as RectTransform;
        // Gap between the footer and the list: 12 with the indicator, 2 without.
        float space = moreImage.activeSelf ? 12 : 2;
        float footerUp = 22f;

        // Bottom: the mask's bottom edge is raised by the footer height plus the gap, and the
        // indicator sits 22 above the footer.
        if (state == SScrollerItemFocus.State.Bottom)
        {
            scrollerMask.offsetMin = new Vector2(scrollerMask.offsetMin.x, footer.parentSize.y + space);
            scrollerMask.offsetMax = new Vector2(scrollerMask.offsetMax.x, 0);

            scrollerContainer.offsetMax = new Vector2(scrollerContainer.offsetMax.x, 0);

            moreTransform.anchorMin = moreTransform.anchorMax = new Vector2(0.5f, 0);
            moreTransform.anchoredPosition = new Vector2(-3, footer.parentSize.y + footerUp);
        }
        else if (state == SScrollerItemFocus.State.Top)
        {
            // Top: the mask's top edge is lowered by the same amount, and the container's top
            // offset grows by it, less 6 when the indicator shows.
            scrollerMask.offsetMin = new Vector2(scrollerMask.offsetMin.x, 0);
            scrollerMask.offsetMax = new Vector2(scrollerMask.offsetMax.x, -(footer.parentSize.y + space));

            scrollerContainer.offsetMax = new Vector2(scrollerContainer.offsetMax.x, footer.parentSize.y + space - (moreImage.gameObject.activeSelf ? 6 : 0));

            moreTransform.anchorMin = moreTransform.anchorMax = new Vector2(0.5f, 1);
            moreTransform.anchoredPosition = new Vector2(-3, -footer.parentSize.y);
        }
        else
        {
            // Disabled: all offsets return to 0 and scrolling is re-enabled. A footer with more
            // than one visible row is refocused with 1 as the second argument.
            if (footer.visibleCount > 1)
                footer.FocusOn((int)WclManager.Get().userCountry.rank - 1, 1, 0.5f);
            scrollerMask.offsetMin = new Vector2(scrollerMask.offsetMin.x, 0);
            scrollerMask.offsetMax = new Vector2(scrollerMask.offsetMax.x, 0);

            scrollerContainer.offsetMax = new Vector2(scrollerContainer.offsetMax.x, 0);

            controller.scrollRect.enabled = true;
        }

        // When the footer leaves Disabled, it is resynced to the user's current index.
        if (prevState == SScrollerItemFocus.State.Disabled && state != SScrollerItemFocus.State.Disabled)
        {
            footer.SetCurrentIndex((int)WclManager.Get().userCountry.rank - 1, 0.5f);
        }
    }

    void OnControllerScrolling()
    {
        if (balloon != null)
        {
            // Scrolling hides the balloon only when no footer is active in the hierarchy.
            if (footer == null || !footer.content.gameObject.activeInHierarchy)
            {
                balloon.Hide(0);
                balloon = null;
            }
        }

        // Restarts the one-second idle timer that Update uses for the balloon.
        lastScrollTime = TimeManager.time;
    }

    public void OnMaxItemsChanged(Vector2 maxItems)
    {
        RectTransform world = transform as RectTransform;
        RectTransform rect = controller.transform as RectTransform;
        // Panel and controller heights follow the row count: up to 6 gives 370/357, 9 or more
        // gives 486/473, and anything between gives 428/415. The controller is always 13 shorter.
        if (maxItems.y <= 6)
        {
            world.sizeDelta = new Vector2(world.sizeDelta.x, 370);
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, 357);
            controller.SetDirty();
        }
        else if (maxItems.y >= 9)
        {
            world.sizeDelta = new Vector2(world.sizeDelta.x, 486);
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, 473);
            controller.SetDirty();
        }
        else
        {
            world.sizeDelta = new Vector2(world.sizeDelta.x, 428);
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, 415);
            controller.SetDirty();
        }

        // Re-anchors the balloon to the resized rows unless a move or the loading overlay is in
        // progress.
        if (!animatingItems)
        {
            if (loading == null || !loading.gameObject.activeSelf)
            {
                SetupInfoBubble();
            }
        }
    }
}
