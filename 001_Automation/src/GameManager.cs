using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : Manager<GameManager>
{
    public static bool BotEnabled;
    public static bool isInCareerMode;
    public CareerStageData CurrentCareerStageData;
    public int CurrentTierId;
    public GameplayType CurrentGameplay;
    public void Initialize()
    {
        throw new System.NotImplementedException("The start: example/ builds the game's scene and runs it");
    }
    public void OnChangingToPage(string pageName, bool flag = false)
    {
        throw new System.NotImplementedException("The start: example/ builds the game's scene and runs it");
    }
    public void BuyProductByPurchaseId(string purchaseId, int a, float b)
    {
        throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
    }
}
