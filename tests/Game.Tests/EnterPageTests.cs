/*
 * Tests the special event's enter page, reached from the main page with the SpecialEventButton.
 * Each test starts EventPages, and most pass a lambda that edits the first player's record. The
 * tests check the state and sub-state the app state manager chooses, the page's texts, and what
 * the enter, info and back buttons do. Entry requests are counted with Answered and log lines are
 * read from game.Log. The main sub-states are EnterWithTicket, LevelTooLow and PayToEnter.
 */
using System.Linq;
using StateManagement;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class EnterPageTests
{
    /// <summary>
    /// Receives the page text dumps so they appear with the test results.
    /// </summary>
    private readonly ITestOutputHelper output;

    public EnterPageTests(ITestOutputHelper output)
    {
        this.output = output;
    }

    private static string Text(string name) => EventPages.Find<Text>(name).text;

    [Fact]
    public void FreeEntryFromTheStartReachesTheProgressPage()
    {
        // With no products and no attempts set, the page still counts one ticket, and entering is
        // logged as a free start.
        using (EventPages game = new EventPages(d => d.players[0].products.Clear()))
        {
            EventPages.Tap("SpecialEventButton");
            output.WriteLine(GameScene.Texts());
            Assert.Equal("World Championship", Text("eventName"));
            Assert.Equal("1", Text("ticketsCount"));
            Assert.Equal("EnterWithTicket", AppStateManager.Instance.CurrentSubState);

            EventPages.Tap("enterBtn");
            output.WriteLine(GameScene.Texts());
            // Exactly one entry request is answered for one tap.
            Assert.Equal(1, game.Answered(soccer.req.req_type.special_event_entry));
            Assert.Contains("Analytics: cup_event_start_free", game.Log.ToString());
            Assert.Equal("WCProgressPage", EventPages.Page);
            Assert.Empty(EngineHost.Exceptions);
        }
    }

    [Fact]
    public void BelowTheMinimumLevelTheEnterButtonIsLocked()
    {
        using (EventPages game = new EventPages(d => d.players[0].level = 2))
        {
            EventPages.Tap("SpecialEventButton");
            // Compares the state and sub-state in one tuple, so a mismatch shows both.
            Assert.Equal((State.SpecialEventEnterPage, "LevelTooLow"), (AppStateManager.Instance.CurrentState, AppStateManager.Instance.CurrentSubState));
            Assert.False(EventPages.Find<Button>("enterBtn").interactable);
            Assert.Equal("Level 3", Text("requiresValue"));
            GameScene.Tap("lockedButton");
            // A frame is needed for the animator to start the feedback state before IsPlaying is
            // checked.
            EngineHost.RunFrame();
            Assert.True(GameUtils.IsPlaying(EventPages.Find<Animator>("lockedButton"), "locked_feedback"));
        }
    }

    [Fact]
    public void WithoutTicketEnterAsksToBuyOneAndOnlyAPaidPurchaseGrantsIt()
    {
        // Setting attempts to 1 with no products turns the page into PayToEnter.
        using (EventPages game = new EventPages(d => { d.players[0].products.Clear(); d.players[0].attempts = 1; }))
        {
            EventPages.Tap("SpecialEventButton");
            Assert.Equal("PayToEnter", AppStateManager.Instance.CurrentSubState);
            // 20 matches the price the configuration gives wc_ticket.
            Assert.Equal("20", Text("btEnterValue"));
            EventPages.Tap("enterBtn");
            // An unpaid purchase grants no ticket (product 900) and sends no entry, so the page
            // stays.
            Assert.Contains("Billing: purchase of wc_ticket unpaid", game.Log.ToString());
            Assert.False(PlayerData.Instance.OwnProduct(900));
            Assert.Equal(0, game.Answered(soccer.req.req_type.special_event_entry));
            Assert.Equal("SpecialEventEnterPage", EventPages.Page);

            // Only the next purchase is paid, so the second tap is the one that grants the ticket.
            BillingService.PayNextPurchase();
            EventPages.Tap("enterBtn");
            Assert.Equal(1, PlayerData.Instance.GetProductInfo(900).quantity);
        }
    }

    [Fact]
    public void UnderTenMinutesEnterAsksFirstAndATicketIsTakenOnYes()
    {
        using (EventPages game = new EventPages(d => { d.players[0].products[0].quantity = 2; d.players[0].attempts = 1; }))
        {
            // Puts the master clock at 3300 s, which the test name places under ten minutes before
            // the end.
            TimeManager.Instance.MasterSource.TotalTime = 3300f;
            EventPages.Tap("SpecialEventButton");
            Assert.Equal("Last chance!", Text("endLabel"));
            EventPages.Tap("enterBtn");
            Assert.Equal("YesOrNoPopup", UIManager.Instance.FrontPopup.name);
            EventPages.Tap("NoButton");
            Assert.Null(UIManager.Instance.FrontPopup);
            // No closes the popup without entering or spending a ticket.
            Assert.Equal(0, game.Answered(soccer.req.req_type.special_event_entry));

            EventPages.Tap("enterBtn");
            EventPages.Tap("YesButton");
            // Yes spends one of the two tickets (2 becomes 1) and sends one entry.
            Assert.Equal(1, PlayerData.Instance.GetProductInfo(900).quantity);
            Assert.Equal(1, game.Answered(soccer.req.req_type.special_event_entry));
            Assert.Equal("WCProgressPage", EventPages.Page);
        }
    }

    [Fact]
    public void ShownWhileTheLeaderboardIsAskedForItsLoadingEndsWithTheReply()
    {
        using (EventPages game = new EventPages())
        {
            // The leaderboard request is armed before the page opens. Its flag clearing and the
            // hidden loading indicator show that the reply reached the page.
            Manager<WclManager>.Get().OnRequestLeaderboardUpdate();
            EventPages.Tap("SpecialEventButton");
            Assert.False(Manager<WclManager>.Get().leaderboardUpdateRequested);
            Assert.False(UIManager.Instance.ActivePage.transform.Find("loading").gameObject.activeSelf);
        }
    }

    [Fact]
    public void WhileInputIsDisabledTheButtonsDoNothing()
    {
        using (EventPages game = new EventPages())
        {
            EventPages.Tap("SpecialEventButton");
            // InputsEnabled is static, so every button below is tapped while input is globally
            // off.
            UIRoot.InputsEnabled = false;
            foreach (string button in new[] { "enterBtn", "InfoButton", "BackButton" })
            {
                EventPages.Tap(button);
            }
            Assert.Equal("SpecialEventEnterPage", EventPages.Page);
            Assert.Null(UIManager.Instance.FrontPopup);
            Assert.Equal(0, game.Answered(soccer.req.req_type.special_event_entry));

            // Restored so the same buttons can be shown to work again.
            UIRoot.InputsEnabled = true;
            EventPages.Tap("InfoButton");
            Assert.Equal("wcInfoPopup", UIManager.Instance.FrontPopup.name);
            EventPages.Tap("BackButton");
            Assert.Equal("MainPage", EventPages.Page);
        }
    }
}
