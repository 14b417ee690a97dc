using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>An event's content package in RAM: its art and effects (blank placeholders) and its localization ids.</summary>
public class SpecialEventExtraDataSO : ScriptableObject
{
    public Sprite cupSprite;
    public Sprite banner;
    public Sprite ticket;
    public ParticleSystem endPageDownfallEffect;
    public ParticleSystem endPageCupEffect;
    private Dictionary<string, object> localizationIds;

    /// <summary>The localization id that the package gives the key, null when it gives none.</summary>
    public string GetLocalizationById(string key)
    {
        object id;
        return localizationIds.TryGetValue(key, out id) ? (string)id : null;
    }

    /// <summary>Builds the package's data; the effects are prefabs kept under the inactive holder.</summary>
    public static SpecialEventExtraDataSO FromPackage(string packageName, Dictionary<string, object> package, Transform holder)
    {
        SpecialEventExtraDataSO data = CreateInstance<SpecialEventExtraDataSO>();
        data.name = packageName;
        data.cupSprite = SpecialEventsDownloadsManager.BlankSprite(packageName + "_cup");
        data.banner = SpecialEventsDownloadsManager.BlankSprite(packageName + "_banner");
        data.ticket = SpecialEventsDownloadsManager.BlankSprite(packageName + "_ticket");
        data.endPageDownfallEffect = Effect(packageName + "_downfall", holder);
        data.endPageCupEffect = Effect(packageName + "_cup_effect", holder);
        data.localizationIds = (Dictionary<string, object>)package["localization"];
        return data;
    }

    private static ParticleSystem Effect(string name, Transform holder)
    {
        GameObject effect = new GameObject(name);
        effect.transform.SetParent(holder, false);
        return effect.AddComponent<ParticleSystem>();
    }
}
