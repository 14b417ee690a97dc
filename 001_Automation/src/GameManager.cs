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
    /// <summary>Buys the product of that store id through the store's billing; a paid one is added to the player's products.</summary>
    public void BuyProductByPurchaseId(string purchaseId, int a, float b)
    {
        Stubs.BillingService.Purchase(purchaseId, paid =>
        {
            if (paid)
            {
                int productId = ConfigurationManager.Instance.GetProductInfo(purchaseId).productId;
                PlayerData.ProductInfo owned = PlayerData.Instance.GetProductInfo(productId);
                PlayerData.Instance.SetProducts(new List<soccer.product_info> { new soccer.product_info { id = productId, quantity = (owned == null ? 0 : owned.quantity) + 1 } });
            }
        });
    }
}
