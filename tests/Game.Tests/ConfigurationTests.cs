/*
 * Reads the game's shipped configuration and localization. Managers adds configuration,
 * localization and player data to an inactive object and activates it, with no frame run. The
 * tests cover product, rank, XP, tier and parameter lookups with their defaults, and the locale
 * fallback. They also cover the player's entry in the seasonal country leaderboard, the reward
 * table with its Extract helpers, and a substring helper.
 */
using System.Collections.Generic;
using soccer;
using UnityEngine;
using Xunit;

public class ConfigurationTests
{
    private static ConfigurationManager Managers()
    {
        var go = new GameObject("Managers");
        go.SetActive(false);
        var configuration = go.AddComponent<ConfigurationManager>();
        go.AddComponent<LocalizationManager>();
        // The player data is filled in before activation. Its country code "PT" is what the
        // leaderboard lookup matches.
        go.AddComponent<PlayerData>().userData = new PlayerData.UserData { country_code = "PT", level = 7 };
        go.SetActive(true);
        return configuration;
    }

    [Fact]
    public void ShippedConfigurationAndLocalizationAreRead()
    {
        EngineHost.Reset();
        var configuration = Managers();

        ProductData ticket = configuration.GetProductInfo("wc_ticket");
        Assert.Equal(900, ticket.productId);
        Assert.Equal("20", ticket.price.ToString());
        Assert.Equal("Pro", configuration.GetUserRank(7));
        Assert.Equal(1200, configuration.GetXPToNextLevel());
        Assert.Equal(250, configuration.tiersData[2].prize);
        // The default is used only for an absent key: otherZoomType is configured, so 1 is
        // returned and not 2.
        Assert.Equal(1, configuration.GetGeneralParameter("otherZoomType", 2));
        Assert.Equal(9, configuration.GetGeneralParameter("absent", 9));
        Assert.Equal("Portugal", LocalizationManager.Instance.GetLocaleString("PT"));
        // An unknown key comes back as the key itself.
        Assert.Equal("no_such_key", LocalizationManager.Instance.GetLocaleString("no_such_key"));
    }

    [Fact]
    public void LeaderboardRewardTableAndSubstringRules()
    {
        EngineHost.Reset();
        var configuration = Managers();

        // The player's country is picked out by its code and keeps the server's rank.
        var response = new seasonal_leaderboard_response();
        response.country_leaderboard.Add(new leaderboard_country_entry { country_code = "BR", rank = 1, winnings = 900 });
        response.country_leaderboard.Add(new leaderboard_country_entry { country_code = "PT", rank = 4, winnings = 300 });
        List<leaderboard_country_entry> countries = configuration.GetSeasonalCountryLeaderboard(response, out leaderboard_country_entry userCountry, out int rank);
        Assert.Equal(2, countries.Count);
        // Same checks identity, so userCountry is the list's own entry, and the server's rank 4 is
        // passed through.
        Assert.Same(countries[1], userCountry);
        Assert.Equal(4, rank);
        PlayerData.Instance.userData.country_code = "US";
        configuration.GetSeasonalCountryLeaderboard(response, out userCountry, out rank);
        // The country code is read at call time: after switching to "US" no entry matches, so
        // userCountry is null.
        Assert.Null(userCountry);

        // The shipped reward table through the Extract helpers, defaults and absent keys included.
        List<object> table = configuration.ParsePomRewardTable("default", "pom_picker");
        var balls = (Dictionary<string, object>)table[0];
        var skill = (Dictionary<string, object>)table[1];
        Assert.Equal("ball", configuration.ExtractNullableString("productType", balls));
        Assert.Null(configuration.ExtractNullableString("productFilter", balls));
        // For the same absent key the nullable reader gives null and the string reader gives an
        // empty string.
        Assert.Equal(string.Empty, configuration.ExtractAsString("productFilter", balls));
        Assert.Equal(new[] { 101, 102 }, configuration.extractIntArrayFromDictionary("productList", balls));
        // A missing list gives null, not an empty array.
        Assert.Null(configuration.extractIntArrayFromDictionary("productList", new Dictionary<string, object>()));
        Assert.Equal(2, configuration.ExtractIntFromDictionary("productQuantity", balls, 1));
        Assert.Equal(1, configuration.ExtractIntFromDictionary("cardQuantity", balls, 1));
        // The skill entry holds its own cardQuantity of 1, so the default 5 is ignored.
        Assert.Equal(1, configuration.ExtractIntFromDictionary("cardQuantity", skill, 5));
        // An unknown table name gives null rather than an empty list.
        Assert.Null(configuration.ParsePomRewardTable("default", "no_pom"));

        // The text before the last occurrence, the whole text when absent.
        Assert.Equal("ana#x", GameUtils.GetSubstringBeforeLastOcurrenceOf("ana#x#123", "#"));
        Assert.Equal("ana", GameUtils.GetSubstringBeforeLastOcurrenceOf("ana", "#"));
    }
}
