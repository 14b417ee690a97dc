/*
 * Declares the callbacks a box takedown entity gets over a challenge and its shots, plus position
 * access and collider control. MinigameBox treats any collider that carries this interface as the
 * ball hitting it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>What the BoxTakedownChallengeManager plays with: the ball of the minigame (BoxTakedownBall).</summary>
public interface IBoxTakedownPlayableEntity
{
    void OnChallengeStarting();
    void OnChallengeStart();
    void OnChallengeEnded();
    void OnBoxHit(Collision collision, MinigameBox box, bool firstHit);
    Vector3 GetPreviousEntityPosition();
    Vector3 GetEntityPosition();
    void ForceEntityPosition(Vector3 position);
    void SetColliderActive(bool active);
    void OnShotStarting();
    void OnShotEnded();
}
