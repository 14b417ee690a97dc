/*
 * Keeps the opponent of the current or last match and builds what the end-of-match screens read
 * about them. SetBotOpponent or SetRealOpponent stores an OtherUserRepresentation and resets
 * cached results, MatchEnded snapshots the result, and ComputeUserData then either generates a
 * profile locally or asks the server. The server's reply arrives through OnUserDataReceived and is
 * kept only if its user id matches the pending request. DownloadUserSprite loads the avatar
 * through the sprite cache in the same way, checking the returned URL against the one requested
 * and falling back to the default avatar on failure. Clear drops all of this state.
 */
using soccer;
using System;
using UnityEngine;

public class OtherUserDataStorage : Manager<OtherUserDataStorage>
{
    // Represents the user data of the opponent during a game

    private OtherUserRepresentation currentOpponent;
    private MatchOutcome matchOutcome;

    /// <summary>
    /// Id whose server profile is awaited; replies for other ids are ignored, and it returns to
    /// null once a reply is accepted.
    /// </summary>
    private string serverRequestedUserId;
    private user_data userData;

    /// <summary>
    /// URL of the avatar awaited from the sprite cache, so a late callback for an earlier request
    /// is dropped.
    /// </summary>
    private string serverRequestedSpriteId;
    private Sprite userSprite;

    public void SetBotOpponent(string fakeAvatarId, string displayName, int botLevel, string difficulty, int levelLock)
    {
        int botNameRandomMin = ConfigurationManager.Instance.GetBotNameRandomMin();
        int botNameRandomMax = ConfigurationManager.Instance.GetBotNameRandomMax();
        int randomNumber;
        // For email logins the player's display name ends in an underscore and a number, and the
        // loop redraws until the bot number differs; for example "abc_4821" yields 4821, so a draw
        // of 4821 is rejected. int.Parse throws if the text after the last underscore is not an
        // integer.
        if (PlayerData.Instance.loginData.realm == create_session.realm_enum.email)
        {
            string realUserDisplayName = PlayerData.Instance.userData.diplay_name;
            int indexOfSeparator = realUserDisplayName.LastIndexOf("_");
            int displayNameNumberOfPlayer = int.Parse(realUserDisplayName.Substring(indexOfSeparator + 1, realUserDisplayName.Length - indexOfSeparator - 1));

            do
            {
                // Unity's integer Random.Range excludes the maximum, so the number lies in [min,
                // max).
                randomNumber = UnityEngine.Random.Range(botNameRandomMin, botNameRandomMax);
            } while (displayNameNumberOfPlayer == randomNumber);
        }
        else
        {
            randomNumber = UnityEngine.Random.Range(botNameRandomMin, botNameRandomMax);
        }

        // The generated name has the form of a guest name: the guest prefix, an underscore and the
        // number.
        string botName = ServerConnection.Instance.guestPrefix + "_" + randomNumber;

        // Zero or negative levels are replaced by a random level drawn with levelLock.
        if (botLevel <= 0)
        {
            botLevel = BotProfileCreator.GetRandomBotLevel(levelLock);
        }



        // A new Guid serves as the bot's user id; the generated name becomes the real display name
        // and the passed displayName becomes the fake-avatar name.
        currentOpponent = new OtherUserRepresentation(true,
            Guid.NewGuid().ToString(),
            fakeAvatarId, botName,
            displayName,
            botLevel);
        currentOpponent.SetupBotDifficulty(difficulty);



        // Drops results cached for the previous opponent, so ComputeUserData and
        // DownloadUserSprite fetch them again.
        matchOutcome = null;
        userData = null;
        serverRequestedUserId = null;
        serverRequestedSpriteId = null;
        userSprite = null;
    }

    public void SetRealOpponent(string userId,
       string fakeAvatarId,
       string displayName,
       string fakeDisplayName,
       int level)
    {
        // Caches are cleared even when the early return below keeps the existing opponent object.
        userData = null;
        serverRequestedUserId = null;
        serverRequestedSpriteId = null;
        userSprite = null;
        matchOutcome = null;

        // Facing the same human again keeps the existing representation; a bot never matches here.
        if (currentOpponent != null && !currentOpponent.isBot && currentOpponent.UserId.Equals(userId))
        {
            return;
        }

        currentOpponent = new OtherUserRepresentation(false,
            userId,
            fakeAvatarId,
            displayName,
            fakeDisplayName,
            level);
    }

    public void MatchEnded()
    {
        // Snapshots end-of-game state from several managers; playerPoints.Value and
        // opponentPoints.Value throw if unset, and stars count only in career mode.
        matchOutcome = new MatchOutcome(
            ServerConnection.Instance.CurrentEndGameStatus.status == ServerConnection.EndGameStatus.Winner,
            GameManager.Instance.CurrentTierId,
            GameManager.Instance.CurrentGameplay,
            PlayWithFriendsManager.Instance.ChallengeActive,
            GameManager.isInCareerMode,
            ServerConnection.Instance.CurrentEndGameStatus.playerPoints.Value,
            ServerConnection.Instance.CurrentEndGameStatus.opponentPoints.Value,
            GameManager.isInCareerMode ? GameManager.Instance.CurrentCareerStageData.starsWon : 0,
            UIRoot.Instance.IngamePage.drawCount,
            BallsManager.Get().CurrentBall.BallData.id
            );
    }

