using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallsManager : Manager<BallsManager>
{
    public BallObj CurrentBall;
    public List<BallObj> GetBallListByCategory(BallJsonData.BallCategory category)
    {
        throw new System.NotImplementedException("Opponent data: OtherUserDataStorage, OtherUserRepresentation and bot profiles");
    }
    public BallObj GetBall(int id)
    {
        throw new System.NotImplementedException("Opponent data: OtherUserDataStorage, OtherUserRepresentation and bot profiles");
    }
    public int GetCollectedBallsCount()
    {
        throw new System.NotImplementedException("Opponent data: OtherUserDataStorage, OtherUserRepresentation and bot profiles");
    }
}
