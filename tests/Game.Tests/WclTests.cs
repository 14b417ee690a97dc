using System;
using System.Linq;
using soccer;
using Stubs;
using UI.SmartScroller;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

// The game started from its scene (GameScene) against the server stand-in, as the tests of the leaderboard use it:
// up to the first page and the leaderboard's data.
internal static class WclStart
{
    public static EventPages Start(Action<ServerData> setup = null, bool keepAwards = false)
    {
        return new EventPages(setup, keepAwards, until: () => EventPages.Page != null && WclManager.Instance.hasData, seconds: 30f);
    }

    public static T Panel<T>(string page) where T : Component
    {
        return UIManager.Instance.transform.Find(page).GetComponentInChildren<T>(true);
    }

    // The rows in view as "rank country winnings".
    public static string[] Rows(SScrollerController list)
    {
        return Enumerable.Range(0, 10).Select(list.GetItemAt).OfType<WclCountryRankItem>()
            .Select(row => row.rank.text + " " + row.countryName.text + " " + row.winnings.text).ToArray();
    }
}

public class WclTests
{
    private readonly ITestOutputHelper output;

    public WclTests(ITestOutputHelper output)
    {
        this.output = output;
    }

    [Fact]
    public void EnterPageRankPanelListsTheCountriesSortedWithThePlayersRank()
    {
        using (WclStart.Start())
        {
            Assert.True(GameScene.Tap("SpecialEventButton"));
            WclCountryRankPanel panel = WclStart.Panel<WclCountryRankPanel>("SpecialEventEnterPage");
            Assert.True(EventPages.Wait(() => panel.controller.GetItemAt(0) != null, 30f));
            EngineHost.RunFor(2f);
            output.WriteLine(GameScene.Texts());

            Assert.Equal(new[] { "1 Brazil 8200", "2 Portugal 5400", "3 France 3100", "4 Japan 1200" }, WclStart.Rows(panel.controller));
            Assert.Equal(("PT", 2u), (WclManager.Instance.userCountry.country_code, WclManager.Instance.userCountry.rank));
            Assert.False(panel.footer.content.gameObject.activeSelf);
            Assert.Equal("Your country is here!", panel.GetComponentInChildren<InfoBalloonImage>().text.text);

            // A view of a row and a half pins the player's row in the footer below the list, then above it once
            // scrolled to the end; the mask gives way to the footer (its row, 40, and a gap of 2).
            ((RectTransform)panel.controller.transform).sizeDelta = new Vector2(300f, 60f);
            panel.controller.SetDirty();
            EngineHost.RunFor(0.5f);
            Assert.Equal((true, 0f, 42f), (panel.footer.content.gameObject.activeSelf, panel.footer.content.anchorMin.y, panel.scrollerMask.offsetMin.y));
            Assert.Equal("Portugal", ((WclCountryRankItem)panel.footer.GetItemAt(1)).countryName.text);
            panel.controller.scrollRect.verticalNormalizedPosition = 0f;
            EngineHost.RunFor(0.5f);
            Assert.Equal((true, 1f, -42f), (panel.footer.content.gameObject.activeSelf, panel.footer.content.anchorMin.y, panel.scrollerMask.offsetMax.y));
        }
    }

    // The end reward page's panel: the enter and progress pages' own point counters are not part of this issue.
    [Fact]
    public void PointsHeldWhileUpdatesAreOffClimbToTheNewRankWhenReleased()
    {
        using (WclStart.Start(d => d.countries[0].winnings = 5405))
        {
            // Shown here for the running event, the page's countdown to its start is at zero, which acts as back
            // when input is valid: the page is kept open.
            UIRoot.IsInputValid = false;
            WclCountryRankPanel panel = WclStart.Panel<WclCountryRankPanel>("WCEndRewardPage");
            UIManager.Instance.GoToPage("WCEndRewardPage");
            Assert.True(EventPages.Wait(() => panel.controller.GetItemAt(1) != null && !WclManager.Instance.leaderboardUpdateRequested, 30f));
            // The page and its panel each asked for the leaderboard: the later reply comes in too.
            EventPages.Wait(() => false, 0.5f);
            UIManager.Instance.GoToPage("MainPage");

            WclManager.Instance.OnPlayerPointsScored(6);
            EngineHost.RunFor(2f);
            Assert.True(WclManager.Instance.HasToUpdatePlayerScore());
            Assert.Equal(5400ul, WclManager.Instance.userCountry.winnings);

            var moves = new System.Collections.Generic.List<string>();
            panel.controller.OnMoveItem += (from, to, duration, delay, finished) => { if (finished) moves.Add(from + ">" + to + " after " + delay); };
            UIManager.Instance.GoToPage("WCEndRewardPage");
            Assert.False(panel.controller.scrollRect.enabled);
            Assert.True(EventPages.Wait(() => moves.Count > 0 && panel.controller.scrollRect.enabled, 10f));
            EngineHost.RunFor(1f);
            output.WriteLine(GameScene.Texts());

            Assert.Equal(new[] { "1>0 after 3.2" }, moves);
            Assert.Equal(new[] { "1 Portugal 5406", "2 Brazil 5405", "3 France 3100", "4 Japan 1200" }, WclStart.Rows(panel.controller));
            Assert.Equal(5406, PlayerPrefs.GetInt("u1001_wc_season_1PTCScore"));
        }
    }