    public MatchOutcome GetLastMatchOutcome()
    {
        return matchOutcome;
    }

    public OtherUserRepresentation GetCurrentOpponent()
    {
        return currentOpponent;
    }

    public bool CurrentOpponentHasFakeAvatar()
    {
        if (currentOpponent == null)
        {
            return false;
        }
        return currentOpponent.HasFakeAvatar;
    }

    public string GetRealOpponentId()
    {
        if (currentOpponent == null)
        {
            return null;
        }

        return currentOpponent.UserId;
    }

    /// <summary>
    /// Bots are identified by their fake avatar id when they have one, else by their generated
    /// Guid; humans always by their user id.
    /// </summary>
    public string GetOpponentIdForServer()
    {
        if (currentOpponent == null)
        {
            return null;
        }

        if (currentOpponent.isBot)
        {
            if (!string.IsNullOrEmpty(currentOpponent.FakeAvatarId))
            {
                return currentOpponent.FakeAvatarId;
            }

            return currentOpponent.UserId;
        }
        else
        {
            return currentOpponent.UserId;
        }
    }

    /// <summary>
    /// Unlike the server id, a bot without a fake avatar has no image id, and DownloadUserSprite
    /// then loads the default avatar instead.
    /// </summary>
    public string GetOpponentIdForImage()
    {
        if (currentOpponent == null)
        {
            return null;
        }

        if (currentOpponent.isBot)
        {
            if (currentOpponent.HasFakeAvatar)
            {
                return currentOpponent.FakeAvatarId;
            }

            return null;
        }
        else
        {
            if (currentOpponent.HasFakeAvatar)
            {
                return currentOpponent.FakeAvatarId;
            }

            return currentOpponent.UserId;
        }
    }

    public string GetOpponentDisplayName()
    {
        if (currentOpponent == null)
        {
            return null;
        }

        // The fake-avatar name wins whenever a fake avatar is set, for bots and humans alike.
        if (currentOpponent.HasFakeAvatar)
        {
            return currentOpponent.FakeAvatarDisplayName;
        }

        return currentOpponent.RealDisplayName;
    }

    public int GetOpponentLevel()
    {
        if (currentOpponent == null)
        {
            return 0;
        }

        return currentOpponent.Level;
    }

    public void ComputeUserData()
    {
        // Runs at most once per opponent: a cached profile or a missing opponent returns at once.
        // Later branches read matchOutcome, so MatchEnded must run first.
        if (userData != null || currentOpponent == null)
        {
            return;
        }

        // Bots without a fake avatar get a profile generated locally from the match result and
        // tier, with no server call.
        if (currentOpponent.isBot && !currentOpponent.HasFakeAvatar)
        {
            userData = BotProfileCreator.GenerateFakeUserData(BuildCurrentBotInfo(),
                matchOutcome.gameplayMode,
                matchOutcome.playerWon ? ServerConnection.EndGameStatus.Winner : ServerConnection.EndGameStatus.Loser,
                ConfigurationManager.Instance.tiersData[matchOutcome.tierId]);
            return;
        }
        else if (currentOpponent.isBot && currentOpponent.HasFakeAvatar)
        {
            // The remaining cases ask the server and record the id the reply must carry; with a
            // fake avatar that is the fake avatar id, even for a human whose own UserId is also
            // sent.
            serverRequestedUserId = currentOpponent.FakeAvatarId;
            ServerConnection.Instance.GetOpponentInfo(currentOpponent.FakeAvatarId, true);
        }
        else if (currentOpponent.HasFakeAvatar)
        {
            serverRequestedUserId = currentOpponent.FakeAvatarId;
            ServerConnection.Instance.GetOpponentInfo(currentOpponent.UserId, currentOpponent.FakeAvatarId, true);
        }
        else
        {
            serverRequestedUserId = currentOpponent.UserId;
            ServerConnection.Instance.GetOpponentInfo(currentOpponent.UserId, true);
        }
    }

    private void ComputeUserDataResponse(user_data userData)
    {
        // Fake-avatar profiles from the server are rewritten with this match's bot info and
        // result; real profiles are stored as received.
        if (currentOpponent.HasFakeAvatar)
        {
            this.userData = BotProfileCreator.ModifyFakeUserData(
                userData,
                BuildCurrentBotInfo(),
                matchOutcome.gameplayMode,
                matchOutcome.playerWon ? ServerConnection.EndGameStatus.Winner : ServerConnection.EndGameStatus.Loser,
                ConfigurationManager.Instance.tiersData[matchOutcome.tierId]);
        }
        else
        {
            this.userData = userData;
        }
    }

