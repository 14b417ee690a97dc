using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the event content packages that ship with the game (Resources/events/&lt;package&gt;) into RAM, a frame after
/// the request as a load from disk would be, and hands them to SpecialEventsManager.
/// </summary>
public class SpecialEventsDownloadsManager : Manager<SpecialEventsDownloadsManager>
{
    private Transform effectsHolder;

    /// <summary>Asks for the package in RAM (value true), or drops it from RAM (value false).</summary>
    public void SetRequestLoadInRam(string packageName, bool value = true)
    {
        if (!value)
        {
            Manager<SpecialEventsManager>.Get().SetExtraData(packageName, null);
            return;
        }
        StartCoroutine(LoadInRam(packageName));
    }

    private IEnumerator LoadInRam(string packageName)
    {
        yield return null;
        Dictionary<string, object> package = ReadPackage(packageName);
        if (package == null)
        {
            Debug.LogError("Special event package not found: " + packageName);
            yield break;
        }
        if (effectsHolder == null)
        {
            // The effects are prefabs: copies of them come alive, these stay under an inactive holder.
            effectsHolder = new GameObject("EventPackageEffects").transform;
            effectsHolder.gameObject.SetActive(false);
            effectsHolder.SetParent(transform, false);
        }
        Manager<SpecialEventsManager>.Get().SetExtraData(packageName, SpecialEventExtraDataSO.FromPackage(packageName, package, effectsHolder));
    }

    /// <summary>The package's JSON as read, null when the game has no such package.</summary>
    public static Dictionary<string, object> ReadPackage(string packageName)
    {
        TextAsset asset = Resources.Load<TextAsset>("events/" + packageName);
        return asset == null ? null : (Dictionary<string, object>)ConfigurationManager.ParseJson(asset.text);
    }

    public static Sprite BlankSprite(string name)
    {
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }
}
