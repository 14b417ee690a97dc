using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bot's side of the match chat: once its response time (drawn from the configuration's "botChat" range, on
/// the game clock) has passed after the player's message, the bot may answer that message once.
/// </summary>
public class BotChatAI : MonoBehaviour
{
    public bool CanBotChat;

    private int lastPlayerMessage;
    private bool waitingToAnswer;
    private float answerTime;

    public void Initialize()
    {
        CanBotChat = false;
        waitingToAnswer = false;
        lastPlayerMessage = (int)ChatManager.ChatIDs.invalid;
    }
    public void SetLastPlayerMessage(int chatMessage)
    {
        lastPlayerMessage = chatMessage;
    }
    public void SetResponseTimer()
    {
        Dictionary<string, object> config = (Dictionary<string, object>)ConfigurationManager.Instance.Data["botChat"];
        answerTime = TimeManager.time + UnityEngine.Random.Range(Convert.ToSingle(config["responseTimeMin"]), Convert.ToSingle(config["responseTimeMax"]));
        waitingToAnswer = true;
        CanBotChat = false;
    }

    private void Update()
    {
        if (waitingToAnswer && TimeManager.time >= answerTime)
        {
            waitingToAnswer = false;
            CanBotChat = true;
        }
    }

    /// <summary>
    /// The answer: an emoticon to an emoticon, else a phrase of this gameplay's category; a bot that lost (the
    /// player won) leaves out the derisive ones (ConfigurationManager.NoDerisionChat). Null when none is left.
    /// </summary>
    public soccer.chat_message_notification GetChatMessage(GameplayType gameplay, bool notWon)
    {
        CanBotChat = false;
        ChatManager.ChatCategories category = gameplay == GameplayType.FreeKicks ? ChatManager.ChatCategories.chat_fk : ChatManager.ChatCategories.chat_sr;
        if (((ChatManager.ChatIDs)lastPlayerMessage).ToString().StartsWith(ChatManager.ChatCategories.emoticon.ToString()))
        {
            category = ChatManager.ChatCategories.emoticon;
        }
        List<string> phrases = GetComponent<ChatManager>().GetPhrasesList(category);
        if (!notWon)
        {
            int[] derisive = ConfigurationManager.Instance.NoDerisionChat();
            phrases.RemoveAll(phrase => Array.IndexOf(derisive, (int)Enum.Parse(typeof(ChatManager.ChatIDs), phrase)) >= 0);
        }
        if (phrases.Count == 0)
        {
            return null;
        }
        soccer.chat_message_notification message = new soccer.chat_message_notification();
        message.user_id = OtherUserDataStorage.Instance.GetOpponentIdForServer();
        message.chat_id = (int)Enum.Parse(typeof(ChatManager.ChatIDs), phrases[UnityEngine.Random.Range(0, phrases.Count)]);
        return message;
    }
}
