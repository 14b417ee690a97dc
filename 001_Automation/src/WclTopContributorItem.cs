/*
 * Shows one leaderboard entry as a row in the top-contributors scroll list: name, level, rank
 * label, winnings, country flag and avatar. When the scroller assigns an index, OnItemIndexChanged
 * reads that entry from WclManager, fills the texts, picks a rank layout through SetRank, then
 * starts the avatar load through RetrieveData. Avatar loading goes through SpriteCacheManager with
 * two callbacks that share avatarUrl and the failure counter. A callback whose URL no longer
 * matches avatarUrl is ignored, so a row given a new index drops replies meant for its earlier
 * entry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UI.SmartScroller;
using SimpleJSON;
using soccer;

public class WclTopContributorItem : SScrollItem
{
    public Text name;
    public Text level;
    public Text expType;
    public Text points;

    public Image flag;
    public Image avatar;

    public Image bg;

    public Image bg2;

    public RectTransform avatarPlaceholderSmall;
    public RectTransform avatarPlaceholderBig;

    public RectTransform avatarParent;

    public GameObject rankBG;

    public GameObject rankImportantBG;

    public GameObject importantRankGo;
    public Text tfImportantRank;

    public Image importantRankImage;

    public GameObject mediumRankGo;
    public Text tfMediumRank;

    public GameObject normalRankGo;
    public Text tfNormalRank;

    public Sprite[] ranksSprites;

    /// <summary>
    /// Ranks above this value are shown as this value plus "+". It is static and public, so a
    /// change applies to every row.
    /// </summary>
    public static int MAX_VISUALIZABLE_RANK = 10000;
    /// <summary>
    /// Number of consecutive failed loads of the current URL before the default sprite is shown.
    /// The counter is reset on success and in RetrieveData.
    /// </summary>
    private int avatarFailReceivedMaxAttempts = 7;
    private string avatarUrl;
    private int avatarFailReceivedAttempts;
    private bool isPlayer = false;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy. Index changes and the asynchronous avatar callbacks
    /// check it, so a destroyed row is not touched.
    /// </summary>
    private bool isAlive;
    private leaderboard_entry data;


    private void Awake() {

        this.isAlive = true;
    }

    private void OnDestroy() {
        this.isAlive = false;
    }

    public override void OnItemIndexChanged(int newIndex) {
        if (!this.isAlive) {
            return;
        }
        this.data = Manager<WclManager>.Get().GetTopContributorAt(newIndex);
        // For the player's own row, level and rank come from local PlayerData rather than the
        // entry's level. Other rows get their shown level from LevelPerceptionManager, using the
        // entry's id and level.
        this.isPlayer = (this.data.user_id == PlayerData.Instance.userData.id);

        var strPlayerLevel = this.isPlayer ? PlayerData.Instance.userData.level.ToString() : Manager<LevelPerceptionManager>.Get().GetVisiblePlayerLevel(this.data.user_id, this.data.level).ToString();
        var userRank = this.isPlayer ? ConfigurationManager.Instance.GetUserRank(PlayerData.Instance.userData.level) : ConfigurationManager.Instance.GetUserRank(this.data.level);

        var playerName = data.display_name;
        // Guest names, which start with guestPrefix, are shown whole. Other names are cut with
        // GameUtils.GetSubstringBeforeLastOcurrenceOf, using the configured limit string.
        if (!playerName.StartsWith(ServerConnection.Instance.guestPrefix)) {
            string usernameLimitCharacters = ConfigurationManager.Instance.GetUsernameLimitCharacters();
            playerName = GameUtils.GetSubstringBeforeLastOcurrenceOf(playerName, usernameLimitCharacters);
        }

        this.name.text = playerName;
        this.level.text = strPlayerLevel;
        this.expType.text = userRank;
        this.points.text = this.data.winnings.ToString();

        this.flag.sprite = Manager<UIData>.Get().GetCountryFlagSprite(data.country_code);

        this.SetRank((int)data.rank);

        // Resets the failure counter, so the new entry gets its full set of retries.
        this.RetrieveData();

        // bg is shown only on the player's row and bg2 only on the others. The activeSelf checks
        // skip SetActive when the object is already in the wanted state.
        if (bg.gameObject.activeSelf != this.isPlayer) {
            bg.gameObject.SetActive(this.isPlayer);
        }

        if (bg2.gameObject.activeSelf == this.isPlayer) {
            bg2.gameObject.SetActive(!this.isPlayer);
        }

        name.color = this.isPlayer ? Color.white : new Color(0.254f, 0.86f, 0.45f);
    }

    /// <summary>
    /// Picks one of three layouts. Ranks up to 3 use the badge sprite ranksSprites[rank - 1] (rank
    /// 1 uses element 0) and the big avatar. Ranks 4 to 100 use the medium text label and the big
    /// avatar. Higher ranks use the normal label and the small avatar.
    /// </summary>
    public void SetRank(int rank) {
        if (rank <= 3) {
            this.rankImportantBG.SetActive(true);

            this.importantRankGo.SetActive(true);
            this.normalRankGo.SetActive(false);
            this.mediumRankGo.SetActive(false);
            this.importantRankImage.sprite = this.ranksSprites[rank - 1];
            this.avatarParent.sizeDelta = this.avatarPlaceholderBig.sizeDelta;
            this.avatarParent.anchoredPosition = this.avatarPlaceholderBig.anchoredPosition;
        } else if (rank <= 100) {
            this.rankImportantBG.SetActive(false);

            this.importantRankGo.SetActive(false);
            this.normalRankGo.SetActive(false);
            this.mediumRankGo.SetActive(true);
            this.tfMediumRank.text = rank.ToString();
            this.avatarParent.sizeDelta = this.avatarPlaceholderBig.sizeDelta;
            this.avatarParent.anchoredPosition = this.avatarPlaceholderBig.anchoredPosition;
        } else {
            this.rankImportantBG.SetActive(false);

            this.importantRankGo.SetActive(false);
            this.mediumRankGo.SetActive(false);
            this.normalRankGo.SetActive(true);
            // For example, 250 shows "250" and 12345 shows "10000+".
            this.tfNormalRank.text = rank <= MAX_VISUALIZABLE_RANK ? rank.ToString() : MAX_VISUALIZABLE_RANK + "+";
            this.avatarParent.sizeDelta = this.avatarPlaceholderSmall.sizeDelta;
            this.avatarParent.anchoredPosition = this.avatarPlaceholderSmall.anchoredPosition;
        }
    }

    public void RetrieveData() {
        this.avatarFailReceivedAttempts = 0;
        this.ComputeAvatar();
    }

    private void OnAvatarReceived(Sprite avatarSprite, string requestedUrl) {
        if (!this.isAlive) {
            return;
        }
        // This check would guarantee that the user profile avatar is updated even if it has already been called another request for the same profile and it's picture is now invalid
        if (this.avatarUrl != requestedUrl) {
            return;
        }

        // A success clears the failure count, so later failures start their retries from zero.
        this.avatarFailReceivedAttempts = 0;
        this.avatar.sprite = avatarSprite;
    }

    private void OnAvatarFailedReceived(string requestedUrl) {
        if (!this.isAlive) {
            return;
        }
        if (this.avatarUrl != requestedUrl) {
            return;
        }
        // With the maximum of 7, failures 1 to 6 retry through ComputeAvatar. The 7th failure sets
        // the default sprite and stops retrying.
        this.avatarFailReceivedAttempts++;
        if (this.avatarFailReceivedAttempts >= this.avatarFailReceivedMaxAttempts) {
            this.avatar.sprite = Manager<UIData>.Get().DefaultAvatarSprite;
        } else {
            this.ComputeAvatar();
        }
    }

    /// <summary>
    /// Builds the avatar URL in one of three ways. Entries with a user id get the server's small
    /// avatar URL and its revision. Guests instead get the default avatar URL, cached in the
    /// permanent category. Entries with an empty id get a Facebook Graph picture URL at size 128,
    /// with revision left at -1. When the cache has no sprite yet, the default sprite is shown
    /// until a callback arrives.
    /// </summary>
    private void ComputeAvatar() {
        string category = SpriteCacheManager.TEMPORARY_CATEGORY;
        int revision = -1;

        if (this.data.user_id != string.Empty) {
            // revision is filled through the out parameter and passed to the cache lookup.
            avatarUrl = ServerConnection.Instance.GetAvatarUrl(this.data.user_id, out revision, ServerConnection.AvatarUrlSizeTier.Small);
            if (this.data.display_name.StartsWith(ServerConnection.Instance.guestPrefix)) {
                this.avatarUrl = ServerConnection.Instance.GetDefaultAvatarUrl();
                category = SpriteCacheManager.PERMANENT_CATEGORY;
            }
        } else {
            avatarUrl = Mit_Facebook.Utils.FacebookUtil.GetGraphApiPictureUrl(this.data.facebook_id, 128);
        }
        Sprite cached = SpriteCacheManager.Instance.GetSpriteFromCache(avatarUrl, category, revision, OnAvatarReceived, OnAvatarFailedReceived);
        if (cached == null) {
            this.avatar.sprite = Manager<UIData>.Get().DefaultAvatarSprite;
        }
    }

    /// <summary>
    /// Uses whatever entry the last OnItemIndexChanged stored in data.
    /// </summary>
    public void Signal_OnFriendRelease() {
        UIRoot.Instance.ShowUserInfoPanelForUserId(data.user_id);
    }
}
