using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class BotProfileCreator
{
    public static int GetRandomBotLevel(int levelLock)
    {
        throw new System.NotImplementedException("Opponent data: OtherUserDataStorage, OtherUserRepresentation and bot profiles");
    }
    public static soccer.user_data GenerateFakeUserData(BotRequiredInformations info, GameplayType gameplayMode, ServerConnection.EndGameStatus status, TierData tierData)
    {
        throw new System.NotImplementedException("Opponent data: OtherUserDataStorage, OtherUserRepresentation and bot profiles");
    }
    public static soccer.user_data ModifyFakeUserData(soccer.user_data data, BotRequiredInformations info, GameplayType gameplayMode, ServerConnection.EndGameStatus status, TierData tierData)
    {
        throw new System.NotImplementedException("Opponent data: OtherUserDataStorage, OtherUserRepresentation and bot profiles");
    }
}
