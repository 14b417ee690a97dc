using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardPickerTests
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

    private static void Tap(params string[] cards)
    {
        foreach (string card in cards)
        {
            Assert.True(GameScene.Tap(card), card);
        }
    }

    private static Button ConfirmButton(UIRewardPickerPage page)
    {
        return page.GetComponentsInChildren<Button>(true).First(b => b.name == "confirmButton");
    }

    private static string[] Counters()
    {
        return Regex.Matches(GameScene.Texts(), @"title: (\w+)\n  amountText: (\S+)").Select(m => m.Groups[1].Value + " " + m.Groups[2].Value).ToArray();
    }

    [Fact]
    public void PickingTheCardsGetsThemGrantedAndGoesBackToMainPage()
    {
        // The game started by its scene on the stand-in, up to MainPage (no award waiting, which would take the
        // player to the end reward page).
        using (EventPages game = new EventPages(seconds: 60f))
        {
            // The active promotion's reward: two balls (two picks) and one skill, for three cards.
            Tap("PomButton");
            UIRewardPickerPage page = UIManager.Instance.ActivePage.GetComponent<UIRewardPickerPage>();
            Assert.Equal(new[] { "Balls 0/2", "Skills 0/1" }, Counters());
            Assert.Contains("description: CHOOSE YOUR REWARDS", GameScene.Texts());

            Tap("ballPickerGOPrefab_5003", "ballPickerGOPrefab_5002");
            Assert.False(ConfirmButton(page).interactable);
            Tap("skillPickerGOPrefab_201");
            Assert.True(ConfirmButton(page).interactable);
            Assert.Equal(new[] { "Balls 2/2", "Skills 1/1" }, Counters());

            Tap("confirmButton");
            Assert.True(Wait(() => Shown("MainPage")));
            Assert.True(new[] { 5002, 5003, 201 }.All(PlayerData.Instance.OwnProduct));
            Assert.Contains("Achievement event ball_collected: ballId=5002, ballType=1, ballLevel=2", game.Log.ToString());
            Assert.Contains("Achievement event ball_collected: ballId=5003", game.Log.ToString());
            Assert.DoesNotContain("ballId=201", game.Log.ToString());
        }
    }

    [Fact]
    public void PickLimitsCountersAndTheNextPage()
    {
        using (new EventPages(seconds: 60f))
        {
            UIRewardPickerPage page = UIManager.Instance.GetPage("RewardPickerPage").GetComponent<UIRewardPickerPage>();
            // Customization cards want the hub's Customization panel, as the scene sets them.
            GameObject itemCard = (GameObject)typeof(UIRewardPickerPage).GetField("itemPickerGoPrefab", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
            typeof(UIGenericItem).GetField("wantedNextPage", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(itemCard.GetComponent<UIGenericItem>(), "Customization");
            page.pomId = "pom_worldcup";
            page.ParseData("picker_mixed");
            GameManager.Instance.OnChangingToPage("RewardPickerPage");

            // Balls 2, skills 2 and items 1 offer more picks than the 3 cards: one generic counter only.
            Assert.Equal(new[] { "Cards 0/3" }, Counters());

            // The items entry allows one pick: a second drops the first.
            Tap("itemPickerGoPrefab_301", "itemPickerGoPrefab_302");
            Assert.False(page.IsSelected(301));
            Assert.True(page.IsSelected(302));
            Assert.Equal(new[] { "Cards 1/3" }, Counters());

            // A fourth pick within its entry's limit drops the oldest pick overall.
            Tap("ballPickerGOPrefab_5002", "ballPickerGOPrefab_5003", "skillPickerGOPrefab_201");
            Assert.False(page.IsSelected(302));
            Assert.True(new[] { 5002, 5003, 201 }.All(page.IsSelected));
            Assert.Equal(new[] { "Cards 3/3" }, Counters());
            Assert.True(ConfirmButton(page).interactable);

            // A pick that wants a hub panel leads to HubPage with that panel and item.
            Tap("itemPickerGoPrefab_301", "confirmButton");
            Assert.True(Wait(() => Shown("HubPage")));
            Assert.Equal(("Customization", 301, true), (UIHubPage.panelToShow, UIHubPage.itemToShowInPanel, UIHubPage.forcePanel));
            Assert.True(new[] { 5003, 201, 301 }.All(PlayerData.Instance.OwnProduct));
            Assert.False(PlayerData.Instance.OwnProduct(5002));
        }
    }
}
