using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Shared UI art: country flags and the default avatar. The art is blank placeholders.</summary>
public class UIData : Manager<UIData>
{
    public Sprite DefaultAvatarSprite = Blank("default_avatar");
    private readonly Dictionary<string, Sprite> flags = new Dictionary<string, Sprite>();

    /// <summary>The flag of the country code (a placeholder named after the code).</summary>
    public Sprite GetCountryFlagSprite(string countryCode)
    {
        Sprite flag;
        if (!flags.TryGetValue(countryCode, out flag))
            flags[countryCode] = flag = Blank(countryCode);
        return flag;
    }

    private static Sprite Blank(string name)
    {
        Texture2D texture = new Texture2D(1, 1);
        texture.name = name;
        return Sprite.Create(texture, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
    }
}
