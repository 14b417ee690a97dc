/*
 * Declares shared data shapes and no logic: state enums for scripts and tests, a no-argument
 * callback delegate, a social-platform contract, easing identifiers, challenge settings,
 * goalkeeper hitbox grids, target descriptions, analytics event names and spin prize records. The
 * structs are value types, so assigning one copies its fields, but reference fields such as lists
 * and arrays stay shared between the copies. Enums ending in Count hold the number of real members
 * before them and can be used to size arrays. Hitbox cells name their grid position with
 * GKCellColumn and GKCellRow, which ties the two grid enums to the hitbox data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Automation
{
    /// <summary>
    /// IDLE is 0, so a field of this type that is never assigned reads as IDLE.
    /// </summary>
    public enum LuaScriptState
    {
        IDLE,
        YIELDED,
        RUNNING,
        FAILURE,
        STOPPED,
        ENDED
    }
    /// <summary>
    /// Takes and returns nothing. A delegate with the same name also exists in the global
    /// namespace, so inside namespace Automation an unqualified Task binds to this one and
    /// elsewhere to the global one.
    /// </summary>
    public delegate void Task();
    /// <summary>
    /// IDLE is 0, so a new or zeroed value reads as IDLE.
    /// </summary>
    public enum TestState
    {
        IDLE,
        STARTED,
        PAUSED,
        FAILURE,
        STOPPED,
        ENDED
    }
}
namespace FriendsData
{
    /// <summary>
    /// Bundles a friend record and a user record with one flag, and a default instance has
    /// isFbSpamInvite false.
    /// </summary>
    public struct UIFriendData
    {
        public soccer.friend_info friendInfo;
        public Mit_Facebook.Utils.FacebookUser facebookUser;
        public bool isFbSpamInvite;
    }
}
namespace Mit_GameSocialPlatform.Implementations
{
    /// <summary>
    /// Every operation returns void and hands its outcome to a callback, so any work that depends
    /// on the result has to run inside that callback and not after the call.
    /// </summary>
    public interface GameSocialPlatformImplementation
    {
        bool IsLoggedIn { get; }
        void Init();
        void LogIn(Action<bool> callback);
        void OnApplicationResumed();
        void ShowAchievementsUI(Action onDismissedCallback);
        void RevealAchievement(string achievementId, Action<bool> callback);
        void UnlockAchievement(string achievementId, Action<bool> callback);
        void ProgressAchievement(string achievementId, float value, Action<bool> callback);
        void ShowLeaderboardsUI(Action onDismissedCallback);
        void ReportScore(string leaderboardId, long score, Action<bool> callback);
    }
}
namespace DALTETEC.Math
{
    /// <summary>
    /// After EaseNone (0), the members come in ten families of four, in the order In, Out, InOut,
    /// OutIn: Quad, Cubic, Quart, Quint, Sine, Expo, Circ, Elastic, Back, Bounce. For value v above
    /// 0, the family is (v-1)/4 and the variant is (v-1)%4. For example, EaseOutCubic is 6, so
    /// (6-1)/4 = 1 gives Cubic and (6-1)%4 = 1 gives Out. Inserting a member shifts the number of
    /// every member after it.
    /// </summary>
    public enum EaseType
    {
        EaseNone,
        EaseInQuad,
        EaseOutQuad,
        EaseInOutQuad,
        EaseOutInQuad,
        EaseInCubic,
        EaseOutCubic,
        EaseInOutCubic,
        EaseOutInCubic,
        EaseInQuart,
        EaseOutQuart,
        EaseInOutQuart,
        EaseOutInQuart,
        EaseInQuint,
        EaseOutQuint,
        EaseInOutQuint,
        EaseOutInQuint,
        EaseInSine,
        EaseOutSine,
        EaseInOutSine,
        EaseOutInSine,
        EaseInExpo,
        EaseOutExpo,
        EaseInOutExpo,
        EaseOutInExpo,
        EaseInCirc,
        EaseOutCirc,
        EaseInOutCirc,
        EaseOutInCirc,
        EaseInElastic,
        EaseOutElastic,
        EaseInOutElastic,
        EaseOutInElastic,
        EaseInBack,
        EaseOutBack,
        EaseInOutBack,
        EaseOutInBack,
        EaseInBounce,
        EaseOutBounce,
        EaseInOutBounce,
        EaseOutInBounce
    }
}
namespace Soccer
{
    /// <summary>
    /// Copying this struct copies the reference to boxTakedownSets, so changes made to that list
    /// through one copy show up in every copy.
    /// </summary>
    [Serializable]
    public struct BoxTakedownChallengeConfig
    {
        public List<string> boxTakedownSets;
        public BoxTakedownChallengeManager.BoxTakedownRuleType RuleType;
        public int boxPoint;
        public int redBoxPoints;
        public bool useSequence;
    }
    /// <summary>
    /// Holds data only: the ranges, clamping and defaults described in the tooltips are applied, if
    /// at all, by the code that reads these fields.
    /// </summary>
    [Serializable]
    public struct CrossbarChallengeConfig
    {
        [Tooltip("Float in the interval (0,1], where 0 (excluded) indicates a null portion of the crossbar, while 1 (included) indicates the whole crossbar")]
        public float crossbarActivePortion;
        [Tooltip("This value is used to add some randomness to crossbarActivePortion. This value should be intended as a maximum absolute value to add to or subtract from crossbarActivePortion." +
            "\r\n        If the final value exceeds 1, 1 will be chosen. If the final value is 0 or less than minValue, minValue will be chosen")]
        public float crossbarActivePortionVariance;
        [Tooltip("If this value is greater than 0, it will be used to reduce the active portion by a percentage factor at each player hit." +
            "\r\n        For example, if this value is 0.02, 2% of the active portion will be removed from the original value at each Step." +
            "\r\n        Note that crossbarActivePortionVariance is not influenced by this value")]
        public float crossbarActivePortionReductionStep;
        [Tooltip("Used to indicate the minimum active portion possible. No active portions smaller than this will be created even if the computation should do so")]
        public float crossbarActivePortionMinValue;
        [Tooltip("Movement speed of the active portion, if 0, the area will be steady, otherwise it will move around")]
        public float activePortionSpeed;
        [Tooltip("If this value is greater than 0, it will be used to increment (linearly) the speed of the active portion at each player hit." +
            "\r\n        For example if this value is 0.01, activePortionSpeed will be incremented by 0.01 at each step." +
            "\r\n        This works even if the original speed was 0")]
        public float activePortionSpeedIncrementStep;
        [Tooltip("Used to indicate the maximum active portion speed possible. If computed speed should exceed this value, this value will be used for speed." +
            "\r\n        Defaults to '1'")]
        public float activePortionMaxSpeed;
        [Tooltip("if activePortionSpeed is greater than 0, this indicates the maximum distance that can be covered by the active portion while moving. Value is normalized")]
        public float activePortionMaxMovement;
    }
    /// <summary>
    /// POWER through GLOVES are 0 to 3, and TOTAL_SKILLS is 4, the number of skills before it, so
    /// it can size a per-skill array.
    /// </summary>
    public enum SkillTypes
    {
        POWER,
        ACCURACY,
        CURVE,
        GLOVES,
        TOTAL_SKILLS
    }
}
namespace Soccer.Cameras
{
    /// <summary>
    /// None is 0, so an unassigned field reads as None.
    /// </summary>
    public enum CamStates
    {
        None,
        BagCutscene,
        FinishGameCutscene,
        PrepareStriker,
        StrikerBallFollow,
        StrikerBallLuckyShotFollow,
        PrepareStrikerReplay,
        StrikerBallReplayFollow,
        PrepareGoalkeeper,
        GoalkeeperBallFollow,
        SpecialEventReward
    }
    /// <summary>
    /// Carries no [Serializable] attribute, so Unity neither shows nor saves it as a field of a
    /// component.
    /// </summary>
    public struct StrikerCamConfig
    {
        public float camFov;
        public float ballScreenArea;
        public Vector2 camVelocity;
        public float camFovVelociy;
    }
}
namespace Soccer.Goalkeeper
{
    public struct ColliderInfo
    {
        public int frame;
        public bool isMain;
        public float distance;
        public bool hasToMoveToMuch;
    }
    /// <summary>
    /// The members are zero-based, so _1 is 0 and _7 is 6, while Count is 7. Index an array with
    /// the enum value directly, not with the number in the name.
    /// </summary>
    public enum GKCellColumn
    {
        _1,
        _2,
        _3,
        _4,
        _5,
        _6,
        _7,
        Count
    }
    /// <summary>
    /// Low through Top are 0 to 3 and Count is 4, so together with GKCellColumn the grid has 7 × 4
    /// = 28 cells.
    /// </summary>
    public enum GKCellRow
    {
        Low,
        Mid,
        High,
        Top,
        Count
    }
    /// <summary>
    /// A copy of a Hitbox shares the same cells array, so editing cells through the copy also
    /// changes the original.
    /// </summary>
    [Serializable]
    public struct Hitbox
    {
        public float t0;
        public float t1;
        public int frame;
        public float normalPitch;
        public float normalYaw;
        public bool isMain;
        public HitboxCell[] cells;
    }
    [Serializable]
    public struct HitboxCell
    {
        public GKCellColumn x;
        public GKCellRow y;
        public CellOffset offsets;
    }
}
namespace Soccer.Lighting
{
    /// <summary>
    /// None is 0, so an unassigned field reads as None.
    /// </summary>
    public enum LightStates { None, Goalkeeper, Striker, Bags, CupReward, CupPresentation, Career, Scene3D, Scene3DLerp, Reward }
}
namespace Soccer.Targets
{
    /// <summary>
    /// Carries lifes and animName as well as the spawn fields it shares with FixedTargetData.
    /// </summary>
    public struct AnimatedTargetData
    {
        public int id;
        public float spawnTime;
        public TargetType targetType;
        public int lifes;
        public float speed;
        public float startOffset;
        public string animName;
    }
    public struct FixedTargetData
    {
        public int id;
        public float spawnTime;
        public TargetType targetType;
    }
    /// <summary>
    /// The position can be read now through currentWorldPosition or ahead of time through
    /// GetFutureWorldPosition.
    /// </summary>
    public interface IAnimatedTarget
    {
        float speed { get; }
        Vector3 currentWorldPosition { get; }
        Vector3 GetFutureWorldPosition(float time);
        void Setup(AnimatedTargetData data);
        void Play();
        void Pause();
        void Resume();
    }
    public interface IFixedTarget
    {
        void Setup(FixedTargetData data);
    }
    /// <summary>
    /// Positions in goal space are read-write Vector2 values, while positions in world space are
    /// get-only Vector3 values.
    /// </summary>
    public interface IMovableTarget
    {
        Vector2 goalStartPosition { get; set; }
        Vector2 goalEndPosition { get; set; }
        Vector3 worldStartPosition { get; }
        Vector3 worldEndPosition { get; }
        float speed { get; set; }
        Vector3 currentWorldPosition { get; }
        void Setup(MovableTargetData data);
        void Play(float time);
        void Move(float time);
        Vector3 GetFutureWorldPosition(float time);
        void Pause();
        void Resume();
    }
    public interface IPlaceableTarget
    {
        Vector2 fixedGoalPosition { get; set; }
        Vector3 fixedWorldPosition { get; }
        bool isMoving { get; }
        void Setup(PlaceableTargetData data);
    }
    public interface ITarget
    {
        TargetType targetType { get; }
        TargetTypeData targetTypeData { get; }
    }
    public struct MovableTargetData
    {
        public int id;
        public float spawnTime;
        public TargetType targetType;
        public Vector2 goalStartPosition;
        public Vector2 goalEndPosition;
        public float speed;
        public float moveXDistance;
        public float moveYDistance;
    }
    public struct PlaceableTargetData
    {
        public int id;
        public float spawnTime;
        public TargetType targetType;
        public Vector2 goalPosition;
    }
    /// <summary>
    /// moveXDistance and moveYdistance are ints here but floats in MovableTargetData, so copying
    /// them across widens them implicitly, with no cast needed.
    /// </summary>
    public struct SpawnableTargetData
    {
        public bool enabled;
        public int column;
        public int row;
        public int direction;
        public int moveXDistance;
        public int moveYdistance;
        public float outSpeed;
        public string animName;
        public float animSpeed;
        public int lifesCount;
        public TargetType targetType;
        public TargetClass targetClass;
        public TargetTypeData typedata;
    }
    /// <summary>
    /// Static is 0, so a zeroed SpawnableTargetData has targetClass Static.
    /// </summary>
    public enum TargetClass
    {
        Static,
        Placeable,
        Movable,
        Animated
    }
    /// <summary>
    /// target is a reference, so a TargetHit copy points to the same TargetBase object.
    /// </summary>
    public struct TargetHit
    {
        public Vector3 point;
        public Vector3 velocity;
        public int id;
        public TargetBase target;
        public TargetPart part;
        public bool movingTarget;
    }
    public enum TargetPart { Inner, Outer }
    /// <summary>
    /// Bullseye is 0 through MovableBullseye at 6, and Bullseye is the default.
    /// </summary>
    public enum TargetType
    {
        Bullseye,
        HalfBullseyeTop,
        HalfBullseyeBottom,
        TopLeftAngle,
        TopRightAngle,
        AnimatedBullseye,
        MovableBullseye
    }
    /// <summary>
    /// validColumns and validRows are bytes (0 to 255), and the offsets and sizes are shorts
    /// (-32768 to 32767), so larger values need a cast and will wrap.
    /// </summary>
    public struct TargetsSpawnData
    {
        public byte validColumns;
        public byte validRows;
        public short cellOffsetX;
        public short cellOffsetY;
        public short cellsWidth;
        public short cellsHeight;
    }
    /// <summary>
    /// Declared internal, so it can only be used inside its own assembly.
    /// </summary>
    internal struct TargetsSpawnGroup
    {
        public TargetType[] types;
        public short percentage;
    }
}
namespace SoccerAnalytics.Utils
{
    /// <summary>
    /// These are const values, so the compiler copies them into each caller. After changing a
    /// string, rebuild every assembly that reads it. Names and values do not always match:
    /// InAppPurchase sends "revenue".
    /// </summary>
    public static class EventsIds
    {
        public const string Achievement = "achievement";
        public const string CareerLevelUp = "career_level_up";
        public const string Customization = "character_customisation";
        public const string FacebookChallenge = "facebook_challenge";
        public const string FacebookDetails = "facebook_details";
        public const string FacebookFriendStatus = "friends_status_notifications";
        public const string FacebookInviteAccepted = "facebook_invite_accepted";
        public const string InviteSent = "invite_sent";
        public const string FacebookLogin = "facebook_login";
        public const string FreeCoins = "free_coins";
        public const string InAppPurchase = "revenue";
        public const string Incentivization = "incentivization";
        public const string MatchFreeKicks = "client_match_free_kicks";
        public const string MatchMaking = "match_making_result";
        public const string MatchPractice = "match_practice";
        public const string MatchShootingRace = "client_match_shooting_race";
        public const string Offer = "offer";
        public const string ShopVisit = "shop_visit";
        public const string SpinWin = "spin_win";
        public const string SportBags = "sport_bags";
        public const string Tutorial = "tutorial";
        public const string Upgrade = "upgrade";
        public const string VideoAds = "video_ads";
        public const string GiftAction = "gift_action";
        public const string PrizeRedeemed = "prize_redeemed";
        public const string CupEventProgress = "cup_event_progress";
        public const string PrivacyPolicyConsent = "privacy_policy_consent";
    }
}
namespace SoccerNotification
{
    /// <summary>
    /// The members are spelled "Challange" and must be referred to exactly as written, numbered
    /// Achievement 0 through SpecialEvent 4.
    /// </summary>
    public enum NotificationType
    {
        Achievement,
        FriendChallange,
        FriendOnline,
        ChallangeSent,
        SpecialEvent
    }
    /// <summary>
    /// None is 0 and is the default.
    /// </summary>
    public enum Reason { None, Timeout, MissingConditions }
}
namespace SpinAndWinData
{
    /// <summary>
    /// The only member is ITEM_1 = 1, so default(SlotItemType) is 0, which matches no named member.
    /// </summary>
    public enum SlotItemType
    {
        ITEM_1=1,
    };
    /// <summary>
    /// spinAndWinBagReward is stored next to the isBag flag, and nothing in this struct keeps the
    /// two in step.
    /// </summary>
    public struct SpinPrize
    {
        public string type;
        public int amount;
        public int cat;
        public bool importantPrize;
        public bool isBag;
        public SpinAndWinBagReward spinAndWinBagReward;
    }
    /// <summary>
    /// Holds four ints, with option1 and option2 next to a chance value and a quantity.
    /// </summary>
    public struct SpinPrizeProbability
    {
        public int option1;
        public int option2;
        public int option1Chance;
        public int quantity;
    }
}
namespace StateManagement
{
    /// <summary>
    /// None is 0, so a new or zeroed value reads as None.
    /// </summary>
    public enum ExtraState
    {
        None,
        FriendOnlineNotice,
        ChallengeSentNotice,
        ChallengeAcceptedNotice,
        ChallengeRefusedNotice,
        ChallengeReceivedNotice
    }
}
