/*
 * Holds the logged-in player's state. OnSessionCreated copies the server's session reply into
 * userData, the currencies and the owned-product map, then sets dataPlayerReady, which GameManager
 * waits on before showing MainPage. SetProducts also takes later grants. Product types come from
 * the configuration's "products" list, which is scanned on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerData : Manager<PlayerData>
{
    public soccer.create_session loginData;
    public PlayerData.UserData userData;
    public bool dataPlayerReady;
    public int hardCurrency;
    public int softCurrency;
    // The products the player owns by product id, as the login reply and later grants give them.
    private Dictionary<int, PlayerData.ProductInfo> products = new Dictionary<int, PlayerData.ProductInfo>();

    /// <summary>Fills the player from the server's reply to create_session.</summary>
    public void OnSessionCreated(soccer.create_session session)
    {
        loginData = session;
        userData = new PlayerData.UserData();
        userData.id = session.user_id;
        userData.user_name = session.user_name;
        userData.diplay_name = session.display_name;
        userData.country_code = session.country_code;
        userData.level = session.level;
        userData.xp = session.xp;
        hardCurrency = session.hard_currency;
        softCurrency = session.soft_currency;
        // Clearing first drops any products from the previous session that the new reply omits.
        products.Clear();
        SetProducts(session.products);
        // Set last, so anything polling the flag sees every field already filled.
        dataPlayerReady = true;
    }

    /// <summary>Takes the quantities the server reports for these products.</summary>
    public void SetProducts(List<soccer.product_info> owned)
    {
        foreach (soccer.product_info product in owned)
        {
            // This overwrites and does not add: a reported quantity of 3 for a product held at 5
            // leaves 3. A duplicate id in one list keeps its last entry.
            products[product.id] = new PlayerData.ProductInfo { quantity = product.quantity };
        }
    }

    // The type of a product in the configuration's product list, or null for an unknown id.
    private static string GetProductType(int id)
    {
        foreach (object item in (List<object>)ConfigurationManager.Instance.Data["products"])
        {
            Dictionary<string, object> product = (Dictionary<string, object>)item;
            // The id is stored boxed as a double, so it is unboxed as double before the int
            // conversion; unboxing it straight to int would throw.
            if ((int)(double)product["id"] == id)
                return (string)product["type"];
        }
        return null;
    }
    public static bool ProductIsBall(int id)
    {
        return GetProductType(id) == "ball";
    }
    public static bool ProductIsSkill(int id)
    {
        return GetProductType(id) == "skill";
    }
    public static bool ProductIsCustomizationItem(int id)
    {
        return GetProductType(id) == "customization";
    }
    public bool OwnProduct(int productId)
    {
        // Only the key is checked, so a product with quantity 0 still counts as owned.
        return products.ContainsKey(productId);
    }
    public PlayerData.ProductInfo GetProductInfo(int productId)
    {
        PlayerData.ProductInfo info;
        // A missing id leaves info null, so callers get null and no exception.
        products.TryGetValue(productId, out info);
        return info;
    }
    public void AddHardCurrency(int amount)
    {
        hardCurrency += amount;
    }
    public void AddSoftCurrency(int amount)
    {
        softCurrency += amount;
    }

    public class UserData
    {
        public string id;
        public string user_name;
        public string diplay_name;
        public string country_code;
        public int level;
        public int xp;
    }

    public class ProductInfo
    {
        public int quantity;
    }
}
