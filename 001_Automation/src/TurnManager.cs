using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurnManager : Manager<TurnManager>
{
    public string RealOpponentId;
    public Sprite OpponentAvatarSprite;
}
