using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayWithFriendsManager : Manager<PlayWithFriendsManager>
{
    public bool ChallengeActive;
    public object GetFriend(string userId)
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public bool IsFriend(string userId)
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
}
