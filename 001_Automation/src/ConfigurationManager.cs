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

    /// <summary>The configuration, read on first use when Load has not run yet.</summary>
    private Dictionary<string, object> Config
    {
        get
        {
            if (Data == null) Load();
            return Data;
        }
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

    private Dictionary<int, TierData> tiers;

    /// <summary>The tiers of the configuration by their id.</summary>
    public Dictionary<int, TierData> tiersData
    {
        get
        {
            if (tiers == null)
            {
                tiers = new Dictionary<int, TierData>();
                foreach (Dictionary<string, object> tier in (List<object>)Config["tiers"])
                {
                    tiers[Convert.ToInt32(tier["id"])] = new TierData { prize = Convert.ToInt32(tier["prize"]) };
                }
            }
            return tiers;
        }
    }

    /// <summary>The chat message ids that the no-derision filter takes out of matches with strangers.</summary>
    public int[] NoDerisionChat()
    {
        return extractIntArrayFromDictionary("noDerisionChat", Config);
    }

    public bool MiniChatEnabledForFriendsOnly()
    {
        return (bool)Config["miniChatEnabledForFriendsOnly"];
    }

    public bool NoDerisionChatEnabled()
    {
        return (bool)Config["noDerisionChatEnabled"];
    }

    public int GetBotNameRandomMin()
    {
        return Convert.ToInt32(Config["botNameRandomMin"]);
    }

    public int GetBotNameRandomMax()
    {
        return Convert.ToInt32(Config["botNameRandomMax"]);
    }

    /// <summary>The entries (JSON objects) of the reward table named rewardTable of the promotion pomId,
    /// null when the configuration has no such table.</summary>
    public List<object> ParsePomRewardTable(string rewardTable, string pomId)
    {
        Dictionary<string, object> pomTables = ((Dictionary<string, object>)Config["pomRewardTables"]).GetValueOrDefault(pomId) as Dictionary<string, object>;
        return pomTables == null ? null : pomTables.GetValueOrDefault(rewardTable) as List<object>;
    }

    public string ExtractNullableString(string key, Dictionary<string, object> data)
    {
        object value;
        return data.TryGetValue(key, out value) && value != null ? Convert.ToString(value) : null;
    }

    /// <summary>The value as text, empty when absent.</summary>
    public string ExtractAsString(string key, Dictionary<string, object> data)
    {
        return ExtractNullableString(key, data) ?? string.Empty;
    }

    public int[] extractIntArrayFromDictionary(string key, Dictionary<string, object> data)
    {
        object value;
        if (!data.TryGetValue(key, out value) || value == null)
        {
            return null;
        }
        return ((List<object>)value).ConvertAll(item => Convert.ToInt32(item)).ToArray();
    }

    public int ExtractIntFromDictionary(string key, Dictionary<string, object> data, int defaultValue)
    {
        object value;
        return data.TryGetValue(key, out value) && value != null ? Convert.ToInt32(value) : defaultValue;
    }

    /// <summary>The product of the configuration with that product id (its store id), null when unknown.</summary>
    public ProductData GetProductInfo(string productId)
    {
        foreach (Dictionary<string, object> product in (List<object>)Config["products"])
        {
            if ((string)product["productId"] == productId)
            {
                return new ProductData { productId = Convert.ToInt32(product["id"]), price = product["price"] };
            }
        }
        return null;
    }

    public int GetGeneralParameter(string key, int defaultValue)
    {
        return ExtractIntFromDictionary(key, (Dictionary<string, object>)Config["generalParameters"], defaultValue);
    }

    /// <summary>The characters that end the shown part of a user name.</summary>
    public string GetUsernameLimitCharacters()
    {
        return (string)Config["usernameLimitCharacters"];
    }

    /// <summary>The XP that the player's level needs to reach the next one (the last entry for the levels past the table).</summary>
    public int GetXPToNextLevel()
    {
        int[] xpToNextLevel = extractIntArrayFromDictionary("xpToNextLevel", Config);
        return xpToNextLevel[Mathf.Clamp(PlayerData.Instance.userData.level - 1, 0, xpToNextLevel.Length - 1)];
    }

    /// <summary>The response's country entries; userCountry is the entry of the player's country (null when absent)
    /// and realPlayerCountryRank its rank as the server gave it (0 when absent).</summary>
    public List<soccer.leaderboard_country_entry> GetSeasonalCountryLeaderboard(soccer.seasonal_leaderboard_response response, out soccer.leaderboard_country_entry userCountry, out int realPlayerCountryRank)
    {
        List<soccer.leaderboard_country_entry> countries = new List<soccer.leaderboard_country_entry>(response.country_leaderboard);
        userCountry = countries.Find(country => country.country_code == PlayerData.Instance.userData.country_code);
        realPlayerCountryRank = userCountry == null ? 0 : (int)userCountry.rank;
        return countries;
    }

    /// <summary>The localized name of the highest rank whose minimum level the level reaches.</summary>
    public string GetUserRank(int level)
    {
        string rankId = null;
        foreach (Dictionary<string, object> rank in (List<object>)Config["userRanks"])
        {
            if (level >= Convert.ToInt32(rank["minLevel"]))
            {
                rankId = (string)rank["nameId"];
            }
        }
        return LocalizationManager.Instance.GetLocaleString(rankId);
    }
}
