using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndRewardPageTests
{
    // The tests' waits last up to 60 s.
    private static bool Wait(Func<bool> condition)
    {
        return EventPages.Wait(condition, 60f);
    }

    private static bool Shown(string pageName)
    {
        return EventPages.Page == pageName;
    }

    private static bool Active(string name)
    {
        return UIManager.Instance.ActivePage.GetComponentsInChildren<Transform>().Any(t => t.name == name);
    }

    // The page's layout: the prize to collect, or the plain leaderboard.
    private static string Layout()
    {
        bool reward = Active("rewardContainer"), leaderboard = Active("leaderboardContainer");
        return reward && !leaderboard ? "collect" : leaderboard && !reward ? "plain" : null;
    }

    private static bool Fireworks(UIWCEndRewardPage page)
    {
        return page.fireworksPlaceholder.Cast<Transform>().Any(t => t.name == "fireworksEffect(Clone)");
    }

    // The game started by its scene on the stand-in, its clock past the group phase wc_season_1 (the final phase
    // starts 250 s later), up to MainPage; the award waiting is kept unless told.
    private static EventPages Start(bool keepAwards = true)
    {
        return new EventPages(keepAwards: keepAwards, built: ui => TimeManager.Instance.MasterSource.Advance(3950f), seconds: 60f);
    }

    private static UIWCEndRewardPage EndRewardPage()
    {
        return UIManager.Instance.GetPage("WCEndRewardPage").GetComponent<UIWCEndRewardPage>();
    }

    [Fact]
    public void AnAwardWaitingIsCollectedThenBackReachesMainPage()
    {
        // The stand-in reports the award with the leaderboard: WclManager shows the page once MainPage is up,
        // its request armed, and the page asks for the award.
        using (EventPages game = Start())
        {
            Assert.True(Wait(() => Shown("WCEndRewardPage") && Layout() == "collect"));
            Assert.Contains("wonCashCount: 250", GameScene.Texts());
            Assert.Empty(game.Server.Data.awards);

            int hard = PlayerData.Instance.hardCurrency;
            Assert.True(GameScene.Tap("collectButton"));
            Assert.Equal(hard + 250, PlayerData.Instance.hardCurrency);
            // Three cash icons fly to the currency bar, 0.1 s apart.
            Assert.True(Wait(() => UICoinsFeedback.Instance.transform.Cast<Transform>().Count(t => t.name == "cashPrefab(Clone)") == 3));
            Assert.True(Wait(() => Layout() == "plain"));
            Assert.Equal(0, UICoinsFeedback.Instance.transform.Cast<Transform>().Count(t => t.name == "cashPrefab(Clone)"));

            Assert.True(GameScene.Tap("BackButton"));
            Assert.True(Shown("MainPage"));
            // The stand-in credited the award: a new login brings it.
            ServerConnection.Instance.Connect();
            Assert.True(Wait(() => PlayerData.Instance.dataPlayerReady));
            Assert.Equal(hard + 250, PlayerData.Instance.hardCurrency);
            Assert.Empty(EngineHost.Exceptions);
        }
    }

    [Fact]
    public void WithoutAnAwardThePlainLayoutShowsTheTopThreeAndFireworksOnlyOnce()
    {
        using (Start(keepAwards: false))
        {
            UIWCEndRewardPage page = EndRewardPage();
            for (int show = 0; show < 2; show++)
            {
                // As the progress page opens it when the event ends.
                page.SetVisibleEvent(SpecialEventsManager.Instance.GetVisibleEvent().thisEvent);
                GameManager.Instance.OnChangingToPage("WCEndRewardPage");
                // The fireworks wait for the event's content package as well.
                Assert.True(Wait(() => Layout() == "plain" && (show > 0 || Fireworks(page))));
                string texts = GameScene.Texts();
                Assert.Contains("countryName: BRAZIL\n  countryName: PORTUGAL\n  countryName: FRANCE\n", texts);
                Assert.Contains("userCountry: Portugal", texts);
                Assert.Contains("endTimer: 0:04:", texts);
                Assert.Equal(show == 0, Fireworks(page));
                Assert.True(UserPlayerPrefsHandler.Instance.GetWorldChampionshipSawFireworks(3));

                Assert.True(GameScene.Tap("BackButton"));
                Assert.True(Shown("MainPage"));
            }
            Assert.Empty(EngineHost.Exceptions);
        }
    }

    [Fact]
    public void BackIsRefusedUntilTheDataArrivesCollectsAWaitingPrizeAndTheCountdownLeaves()
    {
        using (Start())
        {
            Assert.True(Wait(() => Shown("WCEndRewardPage")));
            Assert.True(GameScene.Tap("BackButton"));
            Assert.True(Shown("WCEndRewardPage"));

            Assert.True(Wait(() => Layout() == "collect"));
            int hard = PlayerData.Instance.hardCurrency;
            Assert.True(GameScene.Tap("BackButton"));
            Assert.Equal(hard + 250, PlayerData.Instance.hardCurrency);
            Assert.True(Shown("WCEndRewardPage"));

            // The final phase starts: its countdown reaching zero leaves the page as back does.
            Assert.True(Wait(() => Layout() == "plain"));
            EngineHost.RunFor(250f, 1f);
            Assert.True(Shown("MainPage"));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
