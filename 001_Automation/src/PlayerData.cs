using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerData : Manager<PlayerData>
{
    public soccer.create_session loginData;
    public PlayerData.UserData userData;
    public bool dataPlayerReady;
    public static bool ProductIsBall(int id)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public static bool ProductIsSkill(int id)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public static bool ProductIsCustomizationItem(int id)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public bool OwnProduct(int productId)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public PlayerData.ProductInfo GetProductInfo(int productId)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public void AddHardCurrency(int amount)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
    public void AddSoftCurrency(int amount)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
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