    public user_data GetUserData()
    {
        return userData;
    }

    public void DownloadUserSprite()
    {
        // Skips if a sprite is already loaded or no opponent is set.
        if (userSprite != null || currentOpponent == null)
        {
            return;
        }

        // Stays -1 for the default avatar, since only GetAvatarUrl sets it.
        int requestId = -1;

        string spriteCategory;
        string requestedUserId = this.GetOpponentIdForImage();
        string spriteId;
        // Opponent avatars go to the temporary cache category, the shared default avatar to the
        // permanent one.
        if (requestedUserId != null)
        {
            spriteCategory = SpriteCacheManager.TEMPORARY_CATEGORY;
            spriteId = ServerConnection.Instance.GetAvatarUrl(requestedUserId, out requestId, ServerConnection.AvatarUrlSizeTier.Default);
        }
        else
        {
            spriteCategory = SpriteCacheManager.PERMANENT_CATEGORY;
            spriteId = ServerConnection.Instance.GetDefaultAvatarUrl();
        }


        // When offline nothing is requested and serverRequestedSpriteId keeps its previous value.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            serverRequestedSpriteId = spriteId;
            SpriteCacheManager.Instance.GetSpriteFromCache(spriteId, spriteCategory, requestId, OnOpponentImageReceived, OnOpponentImageFailedReceived);
        }
    }

    private void OnOpponentImageReceived(Sprite sprite, string requestedUrl)
    {
        // Ignores callbacks for any URL other than the last one requested, for example after the
        // opponent changed.
        if (string.IsNullOrEmpty(serverRequestedSpriteId) || !serverRequestedSpriteId.Equals(requestedUrl))
        {
            return;
        }

        userSprite = sprite;
        // The sprite is also handed to TurnManager for display.
        TurnManager.Instance.OpponentAvatarSprite = sprite;
    }

    private void OnOpponentImageFailedReceived(string requestedUrl)
    {
        int defaultImageSize = ServerConnection.Instance.GetTextureSize(ServerConnection.AvatarUrlSizeTier.Default);
        // On failure it requests the default avatar and updates the awaited URL, so that callback
        // passes the check in OnOpponentImageReceived.
        serverRequestedSpriteId = ServerConnection.Instance.GetDefaultAvatarUrl();
        SpriteCacheManager.Instance.GetSpriteFromCache(serverRequestedSpriteId, SpriteCacheManager.PERMANENT_CATEGORY, defaultImageSize, OnOpponentImageReceived, OnOpponentImageFailedReceived);
    }

    public Sprite GetUserSprite()
    {
        return userSprite;
    }

    public void OnUserDataReceived(user_data userData)
    {
        // Accepts only the reply to the pending request; clearing serverRequestedUserId afterwards
        // makes duplicate replies fall through.
        if (currentOpponent == null || string.IsNullOrEmpty(serverRequestedUserId) || !userData.user_id.Equals(serverRequestedUserId))
        {
            return;
        }

        ComputeUserDataResponse(userData);
        serverRequestedUserId = null;
    }

    public void Clear()
    {
        // Resets everything, including the opponent, so every getter returns its default.
        userData = null;
        serverRequestedUserId = null;
        serverRequestedSpriteId = null;
        userSprite = null;
        matchOutcome = null;
        currentOpponent = null;
    }

    // PRIVATE METHODS

    private BotRequiredInformations BuildCurrentBotInfo()
    {
        // Collects the inputs for a bot profile; it reads matchOutcome.opponentScore, so a match
        // outcome must exist.
        BotRequiredInformations botInfo = new BotRequiredInformations();

        if (currentOpponent.HasFakeAvatar)
        {
            botInfo.botId = currentOpponent.FakeAvatarId;
            botInfo.botName = currentOpponent.FakeAvatarDisplayName;
        }
        else
        {
            botInfo.botId = currentOpponent.UserId;
            botInfo.botName = currentOpponent.RealDisplayName;
        }

        botInfo.botLevel = currentOpponent.Level;
        // The bot is given the local player's own country code.
        botInfo.botCountryCode = PlayerData.Instance.userData.country_code;
        botInfo.botLastMatchScore = matchOutcome.opponentScore;
        botInfo.botDifficulty = currentOpponent.BotAiSkillLevel;
        var customization = Manager<PlayerCustomizationDataHolder>.Get().GetAllOpponentDataBySlot();
        // Takes the first item of opponent customization slot 1 as the ball, or ball id 5000 when
        // that slot is absent or has no list.
        if (customization.ContainsKey(1) && customization[1].list != null)
        {
            botInfo.ballId = customization[1].list[0];
            if (BallsManager.Get().GetBall(botInfo.ballId) == null)
            {
                Debug.LogError("no ball");
            }
        }
        else
        {
            botInfo.ballId = 5000;
        }
        return botInfo;
    }
}
