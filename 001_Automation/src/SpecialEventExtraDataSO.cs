using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialEventExtraDataSO
{
    public Sprite cupSprite;
    public Sprite banner;
    public Sprite ticket;
    public ParticleSystem endPageDownfallEffect;
    public ParticleSystem endPageCupEffect;
    public string GetLocalizationById(string key)
    {
        throw new System.NotImplementedException("Special events: SpecialEventsManager, event states, event data and content loading");
    }
}
