/*
 * Holds the client state of a seasonal country leaderboard event: the user's entry, the user's
 * country entry, the country list kept sorted by winnings, the top contributors and the
 * end-of-event reward. Server responses arrive through the On...Received methods, which store data
 * and raise OnLeaderboardUpdate or OnTopContributorsUpdate. Points won in the event are buffered
 * while canUpdateGraphic is false. ToggleUpdateGraphic releases them, raising OnUserScoredPoints
 * before they are added to the country and user totals. The country total is also kept in
 * PlayerPrefs per user, scoreboard and country, and a server response never lowers it below that
 * saved value.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using soccer;

public class WclManager : Manager<WclManager>
{
    /// <summary>
    /// Listeners receive the points before they are added to winnings.
    /// </summary>
    public delegate void UserScoredPointsListener(int extraPoints);
    public UserScoredPointsListener OnUserScoredPoints;
    public delegate void TopContributorsListener();
    public TopContributorsListener OnTopContributorsUpdate;
    public delegate void LeaderboardListener();
    public LeaderboardListener OnLeaderboardUpdate;
    /// <summary>
    /// Seconds the last response said to wait before asking again.
    /// </summary>
    private float timeUntilServerUpdate;
    /// <summary>
    /// Realtime of the last received response; together with timeUntilServerUpdate it throttles
    /// OnDesireLeaderboardUpdate.
    /// </summary>
    private float lastUpdateTime;

    private leaderboard_entry _userData;
    public leaderboard_entry userData
    {
        get
        {
            // Created on first access with the player's country code, so reads never yield null.
            if (_userData == null)
            {
                _userData = new leaderboard_entry();
                _userData.country_code = PlayerData.Instance.userData.country_code;
            }
            return _userData;
        }
        set { _userData = value; }
    }

    private soccer.leaderboard_country_entry _userCountry;
    public soccer.leaderboard_country_entry userCountry
    {
        get
        {
            // Defaults to the player's country with realPlayerCountryRank, which stays 0 until a
            // response with a country list sets it.
            if (_userCountry == null)
            {
                _userCountry = new soccer.leaderboard_country_entry();
                _userCountry.country_code = PlayerData.Instance.userData.country_code;
                _userCountry.rank = (uint)realPlayerCountryRank;
            }
            return _userCountry;
        }
        set { _userCountry = value; }
    }

    private List<soccer.leaderboard_country_entry> leaderboardResults;
    [HideInInspector]
    public soccer.seasonal_leaderboard_country_result topContributorsData;

    [HideInInspector]
    public bool leaderboardUpdateRequested;

    /// <summary>
    /// Set together with _userCountry from each non-empty country list.
    /// </summary>
    private int realPlayerCountryRank;

    public bool hasData
    {
        get
        {
            // Checks the backing fields, so an entry created by a getter also counts.
            return _userCountry != null && _userData != null && leaderboardResults != null && leaderboardResults.Count > 0;
        }
    }

    /// <summary>
    /// Points scored while graphic updates are off, waiting for ToggleUpdateGraphic(true).
    /// </summary>
    private int playerPointsScored;
    private bool canUpdateGraphic;
    /// <summary>
    /// Time at which Update applies futureCanUpdateGraphic; -1 means nothing is scheduled.
    /// </summary>
    private float futureCanUpdateGraphicTime = -1;
    private bool futureCanUpdateGraphic;
    private bool shouldShowEndPage;
    private int rewardPrize;
    private bool rewardIsCash;
    /// <summary>
    /// Scoreboard id of the active event; it is part of the PlayerPrefs key for the saved country
    /// score.
    /// </summary>
    private string eventScoreboard;
    [HideInInspector]
    public string serverScoreboard;

    public static bool MainPageLoaded = false; 

    public void Start()
    {
        Manager<SpecialEventsManager>.Get().EventConfigured += WclManager_EventConfigured;
    }

    private void WclManager_EventConfigured(object sender, EventArgs e)
    {
        // A newly configured event drops buffered points and any pending delayed enable.
        playerPointsScored = 0;
        futureCanUpdateGraphic = false;
        if (Manager<SpecialEventsManager>.Get().HasActiveEvent())
        {
            eventScoreboard = Manager<SpecialEventsManager>.Get().GetActiveEvent().thisEvent.scoreboardId;
            Manager<SpecialEventsManager>.Get().GetActiveEvent().OnEventStateUpdated += WclManager_OnEventStateUpdated;
            ZeroEverything();
        }

        // Fetches only when a scoreboard id is known; the id is not cleared when no event is
        // active, so one from an earlier configuration also counts.
        if (!string.IsNullOrEmpty(eventScoreboard))
            OnRequestLeaderboardUpdate();
    }

    private void WclManager_OnEventStateUpdated(object sender, EventArgs e)
    {
        if (Manager<SpecialEventsManager>.Get().HasActiveEvent())
        {
            string newScoreboardId = Manager<SpecialEventsManager>.Get().GetActiveEvent().thisEvent.scoreboardId;
            // Zeroes only when the scoreboard changes from a known non-empty id; the first id seen
            // is just stored.
            if (newScoreboardId != eventScoreboard && !string.IsNullOrEmpty(eventScoreboard))
                ZeroEverything();
            eventScoreboard = newScoreboardId;
        }
    }

    public void ZeroEverything()
    {
        if (leaderboardResults != null)
        {
            // Clears every country's winnings and then re-sorts. With all totals equal the order
            // falls back to the previous ranks, which are then renumbered 1..n.
            foreach (leaderboard_country_entry country in leaderboardResults)
            {
                country.winnings = 0;
            }
        }

        if (userData != null)
            userData.winnings = 0;

        SortCountryLeaderboard();
    }

    public void OnLeaderboardsEnded(seasonal_leaderboard_result leaderboardResult)
    {
        rewardPrize = 0;
        // Without an award the prize is reset to 0 and the end-page flag keeps its value.
        if (leaderboardResult.award != null)
        {
            shouldShowEndPage = true;

            rewardPrize = ( int )leaderboardResult.award.amount;

            if (leaderboardResult.award.type == leaderboard_award.result_type.RESULT_TYPE_CASH)
            {
                rewardIsCash = true;
            }
            else
            {
                rewardIsCash = false;
            }
        }
    }

    public void OnLeaderboardReceived(seasonal_leaderboard_response response)
    {
        if (response == null)
            return;

        // Flushes buffered points into the current totals and saves them before the response
        // replaces the data; live updates stay off.
        ToggleUpdateGraphic(true, false);

        if (response.seasonal_leaderboard_registration_data != null)
            serverScoreboard = response.seasonal_leaderboard_registration_data.seasonal_leaderboard_id;

        if (response.user_leaderboard != null)
            userData = response.user_leaderboard;

        // An empty or missing country list keeps the previous list, user country entry and real
        // rank.
        if (response.country_leaderboard != null && response.country_leaderboard.Count > 0)
            leaderboardResults = ConfigurationManager.Instance.GetSeasonalCountryLeaderboard(response, out _userCountry, out realPlayerCountryRank);

        // The saved local score wins if it is higher: server 120 and saved 135 give 135, so points
        // the server has not counted yet survive.
        userCountry.winnings = ( ulong )Mathf.Max(GetUserCountryScore(), ( int )userCountry.winnings);
        SortCountryLeaderboard();

        // Restarts the throttle window with the interval the server returned.
        lastUpdateTime = Time.realtimeSinceStartup;
        timeUntilServerUpdate = ( float )response.secs_to_next_update;
        leaderboardUpdateRequested = false;
        if (OnLeaderboardUpdate != null)
            OnLeaderboardUpdate.Invoke();
    }

    public void OnRewardReceived(seasonal_leaderboard_result response)
    {
        if (response != null)
            userData = response.user_leaderboard;
    }

    public void OnRequestLeaderboardUpdate()
    {
        ServerConnection.Instance.SeasonalLeaderboardRequest();
        leaderboardUpdateRequested = true;
    }

    public bool OnDesireLeaderboardUpdate()
    {
        // True once more time has passed since the last response than the server asked for. Before
        // any response both values are 0, so the first call requests as soon as realtime is above
        // 0.
        bool result = Time.realtimeSinceStartup - lastUpdateTime > timeUntilServerUpdate;
        if (result)
            OnRequestLeaderboardUpdate();
        return result;
    }

    public void OnCountryLeaderboardReceived(seasonal_leaderboard_country_result response)
    {
        topContributorsData = response;
        bool found = false;
        // Appends the user's own entry when no contributor has the same user_id, so the user
        // always appears in the list.
        foreach (leaderboard_entry entry in topContributorsData.top_contributors)
        {
            if (entry.user_id == userData.user_id)
            {
                found = true;
                break;
            }
        }

        if (!found)
            topContributorsData.top_contributors.Add(userData);

        // Only a list for the user's own country is announced.
        if (response.country_code == userCountry.country_code && OnTopContributorsUpdate != null)
            OnTopContributorsUpdate.Invoke();
    }

    public void OnCountryLeaderboardRequest()
    {
        ServerConnection.Instance.SeasonalLeaderboardTopContributorsRequest(userData.country_code);
    }

    public void OnPlayerPointsScored(int points)
    {
        // Live mode: listeners hear the points first, then both totals grow and the country total
        // is saved. Otherwise the points wait in playerPointsScored.
        if (canUpdateGraphic)
        {
            if (OnUserScoredPoints != null)
                OnUserScoredPoints(points);
            userCountry.winnings += ( uint )points;
            userData.winnings += ( uint )points;
            playerPointsScored = 0;
            SaveUserCountryScore(( int )userCountry.winnings);
        }
        else
        {
            playerPointsScored += points;
        }
    }

    public void ToggleUpdateGraphicDelayed(bool value, float afterTime)
    {
        // Schedules a ToggleUpdateGraphic call that Update makes once TimeManager.time passes the
        // target.
        futureCanUpdateGraphicTime = TimeManager.time + afterTime;
        futureCanUpdateGraphic = value;
    }

    public void ToggleUpdateGraphic(bool value, bool forFuture = true)
    {
        // Turning updates on releases buffered points the same way OnPlayerPointsScored does.
        if (value && playerPointsScored > 0)
        {
            if (OnUserScoredPoints != null)
                OnUserScoredPoints(playerPointsScored);
            userCountry.winnings += ( uint )playerPointsScored;
            userData.winnings += ( uint )playerPointsScored;
            playerPointsScored = 0;
            SaveUserCountryScore(( int )userCountry.winnings);
        }

        // With forFuture false the call only flushes and leaves live updates off.
        canUpdateGraphic = value && forFuture;
        futureCanUpdateGraphic = false;
    }

    public bool HasToUpdatePlayerScore()
    {
        return playerPointsScored > 0;
    }

    public int GetTicketsQuantity()
    {
        // Returns 0 with no active event; otherwise the owned count of the event's ticket product,
        // plus one when a free ticket is available.
        string productId = string.Empty;
        if (Manager<SpecialEventsManager>.Get().HasActiveEvent())
        {
            productId = Manager<SpecialEventsManager>.Get().GetActiveEvent().thisEvent.ticketProductId;
        }
        else
        {
            return 0;
        }

        ProductData data = ConfigurationManager.Instance.GetProductInfo(productId);
        PlayerData.ProductInfo pinfo = PlayerData.Instance.GetProductInfo(data.productId);
        int quantity = pinfo == null ? 0 : pinfo.quantity;
        int additionalQuantity = Manager<SpecialEventsManager>.Get().HasActiveEvent() && Manager<SpecialEventsManager>.Get().GetActiveEvent().freeTicketAvalable ? 1 : 0;
        return quantity + additionalQuantity;
    }

    public List<leaderboard_country_entry> GetLeaderboardCountries()
    {
        return leaderboardResults;
    }

    public leaderboard_country_entry GetLeadearboardCountryAt(int index)
    {
        // Returns null for an index past the end or when there is no list yet.
        if (leaderboardResults == null || leaderboardResults.Count <= index)
            return null;
        return leaderboardResults[index];
    }

    public leaderboard_entry GetTopContributorAt(int index)
    {
        if (topContributorsData == null || topContributorsData.top_contributors.Count <= index)
            return null;
        return topContributorsData.top_contributors[index];
    }

    public void SortCountryLeaderboard()
    {
        if (leaderboardResults == null)
            return;
        // Orders by winnings descending, ties by previous rank ascending, then renumbers: A 50
        // rank 2, B 50 rank 1, C 80 rank 3 become C 1, B 2, A 3.
        leaderboardResults.Sort(delegate (leaderboard_country_entry a, leaderboard_country_entry b)
        {
            if (a.winnings == b.winnings)
                return a.rank.CompareTo(b.rank);
            return b.winnings.CompareTo(a.winnings);
        });

        for (int i = 0; i < leaderboardResults.Count; i++)
            leaderboardResults[i].rank = ( uint )(i + 1);
    }

    public int GetRankForWinnings(int winnings, int initialRank = 0)
    {
        // Expects the list sorted by winnings descending. It starts at initialRank - 1 clamped to
        // 0..Count, walks down past entries with more winnings, then up past entries with fewer;
        // equal totals never move it. E.g. with winnings [100, 80, 60], 90 from rank 3 passes 80,
        // stops below 100 and returns 2.
        int index = Mathf.Clamp(initialRank - 1, 0, leaderboardResults.Count);
        int rank = index;
        while (rank + 1 < leaderboardResults.Count && winnings < ( int )leaderboardResults[rank + 1].winnings)
        {
            rank++;
        }

        while (rank - 1 >= 0 && winnings > ( int )leaderboardResults[rank - 1].winnings)
        {
            rank--;
        }
        return rank + 1;
    }

    public void OnPlayerHasWonRewards(List<SpecialEventReward> rewards)
    {
        // Rewards count only while an active event is in its ongoing state.
        if (!Manager<SpecialEventsManager>.Get().HasActiveEvent() || !Manager<SpecialEventsManager>.Get().GetActiveEvent().IsInOngoingState())
            return;

        int totalExtraPoints = 0;

        foreach (SpecialEventReward reward in rewards)
        {
            // Only ExtraItem rewards count as points; the sum goes through OnPlayerPointsScored,
            // so it is buffered or applied like any other score.
            if (reward.type == SpecialEventReward.Type.ExtraItem)
                totalExtraPoints += reward.quantity;
        }

        if (totalExtraPoints > 0)
            OnPlayerPointsScored(totalExtraPoints);
    }

    public int GetRewardPrize ()
    {
        return rewardPrize;
    }

    public bool GetRewardIsCash ()
    {
        return rewardIsCash;
    }

    public void RemoveUserCountryScore()
    {
        // The key combines user id, scoreboard id and country code, the same key
        // SaveUserCountryScore and GetUserCountryScore use.
        PlayerPrefs.DeleteKey(PlayerData.Instance.userData.id + "_" + eventScoreboard + userCountry.country_code + "CScore");
        PlayerPrefs.Save();
    }

    void SaveUserCountryScore(int newValue)
    {
        PlayerPrefs.SetInt(PlayerData.Instance.userData.id + "_" + eventScoreboard + userCountry.country_code + "CScore", newValue);
        PlayerPrefs.Save();
    }

    int GetUserCountryScore()
    {
        // Returns 0 when nothing is saved under this key.
        return PlayerPrefs.GetInt(PlayerData.Instance.userData.id + "_" + eventScoreboard + userCountry.country_code + "CScore", 0);
    }

    private void Awake()
    {
        UISpecialEventProgressPanel.OnRewardsWon += OnPlayerHasWonRewards;
    }

    private void Update()
    {
        // Applies a scheduled toggle once, clearing the schedule before the call.
        if (futureCanUpdateGraphicTime != -1 && TimeManager.time > futureCanUpdateGraphicTime)
        {
            futureCanUpdateGraphicTime = -1;
            ToggleUpdateGraphic(futureCanUpdateGraphic);
        }

        // The reward page is shown once, and only after MainPageLoaded is true.
        if (MainPageLoaded && shouldShowEndPage)
        {
            UIRoot.Instance.OnSpecialEventEndReward ();

            shouldShowEndPage = false;
        }
    }
}
