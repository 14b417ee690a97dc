/*
 * Shows the country's top-contributors list as a popup. OnShow subscribes to WclManager's update
 * event, asks for the country leaderboard, shows the loading image, clears the scroller and plays
 * the enter animation. OnDataArrived then fills the scroller and pins a footer on the player's
 * row. Closing through the back button or OnHide unsubscribes, sets exiting and clears the
 * animator's "entering" flag. Update then pops the popup once the animator is in PopupStart.
 * Changes in the footer's state resize the scroller mask and container so the footer does not
 * overlap rows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UI.SmartScroller;

public class WclTopContributorsPopup : MonoBehaviour
{
    public LocalizedText title;
    public SScrollerController controller;

    public SScrollerItemFocus footer;
    public RectTransform scrollerMask;
    public RectTransform scrollerContainer;

    public WclTopContributorItem prefab;

    public Animator anim;
    public Image loading;

    public Image headerFlag;

    /// <summary>
    /// Makes repeated close calls do nothing after the first, and tells Update to wait for the exit
    /// animation.
    /// </summary>
    private bool exiting;
    /// <summary>
    /// A full-path hash, because Update compares it against fullPathHash.
    /// </summary>
    private static int pageExitId = Animator.StringToHash("Base Layer.PopupStart");

    private void OnShow(UIPopup popup) {
        Manager<WclManager>.Get().OnTopContributorsUpdate += OnDataArrived;
        Manager<WclManager>.Get().OnCountryLeaderboardRequest();
        this.loading.gameObject.SetActive(true);
        this.headerFlag.sprite = Manager<UIData>.Get().GetCountryFlagSprite(Manager<WclManager>.Get().userCountry.country_code);

        this.controller.Clear();

        this.anim.Play("PopupStart");
        this.anim.SetBool("entering", true);
        
        GameAudioManager.Instance.PlaySound("menu_panel");
        exiting = false;
    }

    private void OnHide(UIPopup popup) {
        this.ClosePopupInternal();
    }

    private void OnDataArrived() {

this.loading.gameObject.SetActive(false);

this.title.SetLocalizationId("world_top_contributors","$",Manager<WclManager>.Get().topContributorsData.country_code, true);

        // Only the count is passed here; each row fetches its own entry by index from WclManager.
        this.controller.Setup(this.prefab, Manager<WclManager>.Get().topContributorsData.top_contributors.Count);
        // Removed first, so repeated updates keep a single subscription.
        this.footer.OnStateChanged -= OnFooterStateChanged;
        this.footer.OnStateChanged += OnFooterStateChanged;
        var playerIndex = this.GetPlayerIndex();
        // The footer is hidden when the player is not in the list, but FocusOn is still called,
        // with index 0.
        this.footer.gameObject.SetActive(playerIndex >= 0);
        this.footer.FocusOn(playerIndex < 0 ? 0 : playerIndex, 1, 0.5f);
    }

    private int GetPlayerIndex() {
        for (var j = 0; j < Manager<WclManager>.Get().topContributorsData.top_contributors.Count; j++) {
            var entry = Manager<WclManager>.Get().topContributorsData.top_contributors[j];
            if (entry.user_id == PlayerData.Instance.userData.id) {
                return j;
            }
        }
        return -1;
    }

    /// <summary>
    /// At Bottom, the mask's lower edge is raised by the footer height plus 2. At Top, the mask's
    /// upper edge and the container top are moved by the same amount. Any other state resets all
    /// three to 0. For example, a footer parent height of 80 gives an offset of 82.
    /// </summary>
    private void OnFooterStateChanged(SScrollerItemFocus.State state, SScrollerItemFocus.State prevState) {
        float y = 2.0f;
        if (state == SScrollerItemFocus.State.Bottom) {
            this.scrollerMask.offsetMin = new Vector2(this.scrollerMask.offsetMin.x, this.footer.parentSize.y + y);
            this.scrollerMask.offsetMax = new Vector2(this.scrollerMask.offsetMax.x, 0);
            this.scrollerContainer.offsetMax = new Vector2(this.scrollerContainer.offsetMax.x, 0);
        } else if (state == SScrollerItemFocus.State.Top) {
            this.scrollerMask.offsetMin = new Vector2(this.scrollerMask.offsetMin.x, 0);
            this.scrollerMask.offsetMax = new Vector2(this.scrollerMask.offsetMax.x, -(this.footer.parentSize.y + y));
            this.scrollerContainer.offsetMax = new Vector2(this.scrollerContainer.offsetMax.x, this.footer.parentSize.y + y);
        } else {
            this.scrollerMask.offsetMin = new Vector2(this.scrollerMask.offsetMin.x, 0);
            this.scrollerMask.offsetMax = new Vector2(this.scrollerMask.offsetMax.x, 0);
            this.scrollerContainer.offsetMax = new Vector2(this.scrollerContainer.offsetMax.x, 0);
        }
    }

    public void OnBackButtonAction() {
        this.ClosePopupInternal();
    }

    private void ClosePopupInternal() {
        // The click sound plays on every call, even when the popup is already exiting.
        GameAudioManager.Instance.PlaySound("click");
        if (this.exiting) {
            return;
        }
        Manager<WclManager>.Get().OnTopContributorsUpdate -= OnDataArrived;
        this.exiting = true;
        this.anim.SetBool("entering", false);
    }

    private void Update() {
        if (this.exiting) {
            // Checked every frame while exiting, until the animator returns to PopupStart after
            // "entering" is cleared.
            if (this.anim.GetCurrentAnimatorStateInfo(0).fullPathHash == pageExitId) {
                UIManager.Instance.PopPopup();
            }
        }

    }
}
