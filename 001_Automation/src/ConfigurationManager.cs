using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConfigurationManager : Manager<ConfigurationManager>
{
    public Dictionary<int, TierData> tiersData;
    public int[] NoDerisionChat()
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public bool MiniChatEnabledForFriendsOnly()
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public bool NoDerisionChatEnabled()
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public int GetBotNameRandomMin()
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public int GetBotNameRandomMax()
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public List<object> ParsePomRewardTable(string rewardTable, string pomId)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public string ExtractNullableString(string key, Dictionary<string, object> data)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public string ExtractAsString(string key, Dictionary<string, object> data)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public int[] extractIntArrayFromDictionary(string key, Dictionary<string, object> data)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public int ExtractIntFromDictionary(string key, Dictionary<string, object> data, int defaultValue)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public ProductData GetProductInfo(string productId)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public int GetGeneralParameter(string key, int defaultValue)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public string GetUsernameLimitCharacters()
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public int GetXPToNextLevel()
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public List<soccer.leaderboard_country_entry> GetSeasonalCountryLeaderboard(soccer.seasonal_leaderboard_response response, out soccer.leaderboard_country_entry userCountry, out int realPlayerCountryRank)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public string GetUserRank(int level)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
}
