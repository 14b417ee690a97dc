/*
 * Loads one user's profile and shows it in an animated popup. OnShow sets a minor app state, locks
 * the career map, resets both subcomponents and starts a coroutine. For an empty id the coroutine
 * polls OtherUserDataStorage; otherwise it asks ServerConnection and waits for OnDataReceived to
 * set the shared flag. In both cases it stops waiting after 10 seconds of real time, then fills
 * content and header. A close steps the app state back and starts the exit animation, and Update
 * finishes cleanup once the animator reaches the exit state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using soccer;
using StateManagement;

/// <summary>
/// popup panel showing a user's data
/// </summary>
public class UIUserDataPanel : MonoBehaviour
{
    [Header("SubComponents")]
    public UIUserDataContent userDataContent;
    public UIUserDataHeader userDataHeader;

    [Header("Panel")]
    public Animator anim;

    private Coroutine requestDataCoroutine;
    /// <summary>
    /// Set once a close has begun; it blocks repeated closes and makes Update watch for the exit
    /// animation, and OnShow clears it.
    /// </summary>
    private bool exiting = false;

    private string userId;
    private user_data userData;
    /// <summary>
    /// Shared by the coroutine and OnDataReceived; a timeout also sets it, so it means "stop
    /// waiting", not success.
    /// </summary>
    private bool dataReceived = false;
    /// <summary>
    /// Real time is used so the 10-second timeout is not affected by Time.timeScale.
    /// </summary>
    private float requestTime = -1;

    private void StartRequestDataCoroutine()
    {
        // Stopping any running request first keeps at most one coroutine writing to userData.
        StopRequestDataCoroutine();
        requestDataCoroutine = StartCoroutine(RequestDataCoroutine());
    }

    private void StopRequestDataCoroutine()
    {
        if (requestDataCoroutine != null)
        {
            StopCoroutine(requestDataCoroutine);
            requestDataCoroutine = null;
        }
    }

    private IEnumerator RequestDataCoroutine()
    {
        bool failed = false;

        dataReceived = false;
        requestTime = Time.realtimeSinceStartup;

        if (string.IsNullOrEmpty(userId))
        {
            // request info of opponent
            Manager<OtherUserDataStorage>.Get().ComputeUserData();
            // Polls once per frame. Example: a request at 3.0 s that is still null at 13.1 s gives
            // 10.1 > 10, so the load is marked failed and the loop ends.
            while ((userData = Manager<OtherUserDataStorage>.Get().GetUserData()) == null)
            {
                if (Time.realtimeSinceStartup - requestTime > 10f)
                {
                    dataReceived = true;
                    failed = true;
                    break;
                }

                yield return new WaitForEndOfFrame();
            }

            // No callback reports opponent data, so the flag is set here once polling ends.
            dataReceived = true;
        }
        else
        {
            // request server info of user
            ServerConnection.Instance.GetOpponentInfo(userId, true);
            // Only OnDataReceived or the timeout ends this loop; after a timeout there is no
            // break, so one more frame passes before it exits.
            while (!dataReceived)
            {
                if (Time.realtimeSinceStartup - requestTime > 10f)
                {
                    dataReceived = true;
                    failed = true;
                }

                yield return new WaitForEndOfFrame();
            }
        }

        if (!failed)
        {
            // got info succesfuly
            if (userDataContent != null)
            {
                userDataContent.FillData(userData);
            }

            if (userDataHeader != null)
            {
                // An empty id means the opponent, so the header takes its image id from storage at
                // Default avatar size; a given id uses Small.
                if (string.IsNullOrEmpty(userId))
                {
                    userDataHeader.FillData(userData, Manager<OtherUserDataStorage>.Get().GetOpponentIdForImage(), ServerConnection.AvatarUrlSizeTier.Default);
                }
                else
                {
                    userDataHeader.FillData(userData, userId, ServerConnection.AvatarUrlSizeTier.Small);
                }
            }
        }

        // Clearing the handle lets StopRequestDataCoroutine skip a coroutine that has already
        // finished.
        requestDataCoroutine = null;
    }

    /// <summary>
    /// on show with user id/FB ID
    /// </summary>
    public void OnShow(string userId)
    {
        Manager<AppStateManager>.Get().ChangeMinorState("UserProfilePopup");

        if (GameManager.isInCareerMode)
        {
            Manager<Career3DManager>.Get().quantizedDragMovementHandler.SetUserInteractable(false);
            UICareer3DPage.canTap = false;
        }

        GameAudioManager.Instance.PlaySound("menu_panel", false);

        userData = null;
        this.userId = userId;

        if (userDataContent != null)
        {
            userDataContent.ResetData();
        }
        if (userDataHeader != null)
        {
            userDataHeader.ResetData();
        }

        StartRequestDataCoroutine();

        if (UIManager.Instance.ActivePage != null)
        {
            UIRewardPage page;
            if ((page = UIManager.Instance.ActivePage.GetComponent<UIRewardPage>()) != null)
            {
                page.OnPopupOpened();
            }
        }

        anim.Play("PopupStart");
        anim.SetBool("entering", true);
        exiting = false;
    }

    public void OnDataReceived(user_data userData)
    {
        // While a specific id is awaited, responses for other users are dropped; with an empty id
        // any response is taken.
        if (!string.IsNullOrEmpty(userId) && !userData.user_id.Equals(userId))
        {
            return;
        }

        this.userData = userData;
        dataReceived = true;
    }

    protected void OnBackButtonAction()
    {
        Signal_OnCloseRelease(false);
    }

    public void Signal_OnCloseRelease(bool force = false)
    {
        if (exiting)
        {
            return;
        }

        if (!force)
        {
            GameAudioManager.Instance.PlaySound("click", false);
        }

        // The first close only dismisses a zoomed avatar; a second close is needed to close the
        // popup itself. A forced close closes it at once.
        if (userDataHeader.ZoomedImageOpen && !force)
        {
            userDataHeader.Signal_OnZoomObjectClosed();
        }
        else
        {
            ClosePopupInternal(force);
        }
    }

    private void ClosePopupInternal(bool force = false)
    {
        // A forced close hides the object at once, so Update never gives the career map its drag
        // back; it does so here, and still runs the state back-step below unless already exiting.
        if (force)
        {
            if (GameManager.isInCareerMode)
            {
                Manager<Career3DManager>.Get().quantizedDragMovementHandler.SetUserInteractable(true);
            }

            // force hide
            gameObject.SetActive(false);

            userDataHeader.OnHide();
            userDataContent.ResetData();
        }

        // A forced close still runs the state back-step below, unless a close is already under
        // way.
        if (exiting)
        {
            return;
        }

        if (!force)
        {
            GameAudioManager.Instance.PlaySound("menu_panel", false);
        }

        // Pops the minor state that OnShow set.
        Manager<AppStateManager>.Get().Back(false, false, false);

        UIRewardPage page = null;
        if (UIManager.Instance.ActivePage != null)
        {
            if ((page = UIManager.Instance.ActivePage.GetComponent<UIRewardPage>()) != null)
            {
                page.OnPopupClosed();
            }
        }

        UICareer3DPage.canTap = true;

        // With entering false the animator moves toward the exit state that Update checks for.
        exiting = true;
        anim.SetBool("entering", false);
    }

    /// <summary>
    /// Compared against fullPathHash, so the string must include the layer name.
    /// </summary>
    private static int pageExitId = Animator.StringToHash("Base Layer.PopupExit");

    private void Update()
    {
        // Check if exit animation is over
        if (exiting)
        {
            // exiting is not cleared here, so these steps repeat each frame while the exit state
            // stays current.
            if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash == pageExitId)
            {
                if (GameManager.isInCareerMode)
                {
                    Manager<Career3DManager>.Get().quantizedDragMovementHandler.SetUserInteractable(true);
                }

                StopRequestDataCoroutine();

                userDataHeader.OnHide();
                userDataContent.ResetData();

                // force hide the user bar info (parent) when page is exiting
                UIRoot.Instance.RemoveUserInfoPanel(false);
            }
        }
    }
}
