/*
 * Continue offer shown after a loss. Each time it is enabled it resets, then staggers in its
 * background, revive button and close button, and runs a 10-second countdown with a draining fill
 * image. Watching a rewarded video freezes the countdown until the "VideoAdsRewarded" event
 * continues the battle. The countdown reaching zero, or the close button, ends the game instead.
 * Both outcomes deactivate the menu, which also stops its coroutines.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class MenuContinueCtrl : MenuBaseCtrl
{
    /* fields */
    public GameObject withAdsBtn;
    public GameObject freeAdsBtn;
    public GameObject waitingPanel;
    public Image filledTimerImage;
    public GameObject noAdsToShow;
    public GameObject bg;
    public GameObject closeBtn;

    /// <summary>
    /// Countdown length in seconds, shared by the integer counter and the fill image.
    /// </summary>
    private const int TimeCount = 10;
    private int counterValue;
    private GameObject reviveBtn;

    /* Method */
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public override void ApplyCurThemeAdditionalWork()
    {
        filledTimerImage.color = ThemeCtrl.Instance.CurTheme.continueColor;
    }

    /* Unity method */
    private void OnEnable()
    {
        EventCtrl.Instance.AddListener("VideoAdsRewarded", OnEvent_VideoRewarded);

        // With this flag set to false, withAdsBtn is shown and becomes reviveBtn.
        bool isUserPurchasedRemoveAds = false;
        freeAdsBtn.SetActive(isUserPurchasedRemoveAds);
        withAdsBtn.SetActive(!isUserPurchasedRemoveAds);
        reviveBtn = isUserPurchasedRemoveAds ? freeAdsBtn : withAdsBtn;

        waitingPanel.SetActive(false);
        noAdsToShow.SetActive(false);
        filledTimerImage.fillAmount = 1f;
        // Counter and fill are reset on every enable because the same object is reused for each
        // offer.
        SetCounter(TimeCount);
        StartCoroutine(CoroutineAnimateShow());
    }

    private void OnDisable()
    {
        EventCtrl.Instance.RemoveListener("VideoAdsRewarded", OnEvent_VideoRewarded);
    }

    /// <summary>
    /// Staggered reveal: background at 0.5 s, then timer and revive button at 1.1 s, when the
    /// countdown starts. The close button follows at 1.9 s.
    /// </summary>
    private IEnumerator CoroutineAnimateShow()
    {
        bg.SetActive(false);
        reviveBtn.SetActive(false);
        closeBtn.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        bg.SetActive(true);

        ActionUtil.SetUIOpacity(bg, 0f);
        ActionUtil.FadeUI(this, bg, 0.2f, 1f);

        yield return new WaitForSeconds(0.6f);
        // The timer's parent is shown again here because OnTouchBtn_WatchAds hides it while a
        // video is pending.
        filledTimerImage.transform.parent.gameObject.SetActive(true);

        reviveBtn.SetActive(true);
        ActionUtil.SetUIOpacity(reviveBtn, 0f);
        ActionUtil.FadeUI(this, reviveBtn, 0.2f, 1f);

        StartCoroutine(CoroutineCounting());
        StartCoroutine(CoroutineFillTimerImage());

        yield return new WaitForSeconds(0.8f);
        closeBtn.SetActive(true);
        ActionUtil.SetUIOpacity(closeBtn, 0f);
        ActionUtil.FadeUI(this, closeBtn, 0.2f, 1f);
    }

    /// <summary>
    /// From 10 the counter drops to 9 at once and reaches 0 nine seconds later. The loop exits
    /// after one more 1 s wait, so EndGame runs about 10 s after counting starts, plus any time the
    /// waiting panel was up.
    /// </summary>
    private IEnumerator CoroutineCounting()
    {
        while (counterValue > 0)
        {
            if (!waitingPanel.activeSelf)
            {
                SetCounter(counterValue - 1);
            }
            yield return new WaitForSeconds(1f);
        }
        EndGame();
    }

    /// <summary>
    /// Drains by frame time under the same pause condition as the counter; after 2.5 s the fill is
    /// 7.5 / 10 = 0.75. It simply stops at zero and leaves ending the game to CoroutineCounting.
    /// </summary>
    private IEnumerator CoroutineFillTimerImage()
    {
        float tCounter = TimeCount;
        while (tCounter > 0f)
        {
            if (!waitingPanel.activeSelf)
            {
                tCounter -= Time.deltaTime;
                filledTimerImage.fillAmount = Mathf.Max(tCounter / TimeCount, 0f);
            }
            yield return null;
        }
    }

    private void SetCounter(int value)
    {
        counterValue = value;
    }

    /* Event Listener */
    public void OnEvent_VideoRewarded(object sender, object data)
    {
        ContinueGame();
    }

    /* Custom method */
    private void ContinueGame()
    {
        // Deactivating first stops the countdown coroutines before the battle resumes.
        gameObject.SetActive(false);
        BattleCtrl.Instance.Continue();
    }

    public void EndGame()
    {
        gameObject.SetActive(false);
        BattleCtrl.Instance.GameOver();
    }

    public void OnTouchBtn_WatchAds()
    {
        // With a video available, the waiting panel appears, which freezes both countdown
        // coroutines. Otherwise a notice pops in from zero scale and the countdown keeps running.
        if (AdCtrl.Instance.IsRewardedVideoAvaiable())
        {
            AdCtrl.Instance.ShowRewardVideo(true);
            waitingPanel.SetActive(true);
            reviveBtn.SetActive(false);
            filledTimerImage.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            noAdsToShow.SetActive(true);
            noAdsToShow.transform.localScale = Vector3.zero;
            ActionUtil.ScaleUI(this, noAdsToShow, Vector3.one);
        }
    }

    public void OnTouchBtn_Close()
    {
        EndGame();
    }

    public void OnTouchBtn_YesContinue()
    {
        ContinueGame();
    }

}
