using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Collected money flying to the currency bar: copies of a cash or coin icon, one after another.</summary>
public class UICoinsFeedback : Manager<UICoinsFeedback>
{
    public Image cashPrefab;
    public Image coinPrefab;
    // Where each flies to: the currency bar's hard and soft currency icons.
    public Transform cashTarget;
    public Transform coinsTarget;
    public float flyTime = 0.6f;
    public Color collectedColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    public void SpawnCash(int count, Vector3 position, float delay)
    {
        Spawn(cashPrefab, cashTarget, count, position, delay);
    }
    public void SpawnCoins(int count, Vector3 position, float delay)
    {
        Spawn(coinPrefab, coinsTarget, count, position, delay);
    }
    /// <summary>Tints the icon of a prize that has been collected.</summary>
    public void CollectedColor(Image image)
    {
        image.color = collectedColor;
    }

    private void Spawn(Image prefab, Transform target, int count, Vector3 position, float delay)
    {
        for (int i = 0; i < count; i++)
        {
            StartCoroutine(Fly(prefab, position, target, delay * i));
        }
    }

    private IEnumerator Fly(Image prefab, Vector3 from, Transform target, float wait)
    {
        yield return new WaitForSeconds(wait);
        Image icon = Instantiate(prefab, transform);
        icon.gameObject.SetActive(true);
        for (float t = 0f; t < flyTime; t += Time.deltaTime)
        {
            icon.transform.position = Vector3.Lerp(from, target.position, t / flyTime);
            yield return null;
        }
        Destroy(icon.gameObject);
    }
}