    // The stand-in's leaderboard: BR 8200, PT 5400 (the player's), FR 3100, JP 1200.
    [Fact]
    public void LeaderboardRulesOnTheStandInsCountries()
    {
        using (WclStart.Start())
        {
            WclManager wcl = WclManager.Instance;

            // Above the top, below the bottom, ties keep the starting place, rank 0 starts from the top.
            Assert.Equal(new[] { 1, 1, 4, 2, 2, 3 }, new[] { wcl.GetRankForWinnings(9000, 2), wcl.GetRankForWinnings(8201, 4),
                wcl.GetRankForWinnings(0, 2), wcl.GetRankForWinnings(8200, 2), wcl.GetRankForWinnings(3100, 2), wcl.GetRankForWinnings(1200, 0) });

            // Winnings kept on the device above the server's are kept and ranked; below it, the server's stand.
            foreach ((int device, ulong winnings, uint rank) in new[] { (9000, 9000ul, 1u), (100, 5400ul, 2u) })
            {
                PlayerPrefs.SetInt("u1001_wc_season_1PTCScore", device);
                wcl.OnRequestLeaderboardUpdate();
                Assert.True(EventPages.Wait(() => !wcl.leaderboardUpdateRequested, 30f));
                Assert.Equal((winnings, rank), (wcl.userCountry.winnings, wcl.userCountry.rank));
            }

            // Tickets: the two the player owns, and one more while a free entry is available (the login's).
            Assert.Equal(3, wcl.GetTicketsQuantity());
            SpecialEventsManager.Instance.GetActiveEvent().freeTicketAvalable = false;
            Assert.Equal(2, wcl.GetTicketsQuantity());

            // The server's refresh interval (60 s) gates the next request.
            Assert.False(wcl.OnDesireLeaderboardUpdate());
            EngineHost.RunFor(61f, 0.5f);
            Assert.True(wcl.OnDesireLeaderboardUpdate());
            Assert.True(wcl.leaderboardUpdateRequested);
        }
    }

    [Fact]
    public void EndOfEventAwardShowsTheEndRewardPageOnceMainPageHasLoaded()
    {
        using (WclStart.Start(keepAwards: true))
        {
            Assert.True(EventPages.Wait(() => UIManager.Instance.ActivePage.name == "WCEndRewardPage" && !WclManager.Instance.leaderboardUpdateRequested, 30f));
            // The page and its panel each asked for the leaderboard: the later reply comes in too.
            EventPages.Wait(() => false, 0.5f);
            UIManager.Instance.GoToPage("MainPage");
            EngineHost.RunFor(1f);
            Assert.Equal("MainPage", UIManager.Instance.ActivePage.name);

            WclManager.MainPageLoaded = false;
            WclManager.Instance.OnLeaderboardsEnded(new seasonal_leaderboard_result { award = new leaderboard_award { type = leaderboard_award.result_type.RESULT_TYPE_CASH, amount = 100 } });
            EngineHost.RunFor(1f);
            Assert.Equal(("MainPage", 100, true), (UIManager.Instance.ActivePage.name, WclManager.Instance.GetRewardPrize(), WclManager.Instance.GetRewardIsCash()));
            WclManager.MainPageLoaded = true;
            EngineHost.RunFrame();
            Assert.Equal("WCEndRewardPage", UIManager.Instance.ActivePage.name);
        }
    }
}
