/*
 * The abstract base of the special event progress pages. Each concrete page implements
 * Signal_OnShow, which UIManager's SendMessage reaches when the page's object is shown, and
 * Signal_OnInfoRelease.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class UISpecialEventProgressPage : MonoBehaviour
{
    /// <summary>
    /// This is static, so one setting is shared by all progress pages; it starts as true.
    /// </summary>
    public static bool AnimateEntrance = true;
    public ActiveEventState activeEvent;
    public SpecialEventDataSO so;
    public bool setupedUi;
    public bool registered;
    public Animator anim;
    public LocalizedText eventName;
    public LocalizedText chooseLabel;
    public LocalizedText endLabel;
    public CountdownShower endTimer;
    public Image[] logoBgs;
    public Image logo;
    public UISpecialEventProgressPanel specialEventProgressPanel;
    public ParticleSystem uiParticleEffect;

    protected abstract void Signal_OnShow(UIPage page);

    public abstract void Signal_OnInfoRelease();
}
