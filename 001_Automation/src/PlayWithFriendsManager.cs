/*
 * Holds the friend list and a challenge flag; lookups scan the list by user id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayWithFriendsManager : Manager<PlayWithFriendsManager>
{
    public bool ChallengeActive;

    /// <summary>The player's friends, as the server sent them.</summary>
    public List<soccer.friend_info> Friends = new List<soccer.friend_info>();

    public soccer.friend_info GetFriend(string userId)
    {
        // The first match wins; no match gives null, which IsFriend reads as false.
        return Friends.Find(friend => friend.user_id == userId);
    }
    public bool IsFriend(string userId)
    {
        return GetFriend(userId) != null;
    }
}
