/*
 * Exercises the chat manager in the started game. One test covers the bot's delayed answers and
 * when they stop. The other covers the filter that swaps derision phrases for invalid, and chat
 * limited to friends. The opponent is switched through OtherUserDataStorage. RefreshActiveFlags
 * and InitializeRewardChat are called again after changing the opponent or configuration, because
 * the results show the manager only picks up the new setting through them.
 */
using System.Collections.Generic;
using soccer;
using UnityEngine;
using Xunit;
using ChatIDs = ChatManager.ChatIDs;

public class ChatTests
{
    [Fact]
    public void BotAnswersThePlayersMessageUntilARematchIsAsked()
    {
        using (StartedGame.Start())
        {
            ChatManager chat = ChatManager.Instance;
            List<chat_message_notification> received = new List<chat_message_notification>();
            // Collects each chat notification the server connection raises, so the bot's answers
            // can be counted.
            ServerConnection.Instance.OnChatMessageReceived += message => received.Add(message);
            GameManager.BotEnabled = true;
            GameManager.Instance.CurrentGameplay = GameplayType.FreeKicks;
            OtherUserDataStorage.Instance.SetBotOpponent(null, null, 5, "easy", 1);
            chat.RefreshActiveFlags();
            chat.InitializeRewardChat();
            chat.ChatActive = true;

            // The bot answers after its response time (1.5 to 4 s), with a free kicks phrase.
            chat.NotifyBotChat((int)ChatIDs.chat_fk_1);
            // 1.4 s is below the 1.5 s minimum, so no answer may have come yet.
            EngineHost.RunFor(1.4f);
            Assert.Empty(received);
            // 1.4 + 2.7 = 4.1 s passes the 4 s maximum, so exactly one answer has arrived.
            EngineHost.RunFor(2.7f);
            Assert.Single(received);
            Assert.Contains(((ChatIDs)received[0].chat_id).ToString(), chat.GetPhrasesList(ChatManager.ChatCategories.chat_fk));
            // The answer carries the bot opponent's server id as its sender.
            Assert.Equal(OtherUserDataStorage.Instance.GetOpponentIdForServer(), received[0].user_id);

            // A real match after it gets no answer from that bot.
            GameManager.BotEnabled = false;
            OtherUserDataStorage.Instance.SetRealOpponent("u1004", null, "Cleo_5540", null, 15);
            chat.InitializeRewardChat();
            chat.NotifyBotChat((int)ChatIDs.chat_sr_4);
            // Waiting 5 s, past the longest response time, means the missing answer is not a
            // timing effect.
            EngineHost.RunFor(5f);
            Assert.Single(received);

            // Back against a bot, which a rematch request silences.
            GameManager.BotEnabled = true;
            OtherUserDataStorage.Instance.SetBotOpponent(null, null, 5, "easy", 1);
            chat.InitializeRewardChat();
            // The rematch request comes before the message, so the bot stays silent afterwards.
            chat.NotifyPlayerRematchRequested();
            chat.NotifyBotChat((int)ChatIDs.emoticon_1);
            EngineHost.RunFor(5f);
            Assert.Single(received);
            // BotEnabled is static, so it is reset so later tests do not start against a bot.
            GameManager.BotEnabled = false;
        }
    }

    [Fact]
    public void DerisionFilterAndFriendsOnlyChat()
    {
        using (StartedGame.Start())
        {
            ChatManager chat = ChatManager.Instance;
            ChatIDs taunt = ChatIDs.chat_sr_4;
            OtherUserDataStorage.Instance.SetRealOpponent("u1004", null, "Cleo_5540", null, 15);
            chat.RefreshActiveFlags();
            // Before any end-game status, a taunt to a stranger passes unchanged.
            Assert.Equal(taunt, chat.GetFilteredChatId(taunt));
            ServerConnection.Instance.CurrentEndGameStatus = new PlayerEndGameStatus { status = ServerConnection.EndGameStatus.Winner };
            // Once the player is the winner, the taunt becomes invalid, while a free kicks phrase
            // still passes.
            Assert.Equal(ChatIDs.invalid, chat.GetFilteredChatId(taunt));
            Assert.Equal(ChatIDs.chat_fk_4, chat.GetFilteredChatId(ChatIDs.chat_fk_4));
            // Ben is the player's friend in the login reply.
            OtherUserDataStorage.Instance.SetRealOpponent("u1003", null, "Ben_1290", null, 20);
            // Against a friend the taunt passes even as winner.
            Assert.Equal(taunt, chat.GetFilteredChatId(taunt));

            // Friends-only chat, with the filter off: on against a friend, off against a stranger.
            ConfigurationManager.Instance.Data["miniChatEnabledForFriendsOnly"] = true;
            ConfigurationManager.Instance.Data["noDerisionChatEnabled"] = false;
            chat.RefreshActiveFlags();
            chat.InitializeRewardChat();
            Assert.True(ChatManager.LOCAL_CHAT_ENABLED);
            OtherUserDataStorage.Instance.SetRealOpponent("u1005", null, "Dai_3317", null, 9);
            Assert.Equal(taunt, chat.GetFilteredChatId(taunt));
            chat.InitializeRewardChat();
            // The stranger set at 382 only switches local chat off after InitializeRewardChat runs
            // again.
            Assert.False(ChatManager.LOCAL_CHAT_ENABLED);
        }
    }
}
