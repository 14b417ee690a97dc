using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurnManager : Manager<TurnManager>
{
    /// <summary>The id of the current opponent, as OtherUserDataStorage keeps it.</summary>
    public string RealOpponentId
    {
        get { return OtherUserDataStorage.Instance.GetRealOpponentId(); }
    }
    public Sprite OpponentAvatarSprite;
}
