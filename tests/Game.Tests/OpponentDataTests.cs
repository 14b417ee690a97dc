using System;
using soccer;
using UnityEngine;
using Xunit;

/// <summary>The game started from its scene against the server stand-in and logged in as the stand-in's player (Ana_4821, PT, level 12).</summary>
internal static class StartedGame
{
    public static EventPages Start()
    {
        return new EventPages(keepAwards: true, until: () => PlayerData.Instance.dataPlayerReady, seconds: 30f);
    }

    // The tests' waits last up to 30 s.
    public static bool Wait(Func<bool> condition)
    {
        return EventPages.Wait(condition, 30f);
    }

    public static void EndMatch(ServerConnection.EndGameStatus status, int playerPoints, int opponentPoints)
    {
        ServerConnection.Instance.CurrentEndGameStatus = new PlayerEndGameStatus { status = status, playerPoints = playerPoints, opponentPoints = opponentPoints };
        OtherUserDataStorage.Instance.MatchEnded();
    }
}

public class OpponentDataTests
{
    [Fact]
    public void BotMatchEndedGivesAGeneratedProfile()
    {
        using (StartedGame.Start())
        {
            OtherUserDataStorage storage = OtherUserDataStorage.Instance;
            GameManager.Instance.CurrentTierId = 2;
            storage.SetBotOpponent(null, null, 0, "hard", 3);
            StartedGame.EndMatch(ServerConnection.EndGameStatus.Loser, 2, 4);
            storage.ComputeUserData();

            user_data profile = storage.GetUserData();
            Assert.Matches("^guest_[0-9]{4}$", profile.display_name);
            Assert.Equal(storage.GetOpponentDisplayName(), profile.display_name);
            Assert.InRange(profile.level, 3, 12);
            Assert.Equal(storage.GetOpponentLevel(), profile.level);
            Assert.Equal("PT", profile.country_code);
            Assert.Equal((4, "5000"), (profile.last_match_score, profile.equipped_items[0].equipped_items));
            Assert.Equal((ulong)profile.matches_won * 250, profile.winnings);

            // Its profile fills, with the default avatar, though the bot has no avatar id.
            UIRoot.Instance.ShowUserInfoPanelForUserId("");
            UIUserDataHeader header = UIManager.Instance.FrontPopup.GetComponent<UIUserDataPanel>().userDataHeader;
            Assert.True(StartedGame.Wait(() => !header.loadingAvatar.activeSelf));
            Assert.Equal(profile.display_name, header.tfName.text);
        }
    }

    [Fact]
    public void BotNamesRequestsAndImageIds()
    {
        using (StartedGame.Start())
        {
            OtherUserDataStorage storage = OtherUserDataStorage.Instance;
            GameManager.Instance.CurrentTierId = 1;

            // The email player's own number (Ana_4821) is never the bot's, in a range of two numbers.
            ConfigurationManager.Instance.Data["botNameRandomMin"] = 4821.0;
            ConfigurationManager.Instance.Data["botNameRandomMax"] = 4823.0;
            for (int i = 0; i < 20; i++)
            {
                storage.SetBotOpponent(null, null, 5, "easy", 1);
                Assert.Equal("guest_4822", storage.GetOpponentDisplayName());
            }
            Assert.Null(storage.GetOpponentIdForImage());

            // A bot behind a fake avatar asks for the avatar's profile; a reply for another id is ignored.
            storage.SetBotOpponent("u1003", "Rita_2210", 7, "unknown", 1);
            Assert.Equal(Soccer.Soccer.AISkillLevel.medium, storage.GetCurrentOpponent().BotAiSkillLevel);
            StartedGame.EndMatch(ServerConnection.EndGameStatus.Winner, 5, 3);
            storage.ComputeUserData();
            storage.OnUserDataReceived(new user_data { user_id = "u1004" });
            Assert.Null(storage.GetUserData());
            Assert.True(StartedGame.Wait(() => storage.GetUserData() != null));
            user_data profile = storage.GetUserData();
            Assert.Equal(("u1003", "Rita_2210", 7, "PT", 2), (profile.user_id, profile.display_name, profile.level, profile.country_code, profile.cups.Count));
            Assert.Equal("u1003", storage.GetOpponentIdForImage());
            storage.DownloadUserSprite();
            Assert.True(StartedGame.Wait(() => storage.GetUserSprite() != null));
            Assert.Same(storage.GetUserSprite(), TurnManager.Instance.OpponentAvatarSprite);
            // A second bot behind that avatar gets it from the cache.
            Sprite avatar = storage.GetUserSprite();
            TurnManager.Instance.OpponentAvatarSprite = null;
            storage.SetBotOpponent("u1003", "Rita_2210", 7, "unknown", 1);
            storage.DownloadUserSprite();
            Assert.Same(avatar, TurnManager.Instance.OpponentAvatarSprite);

            // A real player shows under their own id, or under the fake avatar they use.
            storage.SetRealOpponent("u1004", null, "Cleo_5540", null, 15);
            Assert.Equal("u1004", storage.GetOpponentIdForImage());
            storage.SetRealOpponent("u1005", "u1003", "Dai_3317", "Rita_2210", 9);
            Assert.Equal(("u1003", "Rita_2210"), (storage.GetOpponentIdForImage(), storage.GetOpponentDisplayName()));
        }
    }
}
