using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Brings its object into its place with an elastic overshoot, from offset away; with MovementOut it first
/// leaves to offset away (OnOutAnimationEndListeners hear the end of that) and comes back in only with outThenIn.
/// </summary>
public class UIElasticInAndOut : MonoBehaviour
{
    public bool MovementOut;
    public bool outThenIn;
    public Vector3 offset = new Vector3(0f, -800f, 0f);
    public float duration = 0.6f;
    public event System.Action OnOutAnimationEndListeners;
    // Where the layout puts the object: the end of a movement in.
    private Vector3 place;

    private void Awake()
    {
        place = transform.localPosition;
    }

    public void StartAnimation()
    {
        StopAllCoroutines();
        StartCoroutine(Animate());
    }

    /// <summary>Stops the movement, leaving the object in its place.</summary>
    public void StopAnimation()
    {
        StopAllCoroutines();
        transform.localPosition = place;
    }

    /// <summary>Stops the movement and puts the object where a movement in starts, out of sight.</summary>
    public void ResetPosition()
    {
        StopAllCoroutines();
        transform.localPosition = place + offset;
    }

    private IEnumerator Animate()
    {
        if (MovementOut)
        {
            yield return Move(place, place + offset, false);
            if (OnOutAnimationEndListeners != null)
            {
                OnOutAnimationEndListeners();
            }
            if (!outThenIn)
            {
                yield break;
            }
        }
        yield return Move(place + offset, place, true);
    }

    private IEnumerator Move(Vector3 from, Vector3 to, bool elastic)
    {
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            float k = t / duration;
            // In: elastic ease-out, overshooting its place and settling; out: speeding up as it leaves.
            float eased = elastic ? Mathf.Pow(2f, -10f * k) * (float)Math.Sin((k * 10f - 0.75f) * 2f * Mathf.PI / 3f) + 1f : k * k;
            transform.localPosition = Vector3.LerpUnclamped(from, to, eased);
            yield return null;
        }
        transform.localPosition = to;
    }
}
