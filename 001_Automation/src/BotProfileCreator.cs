using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Profiles for bots, so a bot's profile reads like a player's: its name, level, country and ball, a record of
/// matches ("botProfile" of the configuration: matches per level, win rate by difficulty) and this match in it.
/// </summary>
public static class BotProfileCreator
{
    /// <summary>A level from the level lock (the lowest level of the tier) up to the player's own level.</summary>
    public static int GetRandomBotLevel(int levelLock)
    {
        return UnityEngine.Random.Range(levelLock, Mathf.Max(levelLock, PlayerData.Instance.userData.level) + 1);
    }

    public static soccer.user_data GenerateFakeUserData(BotRequiredInformations info, GameplayType gameplayMode, ServerConnection.EndGameStatus status, TierData tierData)
    {
        Dictionary<string, object> config = (Dictionary<string, object>)ConfigurationManager.Instance.Data["botProfile"];
        Dictionary<string, object> winRates = (Dictionary<string, object>)config["winRates"];
        soccer.user_data data = new soccer.user_data();
        data.user_id = info.botId;
        // The matches before this one: some per level, won at the rate of the bot's difficulty, each win paid at this tier's prize.
        data.matches_played = info.botLevel * UnityEngine.Random.Range(Convert.ToInt32(config["matchesPerLevelMin"]), Convert.ToInt32(config["matchesPerLevelMax"]) + 1);
        data.matches_won = Mathf.RoundToInt(data.matches_played * Convert.ToSingle(winRates[info.botDifficulty.ToString()]));
        data.winnings = (ulong)(data.matches_won * tierData.prize);
        return ModifyFakeUserData(data, info, gameplayMode, status, tierData);
    }

    /// <summary>Makes a profile this bot's: its name, level, country and ball, and this match (won by the bot when the player lost) in its record.</summary>
    public static soccer.user_data ModifyFakeUserData(soccer.user_data data, BotRequiredInformations info, GameplayType gameplayMode, ServerConnection.EndGameStatus status, TierData tierData)
    {
        data.display_name = info.botName;
        data.level = info.botLevel;
        data.country_code = info.botCountryCode;
        // Slot 1 holds the ball.
        data.equipped_items.RemoveAll(item => item.slot_id == 1);
        data.equipped_items.Add(new soccer.customization_info { slot_id = 1, equipped_items = info.ballId.ToString() });
        data.matches_played++;
        data.last_match_score = info.botLastMatchScore;
        data.last_gameplay = (int)gameplayMode;
        if (status == ServerConnection.EndGameStatus.Loser)
        {
            data.matches_won++;
            data.winnings += (ulong)tierData.prize;
        }
        return data;
    }
}
