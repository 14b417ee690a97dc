using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BotChatAI : MonoBehaviour
{
    public bool CanBotChat;
    public void Initialize()
    {
        throw new System.NotImplementedException("Match chat: ChatManager and the bot's chat (in Class05_Clean.cs)");
    }
    public void SetLastPlayerMessage(int chatMessage)
    {
        throw new System.NotImplementedException("Match chat: ChatManager and the bot's chat (in Class05_Clean.cs)");
    }
    public void SetResponseTimer()
    {
        throw new System.NotImplementedException("Match chat: ChatManager and the bot's chat (in Class05_Clean.cs)");
    }
    public soccer.chat_message_notification GetChatMessage(GameplayType gameplay, bool notWon)
    {
        throw new System.NotImplementedException("Match chat: ChatManager and the bot's chat (in Class05_Clean.cs)");
    }
}
