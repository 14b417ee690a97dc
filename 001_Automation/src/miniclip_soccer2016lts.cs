/*
 * Declares global contracts and constants: interfaces for promo panels and buttons, listeners for
 * price refreshes and user info, inspector data for shop icons and touch lengths, small enums, and
 * a table of promo event id strings. There is no logic here, and implementers drive the interfaces
 * through callbacks and lifecycle methods. Among the event ids, the SPECIFIC ones and a few others
 * contain a '$' character that the GENERIC ones lack.
 */
using System;
using UnityEngine;

/// <summary>
/// The panel reports user actions through two callbacks, not through return values: the action
/// callback receives a string and an int, and the exit callback receives a string.
/// </summary>
public interface McPromoPanelInterface
{
    void SetPromoSystemId(string promoSystemId);
    void SetOfferId(string offerId);
    string GetOfferId();
    void SetActionBtnCallback(Action<string, int> actionBtnCallback);
    void SetExitBtnCallback(Action<string> exitBtnCallback);
    void SetPromoGfx(UIPromoGfx promoGfx);
    void OnShow();
    void OnClose();
    void OnHide();
    bool IsActive();
    void OnUnloadBundle();
    void OnOfferDeactivated();
}
/// <summary>
/// Marked [Serializable], so its three floats can be edited on a component in the Unity Inspector.
/// </summary>
[Serializable]
public struct PerfectTouchLengths
{
    public float near;
    public float med;
    public float far;
}
/// <summary>
/// Linear is 0 and Quintic is 4, so each value is one less than the power of the curve it names:
/// Linear is t^1 and Quad is t^2.
/// </summary>
public enum PulseEffectEasingTypes
{
    Linear,
    Quad,
    Cubic,
    Quartic,
    Quintic
}
/// <summary>
/// The members run from None at 0 to Always at 4 in rising order, so numeric comparisons follow
/// that order.
/// </summary>
public enum Rate
{
    None,
    LowRate,
    MedRate,
    HighRate,
    Always
}
/// <summary>
/// Premium is 0, so an unassigned field reads as Premium.
/// </summary>
[Serializable]
public enum RevealEffectsTypes
{
    Premium,
    Vip,
    Random
}
/// <summary>
/// sprite holds a reference to an asset, so copies of this struct point to the same Sprite.
/// </summary>
[Serializable]
public struct ShopCurrencyIcon
{
    [SerializeField]
    public Sprite sprite;
    [SerializeField]
    public bool useMask;
    [SerializeField]
    public Vector2 sizeDelta;
}
/// <summary>
/// Has a single method, so any class that can redraw its prices can subscribe.
/// </summary>
public interface SoccerInAppsPricesRefreshListener
{
    void RefreshPrices();
}
/// <summary>
/// These are const strings, so the compiler copies them into each caller, and a change to one needs
/// every assembly that uses it to be rebuilt.
/// </summary>
public static class SoccerPromoEventIds
{
    public const string EVENT_SPECIFIC_ACTIVATE_PROMO = "$_START_EVENT";
    public const string EVENT_SPECIFIC_WAKEUP_PROMO = "$_WAKEUP_EVENT";
    public const string EVENT_SPECIFIC_KILL_PROMO = "$_KILL_EVENT";
    public const string EVENT_SPECIFIC_RESET_BADGE_END_TRIGGER = "$_BADGE_RESET_EVENT";
    public const string EVENT_GENERIC_IN_APP_PURCHASE = "IN_APP_PURCHASE";
    public const string EVENT_SPECIFIC_IN_APP_PURCHASE = "IN_APP_PURCHASE_$";
    public const string EVENT_GENERIC_VIRTUAL_CURRENCY_PURCHASE = "VIRTUAL_CURRENCY_PURCHASE";
    public const string EVENT_SPECIFIC_VIRTUAL_CURRENCY_PURCHASE = "VIRTUAL_CURRENCY_PURCHASE_$";
    public const string EVENT_TUTORIAL_FINISHED = "TUTORIAL_FINISHED";
    public const string EVENT_TUTORIAL_AD_FINISHED = "TUTORIAL_AD_FINISHED";
    public const string EVENT_TUTORIAL_SH_FINISHED = "TUTORIAL_SH_FINISHED";
    public const string EVENT_SESSION_STARTED = "SESSION_STARTED";
    public const string EVENT_GENERIC_CLIENT_VERSION_UPDATED = "CLIENT_VERSION_UPDATED";
    public const string EVENT_SPECIFIC_CLIENT_VERSION_UPDATED = "CLIENT_VERSION_UPDATED_$";
    public const string EVENT_GENERIC_ENTER_SHOP = "ENTER_SHOP";
    public const string EVENT_SPECIFIC_ENTER_SHOP = "ENTER_SHOP_$";
    public const string EVENT_GENERIC_LEAVE_SHOP = "LEAVE_SHOP";
    public const string EVENT_SPECIFIC_LEAVE_SHOP = "LEAVE_SHOP_$";
    public const string EVENT_ENTER_CUSTOMIZE = "ENTER_CUSTOMIZE";
    public const string EVENT_LEAVE_CUSTOMIZE = "LEAVE_CUSTOMIZE";
    public const string EVENT_ENTER_FREE_CASH = "ENTER_FREE_CASH";
    public const string EVENT_LEAVE_FREE_CASH = "LEAVE_FREE_CASH";
    public const string EVENT_ENTER_PLAY_WITH_FRIENDS = "ENTER_PLAY_WITH_FRIENDS";
    public const string EVENT_LEAVE_PLAY_WITH_FRIENDS = "LEAVE_PLAY_WITH_FRIENDS";
    public const string EVENT_ENTER_LEADERBOARDS = "ENTER_LEADERBOARDS";
    public const string EVENT_LEAVE_LEADERBOARDS = "LEAVE_LEADERBOARDS";
    public const string EVENT_GENERIC_ENTER_MINIGAME = "ENTER_MINIGAME";
    public const string EVENT_SPECIFIC_ENTER_MINIGAME = "ENTER_MINIGAME_$";
    public const string EVENT_GENERIC_LEAVE_MINIGAME = "LEAVE_MINIGAME";
    public const string EVENT_SPECIFIC_LEAVE_MINIGAME = "LEAVE_MINIGAME_$";
    public const string EVENT_TIER_SELECTOR = "TIER_SELECTOR";
    public const string EVENT_TIER_SELECTOR_AD = "TIER_SELECTOR_AD";
    public const string EVENT_TIER_SELECTOR_SH = "TIER_SELECTOR_SH";
    public const string EVENT_GENERIC_MATCH_STARTING = "MATCH_STARTING";
    public const string EVENT_GENERIC_MATCH_STARTED = "MATCH_STARTED";
    public const string EVENT_SPECIFIC_MATCH_STARTED = "MATCH_STARTED_$";
    public const string EVENT_GENERIC_MATCH_LOST = "MATCH_LOST";
    public const string EVENT_GENERIC_MATCH_WON = "MATCH_WON";
    public const string EVENT_GENERIC_MATCH_FINISHED = "MATCH_FINISHED";
    public const string EVENT_SPECIFIC_MATCH_FINISHED = "MATCH_FINISHED_$";
    public const string EVENT_SPECIFIC_MATCH_LOST = "MATCH_LOST_$";
    public const string EVENT_SPECIFIC_MATCH_WON = "MATCH_WON_$";
    public const string EVENT_GENERIC_AD_MATCH_STARTED = "AD_MATCH_STARTED";
    public const string EVENT_SPECIFIC_AD_MATCH_STARTED = "AD_MATCH_STARTED_$";
    public const string EVENT_GENERIC_AD_MATCH_LOST = "AD_MATCH_LOST";
    public const string EVENT_GENERIC_AD_MATCH_WON = "AD_MATCH_WON";
    public const string EVENT_GENERIC_AD_MATCH_FINISHED = "AD_MATCH_FINISHED";
    public const string EVENT_SPECIFIC_AD_MATCH_FINISHED = "AD_MATCH_FINISHED_$";
    public const string EVENT_SPECIFIC_AD_MATCH_LOST = "AD_MATCH_LOST_$";
    public const string EVENT_SPECIFIC_AD_MATCH_WON = "AD_MATCH_WON_$";
    public const string EVENT_GENERIC_SH_MATCH_STARTED = "SH_MATCH_STARTED";
    public const string EVENT_SPECIFIC_SH_MATCH_STARTED = "SH_MATCH_STARTED_$";
    public const string EVENT_GENERIC_SH_MATCH_LOST = "SH_MATCH_LOST";
    public const string EVENT_GENERIC_SH_MATCH_WON = "SH_MATCH_WON";
    public const string EVENT_GENERIC_SH_MATCH_FINISHED = "SH_MATCH_FINISHED";
    public const string EVENT_SPECIFIC_SH_MATCH_FINISHED = "SH_MATCH_FINISHED_$";
    public const string EVENT_SPECIFIC_SH_MATCH_LOST = "SH_MATCH_LOST_$";
    public const string EVENT_SPECIFIC_SH_MATCH_WON = "SH_MATCH_WON_$";
    /// <summary>
    /// Contains '$' even though its name has no SPECIFIC prefix, so it cannot be told apart by name
    /// alone.
    /// </summary>
    public const string EVENT_GET_BACK_TO_TIER = "BACK_TO_TIER_$";
    public const string EVENT_USER_LOGGED_IN = "USER_LOGGED_IN";
    public const string EVENT_USER_LOGGED_IN_AS_GUEST = "USER_LOGGED_IN_AS_GUEST";
    public const string EVENT_USER_LOGGED_IN_AS_FACEBOOK = "USER_LOGGED_IN_AS_FACEBOOK";
    public const string EVENT_USER_LOGGED_IN_IN_COUNTRY_CODE_X = "USER_LOGGED_IN_IN_COUNTRY_$";
    public const string EVENT_PLAYER_LEVEL_UP = "PLAYER_LEVEL_UP";
    public const string EVENT_PLAYER_LEVEL_UP_NUMBER = "PLAYER_LEVEL_UP_$";
    public const string EVENT_PLAYER_EVEN_LEVEL_UP = "PLAYER_EVEN_LEVEL_UP";
    public const string EVENT_PLAYER_ODD_LEVEL_UP = "PLAYER_ODD_LEVEL_UP";
    public const string EVENT_GENERIC_ACHIEVEMENT_DONE = "ACHIEVEMENT_DONE";
    public const string EVENT_SPECIFIC_ACHIEVEMENT_DONE = "ACHIEVEMENT_DONE_$";
    public const string EVENT_IS_PAYING_USER = "IS_PAYING_USER";
    public const string EVENT_IS_NONPAYING_USER = "IS_NONPAYING_USER";
}
/// <summary>
/// Bronze (1), Silver (2) and Gold (3) rise in order, so a check such as cup &gt;=
/// SpecialEventCup.Silver is true for Silver and Gold.
/// </summary>
[Serializable]
public enum SpecialEventCup
{
    None,
    Bronze,
    Silver,
    Gold
}
/// <summary>
/// Local is 0, so an unassigned field reads as Local.
/// </summary>
public enum StagePackage
{
    Local,
    External,
    ExternalAutoDownloadWifi,
    ExternalAutoDownloadAlways
}
/// <summary>
/// Global twin of Automation.Task, and code inside namespace Automation binds to that one, not to
/// this one.
/// </summary>
public delegate void Task();
public interface UIPromoBtnInterface
{
    void SetPromoId(string value);
    string GetPromoId();
    void Initialize();
    void Setup();
    void OnClick();
}
/// <summary>
/// Purchases are reported by button index through OnBuyClick, and GetBoughtItemIdx returns an index
/// as an int.
/// </summary>
public interface UIPromoPanelInterface
{
    void SetPromoId(string value);
    string GetPromoId();
    void SetBundleId(string value);
    string GetBundleId();
    void OnUnloadPromo();
    void Initialize();
    void OnShow();
    void OnHide();
    void OnCloseClick();
    void OnBuyClick(int btnIdx);
    bool IsActive();
    int GetBoughtItemIdx();
}
/// <summary>
/// Receives a soccer.user_info_update each time OnUserInfoUpdateReceived is called.
/// </summary>
public interface UserInfoUpdateListener
{
    void OnUserInfoUpdateReceived(soccer.user_info_update data);
}
