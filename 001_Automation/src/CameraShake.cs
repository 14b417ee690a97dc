using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Shakes the camera it is on by moving it around its resting place.</summary>
public class CameraShake : MonoBehaviour
{
    private Coroutine shaking;
    private Vector3 restPosition;

    // Moves the camera to shakes random offsets of up to amplitude, one after another over duration seconds,
    // then puts it back.
    public void RandomShake(float amplitude, int shakes, float duration)
    {
        if (shaking != null)
        {
            StopCoroutine(shaking);
            transform.localPosition = restPosition;
        }
        shaking = StartCoroutine(Shake(amplitude, shakes, duration));
    }

    private IEnumerator Shake(float amplitude, int shakes, float duration)
    {
        restPosition = transform.localPosition;
        for (int i = 0; i < shakes; i++)
        {
            transform.localPosition = restPosition + new Vector3(
                UnityEngine.Random.Range(-amplitude, amplitude),
                UnityEngine.Random.Range(-amplitude, amplitude),
                0f);
            yield return new WaitForSeconds(duration / shakes);
        }
        transform.localPosition = restPosition;
        shaking = null;
    }
}
