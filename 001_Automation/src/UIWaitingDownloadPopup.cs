/*
 * Drives a download popup from a static progress value that other code sets, filling the bar and
 * showing a percentage, then a completed message for about one second before hiding itself; it
 * also hides at once when no network is reachable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWaitingDownloadPopup : MonoBehaviour
{
    public static float DownloadProgress
    {
        get { return m_fProgress; }
        set { m_fProgress = value; }
    }

    void Start()
    {
        DownloadingText.text = LocalizationManager.Instance.GetLocaleString("menu_updating") + " ...";
    }

    void OnEnable()
    {
        DownloadingBar.SetValue(0, 100);
        DownloadingProgressText.text = "0%";
    }

    void Update()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            gameObject.SetActive(false);
            return;
        }

        // Rounding up means 99.2 already shows as 100 and starts the completion countdown.
        int percent = Mathf.CeilToInt(DownloadProgress);

        DownloadingBar.SetValue(percent, 100);

        if (percent >= 100)
        {
            fakeTime += Time.deltaTime;
            DownloadingProgressText.text = LocalizationManager.Instance.GetLocaleString("tutorial_completed");
            if (fakeTime >= 1)
            {
                // Cleared before hiding so the next showing waits a full second again.
                fakeTime = 0f;
                gameObject.SetActive(false);
            }
        }
        else
        {
            DownloadingProgressText.text = percent + "%";
        }
    }

    [SerializeField] 
    Text DownloadingText;

    [SerializeField]
    Text DownloadingProgressText;

    [SerializeField] 
    UIBar DownloadingBar;

    float fakeTime;

    /// <summary>
    /// Static, so every instance shares it and OnEnable never resets it.
    /// </summary>
    static float m_fProgress = 0f;
}
