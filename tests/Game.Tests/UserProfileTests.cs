/*
 * Tests the user profile popup in the running game. Start opens an EventPages session, optionally
 * editing the server data, and Panel sets the otherZoomType configuration value and finds the
 * popup. Open then asks UIRoot to show one user's profile. Tests wait for the header and record
 * fields, the avatar and the event cups to load, then drive zoom, back, forced close and scrolling
 * by taps, messages or direct calls. Each case runs in its own using block, so its session is
 * disposed before the next one starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using soccer;
using Stubs;
using UnityEngine;
using Xunit;

public class UserProfileTests
{
    // The tests' waits last up to 60 s unless told.
    private static bool Wait(Func<bool> condition, float seconds = 60f)
    {
        return EventPages.Wait(condition, seconds);
    }

    // The game started by its scene, logged in to the stand-in, its first page up (no award waiting to take it to
    // the end reward page); setup changes the stand-in's data first.
    private static EventPages Start(Action<ServerData> setup = null)
    {
        return new EventPages(setup, until: () => EventPages.Page != null, seconds: 60f);
    }

    // The profile popup, zoomFor being the "otherZoomType" parameter.
    private static UIUserDataPanel Panel(int zoomFor)
    {
        ((Dictionary<string, object>)ConfigurationManager.Instance.Data["generalParameters"])["otherZoomType"] = (double)zoomFor;
        // Passing true includes inactive objects, so the panel is found before any profile has
        // been shown.
        return UIManager.Instance.GetComponentInChildren<UIUserDataPanel>(true);
    }

    private static UIUserDataPanel Open(string userId, int zoomFor)
    {
        // Panel is called before the show request, so otherZoomType is already set when the
        // profile opens.
        UIUserDataPanel panel = Panel(zoomFor);
        UIRoot.Instance.ShowUserInfoPanelForUserId(userId);
        return panel;
    }

    // The zoom button once the avatar has come (or failed to come).
    private static bool ZoomOffered(UIUserDataPanel panel)
    {
        // This fails if the avatar loader is still on after 60 s, and the zoom button is read only
        // once loading has ended, whether the avatar came or not.
        Assert.True(Wait(() => !panel.userDataHeader.loadingAvatar.activeSelf));
        return panel.userDataHeader.btZoom.activeSelf;
    }

    private static int[] Cups(UIUserDataPanel panel)
    {
        // Each cup element in the scroller root reports its event id in child order, which is the
        // displayed order.
        return panel.userDataHeader.scrollerRoot.GetComponentsInChildren<UISliderElement>().Select(e => e.Content.eventId).ToArray();
    }

    [Fact]
    public void ProfileOpensFilledAndClosesOnTwoBacksAfterAZoom()
    {
        using (Start())
        {
            UIUserDataPanel panel = Open("u1003", 0);
            UIUserDataHeader header = panel.userDataHeader;
            Assert.Same(panel, UIManager.Instance.FrontPopup.GetComponent<UIUserDataPanel>());
            // The name and the event cups fill separately, so both must be done before any field
            // is read.
            Assert.True(Wait(() => header.tfName.text.Length > 0 && !header.loadingEventCups.activeSelf));
            Assert.Equal(("Ben_1290", "20"), (header.tfName.text, header.tfLevel.text));
            Assert.Contains("id: u1003", header.tfUserId.text);
            UIUserDataContent record = panel.userDataContent;
            Assert.Equal(("120", "71", "21000", "4"), (record.tfMatchesPlayed.text, record.tfMatchesWon.text, record.tfWinnings.text, record.tfLastMatchScore.text));
            Assert.Same(Manager<UIData>.Get().GetCountryFlagSprite("BR"), header.userFlag.sprite);
            // Cup 800 (silver, event 1) before cup 801 (bronze, event 2); all fit, so no "+N".
            Assert.Equal(new[] { 1, 2 }, Cups(panel));
            Assert.False(header.cupsCountText.gameObject.activeSelf);
            Assert.True(ZoomOffered(panel));

            Assert.True(GameScene.Tap("btZoom"));
            EngineHost.RunFor(1f);
            // The first back closes only the zoomed image, and the popup stays in front.
            Assert.True(header.ZoomedImageOpen && header.zoomedImageRoot.activeSelf);
            panel.SendMessage("OnBackButtonAction");
            EngineHost.RunFor(1f);
            Assert.False(header.zoomedImageRoot.activeSelf);
            Assert.Same(panel, UIManager.Instance.FrontPopup.GetComponent<UIUserDataPanel>());

            panel.SendMessage("OnBackButtonAction");
            EngineHost.RunFor(1f);
            // The second back closes the popup and empties the slider content, leaving no cup
            // children.
            Assert.Null(UIManager.Instance.FrontPopup);
            Assert.False(panel.gameObject.activeSelf);
            Assert.Equal(0, header.scrollerRoot.GetComponent<UISliderComponent>().content.childCount);
            Assert.Empty(EngineHost.Exceptions);
        }
    }

    [Fact]
    public void CupsComeInTierOrderAndTheirArtAsTheyScrollIn()
    {
        // Tier 3 first (higher id first), then 2, then 1; cup 999 is of no event.
        using (Start(d =>
        {
            List<ServerData.Product> cups = d.players.First(p => p.id == "u1005").cups;
            // Each pair is {cup item id, quantity}, with quantity as the tier. The order is then
            // 803 (tier 3, event 4), 800 (tier 3, event 1), 802 (tier 2, event 3) and 801 (tier 1,
            // event 2), giving {4, 1, 3, 2}, and 999 is dropped.
            foreach (int[] cup in new[] { new[] { 801, 1 }, new[] { 800, 3 }, new[] { 999, 3 }, new[] { 802, 2 }, new[] { 803, 3 } })
            {
                cups.Add(new ServerData.Product { id = cup[0], quantity = cup[1] });
            }
        }))
        {
            UIUserDataPanel panel = Panel(0);
            UIUserDataHeader header = panel.userDataHeader;
            UISliderComponent slider = header.scrollerRoot.GetComponent<UISliderComponent>();
            // With two visible slots and four cups, the overflow label reads "+2", and only the
            // first two show their logos. The gold flag is on only for the two tier-3 cups.
            slider.maxVisibleElements = 2;
            UIRoot.Instance.ShowUserInfoPanelForUserId("u1005");
            Assert.True(Wait(() => slider.canBeUpdated));
            EngineHost.RunFor(0.2f);
            Assert.Equal(new[] { 4, 1, 3, 2 }, Cups(panel));
            Assert.Equal("+2", header.cupsCountText.text);
            UISliderElement[] row = header.scrollerRoot.GetComponentsInChildren<UISliderElement>();
            Assert.Equal(new[] { true, true, false, false }, row.Select(e => e.goldFlag.activeSelf));
            Assert.Equal(new[] { true, true, false, false }, row.Select(e => e.logo.gameObject.activeSelf));

            // Scrolled by one: the first leaves the view and the third comes in with its art.
            slider.content.anchoredPosition = new Vector2(-slider.elementStep, 0f);
            EngineHost.RunFor(0.2f);
            Assert.Equal(new[] { false, true, true, false }, row.Select(e => e.inView));
            Assert.True(row[2].logo.gameObject.activeSelf);

            // A tapped cup is presented.
            row[1].button.onClick.Invoke();
            Assert.True(header.cupInformationRoot.activeSelf);
            Assert.Equal("Won the gold cup", header.tfWonTheCup.text);
            Assert.Empty(EngineHost.Exceptions);
        }
    }

    [Fact]
    public void OwnCupsAllOfUnconfiguredEventsOrOfNoTierShowTheEmptyState()
    {
        // Cup 999 is of no configured event; a quantity of 4 is of no tier.
        foreach (Action<ServerData.Product> cup in new Action<ServerData.Product>[] { c => c.id = 999, c => c.quantity = 4 })
        {
            // Each action edits u1001's first cup: id 999 has no configured event and quantity 4
            // has no tier. Either way, once the cups finish loading within 5 s, the empty-state
            // text shows.
            using (Start(d => cup(d.players.First(p => p.id == "u1001").cups[0])))
            {
                UIUserDataHeader header = Open("u1001", 0).userDataHeader;
                Assert.True(Wait(() => !header.loadingEventCups.activeSelf, 5f));
                Assert.Equal("Play special events to win cups", header.noCupsText.text);
            }
        }
    }

    [Fact]
    public void AForcedCloseInCareerModeGivesTheMapItsDragBack()
    {
        using (Start())
        {
            // isInCareerMode is static, so the finally block resets it and later tests don't run
            // in career mode.
            GameManager.isInCareerMode = true;
            try
            {
                UIUserDataPanel panel = Open("u1003", 0);
                QuantizedDragMovementHandler drag = Manager<Career3DManager>.Get().quantizedDragMovementHandler;
                Assert.False(drag.userInteractable);
                // Opening the profile in career mode turned off the map's drag handling, and a
                // forced close through Signal_OnCloseRelease(true) turns it back on.
                panel.Signal_OnCloseRelease(true);
                EngineHost.RunFor(1f);
                Assert.False(panel.gameObject.activeSelf);
                Assert.True(drag.userInteractable);
            }
            finally
            {
                GameManager.isInCareerMode = false;
            }
        }
    }

    [Fact]
    public void AReplyForAnotherUserIsDroppedAndTenSecondsWithoutDataLeaveThePopupUnfilled()
    {
        using (Start())
        {
            UIUserDataPanel panel = Panel(0);
            // Cleo's reply comes first, while the popup waits for Ben's.
            ServerConnection.Instance.GetOpponentInfo("u1004", true);
            UIRoot.Instance.ShowUserInfoPanelForUserId("u1003");
            Assert.True(Wait(() => panel.userDataHeader.tfName.text.Length > 0));
            Assert.Equal("Ben_1290", panel.userDataHeader.tfName.text);
            panel.SendMessage("OnBackButtonAction");
            EngineHost.RunFor(1f);

            // Nobody answers for an unknown user; a reply after ten seconds is too late.
            UIRoot.Instance.ShowUserInfoPanelForUserId("u9999");
            // 10.2 s passes the ten-second limit with no reply for u9999, so the later
            // OnDataReceived is ignored: the name and id stay empty and the cup loader stays on.
            EngineHost.RunFor(10.2f);
            panel.OnDataReceived(new user_data { user_id = "u9999", display_name = "Late", country_code = "PT" });
            EngineHost.RunFor(0.5f);
            Assert.Equal(("", ""), (panel.userDataHeader.tfName.text, panel.userDataHeader.tfUserId.text));
            Assert.True(panel.userDataHeader.loadingEventCups.activeSelf);
        }
    }

    [Fact]
    public void ZoomIsNeverOfferedForAGuestAndOnlyForFriendsWhenSoSet()
    {
        using (Start())
        {
            // u1002 gets no zoom even with setting 0, under which u1003 was offered one in the
            // first test.
            Assert.False(ZoomOffered(Open("u1002", 0)));
        }
        // Ben is the player's friend in the login reply, Cleo is not.
        foreach (string user in new[] { "u1003", "u1004" })
        {
            using (Start())
            {
                // With setting 1 only the friend u1003 gets zoom, and each user runs in a fresh
                // session.
                Assert.Equal(user == "u1003", ZoomOffered(Open(user, 1)));
            }
        }
    }
}
