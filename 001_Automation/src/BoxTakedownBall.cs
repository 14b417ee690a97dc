using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ball of the box takedown minigame, on the playing entity object that BoxTakedownChallengeManager
/// plays with. Between shots it waits on the kick spot, where it stood when the challenge was configured.
/// </summary>
public class BoxTakedownBall : MonoBehaviour, IBoxTakedownPlayableEntity
{
    [SerializeField]
    private Collider ballCollider;
    // Share of its speed that the ball keeps through the first box it hits in a shot.
    [SerializeField]
    private float speedKeptOnFirstHit = 0.5f;

    private Vector3 kickPosition;
    private Vector3 previousPosition;

    private void FixedUpdate()
    {
        // Physics moves the ball after FixedUpdate, so this is where the ball was before the current step.
        previousPosition = transform.position;
    }

    public void OnChallengeStarting()
    {
        kickPosition = transform.position;
    }

    public void OnChallengeStart()
    {
        ResetOnKickSpot();
    }

    public void OnChallengeEnded()
    {
        ResetOnKickSpot();
    }

    public void OnBoxHit(Collision collision, MinigameBox box, bool firstHit)
    {
        if (firstHit)
        {
            Rigidbody body = GetComponent<Rigidbody>();
            body.velocity = body.velocity * speedKeptOnFirstHit;
        }
    }

    public Vector3 GetPreviousEntityPosition()
    {
        return previousPosition;
    }

    public Vector3 GetEntityPosition()
    {
        return transform.position;
    }

    public void ForceEntityPosition(Vector3 position)
    {
        transform.position = position;
    }

    public void SetColliderActive(bool active)
    {
        ballCollider.enabled = active;
    }

    public void OnShotStarting()
    {
        previousPosition = transform.position;
    }

    public void OnShotEnded()
    {
        ResetOnKickSpot();
    }

    private void ResetOnKickSpot()
    {
        transform.position = kickPosition;
        previousPosition = kickPosition;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        ballCollider.enabled = true;
    }
}
