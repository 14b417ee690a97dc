using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConfigurationManager : Manager<ConfigurationManager>
{
    /// <summary>The configuration file as read: JSON objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;,
    /// numbers as double, plus strings, bools and null.</summary>
    public Dictionary<string, object> Data;

    /// <summary>Reads the configuration that ships with the game (Resources/configuration).</summary>
    public void Load()
    {
        Data = (Dictionary<string, object>)ParseJson(Resources.Load<TextAsset>("configuration").text);
    }

    public static object ParseJson(string json)
    {
        using (System.Text.Json.JsonDocument document = System.Text.Json.JsonDocument.Parse(json))
        {
            return FromJson(document.RootElement);
        }
    }

    private static object FromJson(System.Text.Json.JsonElement element)
    {
        switch (element.ValueKind)
        {
            case System.Text.Json.JsonValueKind.Object:
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                foreach (System.Text.Json.JsonProperty property in element.EnumerateObject())
                {
                    dictionary[property.Name] = FromJson(property.Value);
                }
                return dictionary;
            case System.Text.Json.JsonValueKind.Array:
                List<object> list = new List<object>();
                foreach (System.Text.Json.JsonElement item in element.EnumerateArray())
                {
                    list.Add(FromJson(item));
                }
                return list;
            case System.Text.Json.JsonValueKind.String:
                return element.GetString();
            case System.Text.Json.JsonValueKind.Number:
                return element.GetDouble();
            case System.Text.Json.JsonValueKind.True:
                return true;
            case System.Text.Json.JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }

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
