/*
 * Tests the leaderboard's top-contributors popup in the running game. Each test starts the game
 * through WclStart, optionally editing the server data first. It then pushes or instantiates the
 * popup, waits for its scroller to fill, and reads the rows' texts and active objects. One test
 * checks the content and closing on back, and another removes the player from the listed
 * contributors to see where their row goes. The third feeds a result straight to WclManager and
 * steps a single row through indices to check the badge and name rules.
 */
using System;
using System.Linq;
using Stubs;
using soccer;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class TopContributorsTests
{
    private readonly ITestOutputHelper output;

    public TopContributorsTests(ITestOutputHelper output)
    {
        this.output = output;
    }

    [Fact]
    public void PopupListsThePlayersCountryContributorsAndClosesOnBack()
    {
        using (WclStart.Start())
        {
            UIManager.Instance.PushPopup("TopContributorsPopup");
            WclTopContributorsPopup popup = UIManager.Instance.FrontPopup.GetComponent<WclTopContributorsPopup>();
            Assert.Equal("PT", popup.headerFlag.sprite.name);
            // Rows appear only after the leaderboard reply, so the test waits up to 30 s for the
            // second row and one more second before reading texts.
            Assert.True(EventPages.Wait(() => popup.controller.GetItemAt(1) != null, 30f));
            EngineHost.RunFor(1f);
            output.WriteLine(GameScene.Texts());

            Assert.False(popup.loading.gameObject.activeSelf);
            Assert.Equal("TOP CONTRIBUTORS OF PORTUGAL", popup.title.text);
            WclTopContributorItem[] rows = { (WclTopContributorItem)popup.controller.GetItemAt(0), (WclTopContributorItem)popup.controller.GetItemAt(1) };
            // Each row is read as "name level experience points background-on": only the first row
            // has its background active.
            Assert.Equal(new[] { "Ana_4821 12 Pro 900 True", "guest_7311 4 Rookie 300 False" },
                rows.Select(r => r.name.text + " " + r.level.text + " " + r.expType.text + " " + r.points.text + " " + r.bg.gameObject.activeSelf));
            Assert.False(popup.footer.content.gameObject.activeSelf);

            // Back closes the popup: within 5 s no popup is in front, and the popup object is
            // deactivated.
            Assert.True(GameScene.Tap("BackButton"));
            Assert.True(EventPages.Wait(() => UIManager.Instance.FrontPopup == null, 5f));
            Assert.False(popup.gameObject.activeSelf);
        }
    }

    // A player outside their country's listed contributors is ranked just after them.
    [Fact]
    public void APlayerOutsideTheListedContributorsComesAfterThem()
    {
        // The setup removes user u1001 from Portugal's top contributors before the game starts.
        using (WclStart.Start(d => d.countries.First(c => c.country_code == "PT").top_contributors.RemoveAll(c => c.user_id == "u1001")))
        {
            UIManager.Instance.PushPopup("TopContributorsPopup");
            WclTopContributorsPopup popup = UIManager.Instance.FrontPopup.GetComponent<WclTopContributorsPopup>();
            Assert.True(EventPages.Wait(() => popup.controller.GetItemAt(1) != null, 30f));
            WclTopContributorItem player = (WclTopContributorItem)popup.controller.GetItemAt(1);
            // Row 1 still shows Ana_4821, with the second medal sprite (index 1 of ranksSprites),
            // after the remaining listed contributor.
            Assert.Equal(("Ana_4821", 1), (player.name.text, Array.IndexOf(player.ranksSprites, player.importantRankImage.sprite)));
            Assert.Empty(EngineHost.Exceptions);
        }
    }

    // A row's rank badge and name: medals to 3, the medium label to 100, the plain label above, "10000+" past 10000;
    // guest names whole, others cut before the last of the configured limit characters ("#").
    [Fact]
    public void RowBadgeAndNameRules()
    {
        using (WclStart.Start())
        {
            seasonal_leaderboard_country_result result = new seasonal_leaderboard_country_result { country_code = "PT" };
            // The ranks sit on each side of the rule limits: 1 gets a medal, 4 the medium label,
            // 101 the plain label, and 10001 shows "10000+". The names test the cut: "guest#7"
            // stays whole, "Zoe#77" becomes "Zoe" and "Lu#a#b" becomes "Lu#a".
            foreach ((uint rank, string name) in new[] { (1u, "guest#7"), (4u, "Zoe#77"), (101u, "Max"), (10001u, "Lu#a#b") })
                result.top_contributors.Add(new leaderboard_entry { user_id = "x" + rank, display_name = name, country_code = "PT", level = 3, rank = rank });
            // The result goes straight to WclManager, whose contributors data then holds five
            // entries, one more than the four given.
            WclManager.Instance.OnCountryLeaderboardReceived(result);

            WclTopContributorsPopup popup = WclStart.Panel<WclTopContributorsPopup>("TopContributorsPopup");
            // One row instance is reused, and OnItemIndexChanged(i) rebinds it to entry i, so each
            // string is read before the next call overwrites it.
            WclTopContributorItem row = UnityEngine.Object.Instantiate(popup.prefab, UIManager.Instance.transform);
            row.gameObject.SetActive(true);
            string[] shown = Enumerable.Range(0, 4).Select(i =>
            {
                row.OnItemIndexChanged(i);
                // One badge object is expected active per rank: a medal gives its index in
                // ranksSprites (rank 1 gives medal0), and the labels give their text.
                return row.name.text + " " + (row.importantRankGo.activeSelf ? "medal" + Array.IndexOf(row.ranksSprites, row.importantRankImage.sprite)
                    : row.mediumRankGo.activeSelf ? "medium" + row.tfMediumRank.text : "normal" + row.tfNormalRank.text);
            }).ToArray();
            Assert.Equal(new[] { "guest#7 medal0", "Zoe medium4", "Max normal101", "Lu#a normal10000+" }, shown);
            Assert.Equal(5, WclManager.Instance.topContributorsData.top_contributors.Count);
        }
    }
}
