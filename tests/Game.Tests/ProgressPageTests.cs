/*
 * Drives the special event progress page through the game's scene. Each test starts the game up to
 * MainPage with EventPages and enters the page by tapping SpecialEventButton, then enterBtn. It
 * then reads texts, popup counts and the avatar spinner off whatever page UIManager currently
 * shows as active. The helpers look components up by object name on that active page, so they only
 * give results after a tap has switched pages.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class ProgressPageTests
{
    private readonly ITestOutputHelper output;

    public ProgressPageTests(ITestOutputHelper output)
    {
        this.output = output;
    }

    /// <summary>
    /// Find uses First, so this throws when the active page has no Text of that name.
    /// </summary>
    private static string Text(string name) => EventPages.Find<Text>(name).text;

    // The info popups open on the active page (the prefab itself stays hidden).
    private static int InfoPopups => UIManager.Instance.ActivePage.GetComponentsInChildren<UIWCprogressInfo>().Length;

    /// <summary>
    /// Find searches inactive children too, so a hidden spinner is still found and reads false
    /// instead of throwing.
    /// </summary>
    private static bool AvatarLoading => EventPages.Find<Transform>("loadingAvatar").gameObject.activeSelf;

    private static void Enter()
    {
        EventPages.Tap("SpecialEventButton");
        EventPages.Tap("enterBtn");
        Assert.Equal("WCProgressPage", EventPages.Page);
    }

    [Fact]
    public void AfterAnEntryThePageShowsTheEventAndTheInfoPopupOnTheFirstVisitOnly()
    {
        // Setup gives the first player's first product a quantity of 1; the footer count reads 1
        // on the first visit and 0 on the second, after the entry.
        using (EventPages game = new EventPages(d => d.players[0].products[0].quantity = 1))
        {
            Enter();
            // The test allows up to 5 s for the avatar download to finish before any text is read.
            Assert.True(EventPages.Wait(() => !AvatarLoading, 5f));
            output.WriteLine(GameScene.Texts());
            Assert.Equal("World Championship", Text("eventName"));
            Assert.Equal("1", Text("footerBarTicketsCount"));
            Assert.Equal("900", Text("pointCount"));
            Assert.Equal(1, InfoPopups);
            Assert.Equal("World Championship", UIManager.Instance.ActivePage.GetComponentsInChildren<UIWCprogressInfo>()[0].title.text);

            EventPages.Tap("CloseButton");
            Assert.Equal(0, InfoPopups);
            EventPages.Tap("BackButton");
            Assert.Equal("MainPage", EventPages.Page);
            // The avatar is in the cache now: both pages take it at once.
            EventPages.Tap("SpecialEventButton");
            Assert.False(AvatarLoading);
            EventPages.Tap("enterBtn");
            Assert.False(AvatarLoading);
            Assert.Equal("0", Text("footerBarTicketsCount"));
            Assert.Equal(0, InfoPopups);
            Assert.Empty(EngineHost.Exceptions);
        }
    }

    [Fact]
    public void BackWithTheInfoPopupOpenClosesOnlyThePopup()
    {
        using (EventPages game = new EventPages())
        {
            Enter();
            // The open info popup takes the first Back; only the second Back leaves the page.
            EventPages.Tap("BackButton");
            Assert.Equal(0, InfoPopups);
            Assert.Equal("WCProgressPage", EventPages.Page);
            EventPages.Tap("BackButton");
            Assert.Equal("MainPage", EventPages.Page);
        }
    }

    [Fact]
    public void TheEventEndingWhileShownLeadsToTheEndRewardPage()
    {
        using (EventPages game = new EventPages())
        {
            Enter();
            // Moving the master clock far forward ends the event, and a single frame is enough for
            // the shown page to react.
            TimeManager.Instance.MasterSource.TotalTime = 3950f;
            EngineHost.RunFrame();
            Assert.Equal("WCEndRewardPage", EventPages.Page);
            // The page shown asks for the award: the request was armed.
            Assert.True(EventPages.Wait(() => game.Answered(soccer.req.req_type.special_event_award) > 0));
        }
    }
}
