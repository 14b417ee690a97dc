using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A box of a box takedown set. Its collision callbacks report to the BoxTakedownChallengeManager: a touch
/// of the playing ball is a hit, a touch of the object tagged "Ground" is its landing (reported once).
/// </summary>
public class MinigameBox : MonoBehaviour
{
    public bool ShouldntFall;
    public bool IsBase;
    public bool IsOnGround;
    public bool HoldsRed;

    // Set by OnDestroy: a freed box reports nothing more, although it lives until the end of the frame.
    private bool freed;

    public void SetKinematic(bool value)
    {
        GetComponent<Rigidbody>().isKinematic = value;
    }

    public void OnDestroy()
    {
        freed = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (freed)
        {
            return;
        }

        if (collision.gameObject.GetComponent<IBoxTakedownPlayableEntity>() != null)
        {
            Manager<BoxTakedownChallengeManager>.Get().OnBoxHit(collision, this);
        }
        else if (!IsOnGround && collision.gameObject.CompareTag("Ground"))
        {
            IsOnGround = true;
            Manager<BoxTakedownChallengeManager>.Get().OnBoxOnGround(this);
        }
    }
}
