using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The promotions' prefabs (with their POMBundleContainer), each named after its promotion's id.</summary>
public class SoccerPromotions : Manager<SoccerPromotions>
{
    [SerializeField]
    private List<GameObject> pomPrefabs = new List<GameObject>();

    /// <summary>Null when the promotion has no prefab.</summary>
    public GameObject GetPomPrefab(string pomId)
    {
        return pomPrefabs.Find(prefab => prefab.name == pomId);
    }
}
