using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ServerConnection : Manager<ServerConnection>
{
    public PlayerEndGameStatus CurrentEndGameStatus;
    public string guestPrefix;

    /// <summary>Connects to the server of the settings and logs in (create_session).</summary>
    public void Connect()
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public void OnBotChat(soccer.chat_message_notification chatMessage)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public void GetOpponentInfo(string userId, bool flag)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public void GetOpponentInfo(string userId, string fakeAvatarId, bool flag)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public string GetAvatarUrl(string userId, out int revision, ServerConnection.AvatarUrlSizeTier sizeTier = AvatarUrlSizeTier.Default)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public string GetDefaultAvatarUrl()
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public int GetTextureSize(ServerConnection.AvatarUrlSizeTier sizeTier)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public void SendPOMBagRequest(string pomId, List<int> selectedItemsIds)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public void SpecialEventEntryRequest()
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public void SpecialEventAwardRequest()
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public void SeasonalLeaderboardRequest()
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public void SeasonalLeaderboardTopContributorsRequest(string countryCode)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }

    public enum EndGameStatus
    {
        None,
        Winner,
        Loser
    }

    public enum AvatarUrlSizeTier
    {
        Default,
        Small,
        Large
    }
}
