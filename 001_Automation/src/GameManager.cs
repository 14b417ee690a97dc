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

    /// <summary>
    /// The game's start, once the level has started: loads the configuration, connects and logs in, and when
    /// the player's data is ready configures the special events and shows MainPage.
    /// </summary>
    public void Initialize()
    {
        ConfigurationManager.Instance.Load();
        ServerConnection.Instance.Connect();
        StartCoroutine(ShowMainPageWhenPlayerReady());
    }

    private System.Collections.IEnumerator ShowMainPageWhenPlayerReady()
    {
        while (!PlayerData.Instance.dataPlayerReady)
        {
            yield return null;
        }
        SpecialEventsManager.Instance.Configure();
        OnChangingToPage("MainPage");
        WclManager.MainPageLoaded = true;
    }

    /// <summary>Moves to the page through UIManager (nothing happens when it is already shown).</summary>
    public void OnChangingToPage(string pageName, bool flag = false)
    {
        UIManager.Instance.GoToPage(pageName);
    }
    public void BuyProductByPurchaseId(string purchaseId, int a, float b)
    {
        throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
    }
}
