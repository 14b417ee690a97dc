using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The match gameplays; each has its own chat phrases (ChatManager.ChatCategories chat_sr, chat_fk).</summary>
public enum GameplayType
{
    ShootingRace,
    FreeKicks
}
