using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The page shown while playing: points, lives, notices and the continue offer.</summary>
public class UIIngamePage : UIPage
{
    public MonoBehaviour scorePlusContainer;
    public int PlayerHits;
    public int drawCount;
    public UIContinuePlayPanel continuePlayPanel;
    [SerializeField]
    private Text pointsText;
    [SerializeField]
    private Text lifesText;
    [SerializeField]
    private Text generalNoticeText;
    [SerializeField]
    private Text scorePlusPrefab;

    // Lives are those of the minigame being played.
    public void UpdateLifes(int delta)
    {
        Manager<GameplayManager>.Get().GetStateData().miniGameData.lifesRemaining += delta;
        UpdateTexts();
    }
    public void UpdateTexts()
    {
        pointsText.text = PlayerHits.ToString();
        lifesText.text = Manager<GameplayManager>.Get().GetStateData().miniGameData.lifesRemaining.ToString();
    }
    // Shows the localized text of key for the given seconds.
    public void ShowGeneralNotice(string key, UIIngamePage.GeneralNoticeTypes type, int seconds)
    {
        generalNoticeText.text = LocalizationManager.Instance.GetLocaleString(key);
        generalNoticeText.gameObject.SetActive(true);
        StartCoroutine(RemoveAfter(generalNoticeText.gameObject, seconds));
    }
    // Each call adds its own points notice at the hit point, under scorePlusContainer; it goes after its seconds.
    // The second argument is 0 in the minigame and not used.
    public void ShowMultiplePlayerPointsNotice(int points, int a, Soccer.Targets.TargetHit hit, float seconds)
    {
        Text notice = Instantiate(scorePlusPrefab, scorePlusContainer.transform);
        notice.text = points > 0 ? "+" + points : points.ToString();
        notice.transform.position = hit.point;
        notice.gameObject.SetActive(true);
        Destroy(notice.gameObject, seconds);
    }

    private IEnumerator RemoveAfter(GameObject notice, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        notice.SetActive(false);
    }

    public enum GeneralNoticeTypes
    {
        Negative
    }
}
