using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteCacheManager : Manager<SpriteCacheManager>
{
    public const string TEMPORARY_CATEGORY = "temporary_category";
    public const string PERMANENT_CATEGORY = "permanent_category";
    public Sprite GetSpriteFromCache(string url, string category, int revision, System.Action<Sprite, string> onReceived, System.Action<string> onFailed)
    {
        throw new System.NotImplementedException("The game's server connection, login and avatars, with the server stand-in");
    }
}
