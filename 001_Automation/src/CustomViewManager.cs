/*
 * Looks up a special event's page names: each public getter passes a fixed page key to
 * GetPageName. GetPageName reads the configuration's "specialEventPages" map, takes the entry for
 * the event tag and returns that entry's value for the key as a string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The special event pages by event tag, from the configuration ("specialEventPages"); null when the tag has none.</summary>
public class CustomViewManager : Manager<CustomViewManager>
{
    public string GetSpecialEventBufferRewardPageName(string customTag)
    {
        return GetPageName(customTag, "bufferRewardPage");
    }

    public string GetSpecialEventEndRewardPageName(string customTag)
    {
        return GetPageName(customTag, "endRewardPage");
    }

    public string GetSpecialEventProgressPageName(string customTag)
    {
        return GetPageName(customTag, "progressPage");
    }

    private string GetPageName(string customTag, string page)
    {
        Dictionary<string, object> pages = ((Dictionary<string, object>)ConfigurationManager.Instance.Data["specialEventPages"]).GetValueOrDefault(customTag) as Dictionary<string, object>;
        // A tag with no entry, an entry that is not a map, or a page value that is not a string
        // all give null.
        return pages == null ? null : pages.GetValueOrDefault(page) as string;
    }
}
