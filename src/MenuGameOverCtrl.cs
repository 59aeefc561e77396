/*
 * Game-over screen. Show fills in coins, score and record, picks the reward-button layout, and
 * runs a cover fade. At the midpoint of that fade, the rate dialog or an interstitial ad may
 * appear before the content. A rewarded video granted while this menu is enabled adds the reward
 * coins at once. It then animates coin sprites flying to the counter, which counts up in steps.
 * Escape restarts the battle unless the rate or theme menu is open.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MenuGameOverCtrl : MenuBaseCtrl
{
    /* fields */
    private const float BtnsContainerPosYIfNoRewardBtn = 188f;

    public Text coinTxt;
    public Text scoreTxt;
    public Text recordTxt;
    public Image soundOnImg;
    public Image soundOffImg;
    public Image cover;
    public GameObject container;
    public Image crownImg;
    
    public GameObject rewardBtnContainer;
    public Text rewardCoinTxt;
    public GameObject rewardBtn;
    public GameObject waitting;

    public RectTransform btnsContainer;
    public Transform animCoins;
    public Transform animCoinTarget;

    public GameObject themeImage;

    /* Unity method */
    private void Awake()
    {
        // Looping vertical punch on the theme image, started once; -1 loops means it repeats for
        // as long as the tween lives.
        themeImage.transform.DOPunchPosition(Vector3.up * 10, 1f, 1, 2).SetLoops(-1);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The rate and theme menus sit on top of this screen, so Escape on them must not
            // restart the battle underneath.
            if (!MenuCtrl.Instance.menuRate.gameObject.activeSelf
                && !MenuCtrl.Instance.menuTheme.gameObject.activeSelf)
            {
                BattleCtrl.Instance.OnClickRestart();
            }
        }
    }

    private void OnEnable()
    {
        // Only an enabled menu receives the reward event, so a reward earned on the continue menu
        // does not also pay coins here.
        EventCtrl.Instance.AddListener("VideoAdsRewarded", OnEvent_VideoRewarded);
    }

    private void OnDisable()
    {
        EventCtrl.Instance.RemoveListener("VideoAdsRewarded", OnEvent_VideoRewarded);
    }

    /* Event Listener */
    public void OnEvent_VideoRewarded(object sender, object data)
    {
        HideRewardBtnWithAnim();

        // The full reward is saved before the animation starts, so the stored total is correct
        // even if the animation is cut short; the text catches up as the coins land.
        int oldCoin = Setting.GetCoin();
        Setting.SetCoin(oldCoin + Setting.CoinByRewardedAds);

        animCoins.gameObject.SetActive(true);
        Sequence sequence = DOTween.Sequence();
        int count = 0;
        int animCoinCount = animCoins.childCount;

        foreach (Transform coin in animCoins)
        {
            int seq = count + 1;
            // Integer split of the reward across the coin sprites. With 25 coins and 4 sprites
            // each step is 25 / 4 = 6, giving old+6, old+12 and old+18. The last sprite is forced
            // to old+25 so the rounding remainder is not lost.
            int newCoin = oldCoin + Setting.CoinByRewardedAds / animCoinCount * seq;
            if (seq == animCoinCount)
            {
                newCoin = oldCoin + Setting.CoinByRewardedAds;
            }
            // Sprites start 0.1 s apart and each flies for 0.5 s. On arrival it updates the text,
            // plays the coin sound and hides itself.
            sequence.Insert(
                count * 0.1f,
                coin.DOMove(animCoinTarget.position, 0.5f)
                    .OnComplete(
                        delegate
                        {
                            coinTxt.text = newCoin.ToString();
                            AudioCtrl.Instance.PlayEffect(AudioCtrl.Instance.rewardCoin);
                            coin.gameObject.SetActive(false);
                        }
                    )
            );
            count++;
        }
    }

    /* Method */
    public override void ApplyCurThemeAdditionalWork()
    {
        crownImg.color = ThemeCtrl.Instance.CurTheme.crownColor;
        cover.color = ThemeCtrl.Instance.CurTheme.bgColor;
    }

    public void Show(int scoreVal, bool isDelayForAds)
    {
        gameObject.SetActive(true);
        container.SetActive(false);
        cover.gameObject.SetActive(true);
        // Timeline: the cover fades in for 0.5 s and waits 0.4 s more when isDelayForAds is set.
        // The decision callback then runs, and the cover fades out for 0.5 s and is hidden.
        DOTween.Sequence()
            .Append(cover.DOFade(1f, 0.5f))
            .AppendInterval(isDelayForAds ? 0.4f : 0f)
            .AppendCallback(
                delegate
                {
                    // The rate prompt takes priority over an ad. It appears when the play count is
                    // a multiple of Setting.PlayCountToRate, 0 included, and the player has
                    // neither rated nor opted out.
                    if (Setting.GetPlayCount() % Setting.PlayCountToRate == 0
                        && (!SocialUtil.IsRated()) && (!SocialUtil.IsNeverRate()))
                    {
                        MenuCtrl.Instance.menuRate.Show();
                    }
                    else
                    {
                        // An ad needs more plays than Setting.PlayCountToShowAds and no remove-ads
                        // purchase. If no interstitial is ready, one is loaded for later instead.
                        if (Setting.IsEnoughPlayToShowAds()
                            && (!Purchaser.Instance.IsBoughtRemoveAds()))
                        {
                            if (AdCtrl.Instance.IsInterstitialLoaded())
                            {
                                AdCtrl.Instance.ShowInterstitial();
                            }
                            else
                            {
                                AdCtrl.Instance.LoadInterstitial();
                            }
                        }
                    }

                    container.SetActive(true);
                }
            )
            .Append(cover.DOFade(0f, 0.5f))
            .AppendCallback(
                delegate
                {
                    cover.gameObject.SetActive(false);
                }
            );

        // These texts are set right away, while the cover is still fading in over them.
        coinTxt.text = Setting.GetCoin().ToString();
        scoreTxt.text = scoreVal.ToString();
        recordTxt.text = Setting.GetRecord().ToString();
        rewardCoinTxt.text = "+ " + Setting.CoinByRewardedAds;

        // When no rewarded video is available, the reward row is hidden and the buttons snap to
        // the alternate Y.
        if (AdCtrl.Instance.IsRewardedVideoAvaiable())
        {
            ShowRewardBtn();
        }
        else
        {
            HideRewardBtn();
        }
        UpdateSoundDisplay();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /* UI event */
    public void OnTouchBtnSound()
    {
        AudioCtrl.Instance.SetEnableEffect(!AudioCtrl.Instance.IsEnableEffect());
        UpdateSoundDisplay();
    }

    private void UpdateSoundDisplay()
    {
        soundOnImg.enabled = AudioCtrl.Instance.IsEnableEffect();
        soundOffImg.enabled = !AudioCtrl.Instance.IsEnableEffect();
    }

    public void OnTouchBtnRate()
    {
        SocialUtil.Rate();
    }

    public void OnTouchBtnTheme()
    {
        MenuCtrl.Instance.menuTheme.Show();
    }

    public void OnTouchBtnReward()
    {
        // The button is swapped for a waiting indicator until the reward event arrives.
        rewardBtn.SetActive(false);
        waitting.SetActive(true);
        AdCtrl.Instance.ShowRewardVideo(false);
    }

    /* Custom */
    private void ShowRewardBtn()
    {
        rewardBtnContainer.SetActive(true);
        rewardBtn.SetActive(true);
        waitting.SetActive(false);
        // Resets the position that a previous game over may have moved.
        btnsContainer.anchoredPosition = new Vector2(0f, 0f);
    }

    private void HideRewardBtn()
    {
        rewardBtnContainer.SetActive(false);
        btnsContainer.anchoredPosition = new Vector2(0f, BtnsContainerPosYIfNoRewardBtn);
    }

    private void HideRewardBtnWithAnim()
    {
        rewardBtnContainer.SetActive(false);
        // Animated over 0.5 s, unlike HideRewardBtn, which snaps the position.
        btnsContainer.DOAnchorPosY(BtnsContainerPosYIfNoRewardBtn, 0.5f);
    }

    /// <summary>
    /// Called by the theme menu on close, since buying a theme spends coins.
    /// </summary>
    public void UpdateCoin()
    {
        coinTxt.text = Setting.GetCoin().ToString();
    }
}
