using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrowdManager : Manager<CrowdManager>
{
    [SerializeField]
    private Animator[] crowdAnimators;

    // The crowd cheers the player's hit, louder for a big one.
    public void OnPlayerHitTarget(bool bigHit)
    {
        for (int i = 0; i < crowdAnimators.Length; i++)
        {
            crowdAnimators[i].Play(bigHit ? "BigCheer" : "Cheer");
        }
    }
}
