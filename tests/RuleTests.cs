/*
 * Checks the rules and branches that the jobs rest on: the continue countdown, fallbacks when no
 * video is ready, play counts deciding ads and the rate prompt, the back key, shop charges and
 * digit pooling. Each test drives the Battle scene built by SceneTest with Run commands. It then
 * checks objects by path, settings read back from Setting and SocialUtil, and lines counted with
 * Printed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : SceneTest
{
    [Fact]
    public void ContinueCountFreezesWhileWaitingAndRunningOutEndsTheRound()
    {
        Run("tap menuContinue Show", "wait 1.5");
        // An active waiting panel holds the countdown, so 12 s later the menu is still open with
        // the same fill; once the panel is off, 10 s runs it out into game over.
        Program.Find("waitingPanel").SetActive(true);
        float fill = Get<Image>("filledTimerImage").fillAmount;
        Run("wait 12");
        Assert.True(Active("menuContinue"));
        Assert.Equal(fill, Get<Image>("filledTimerImage").fillAmount);
        Program.Find("waitingPanel").SetActive(false);
        Run("wait 10");
        Assert.False(Active("menuContinue"));
        Assert.True(Active("menuGameOver"));
    }

    [Fact]
    public void ContinueOfferWithNoVideoReadyShowsTheNoticeAndItsButtonsStillWork()
    {
        Run("tap menuContinue Show", "wait 1.2", "tap menuContinue OnTouchBtn_WatchAds", "wait 1.1");
        // The first watch-ads attempt uses the ready video, so the second finds none and, 0.3 s
        // later, shows the notice at full scale.
        Run("tap menuContinue Show", "wait 1.2", "tap menuContinue OnTouchBtn_WatchAds", "wait 0.3");
        Assert.True(Active("noAdsToShow"));
        Assert.Equal(Vector3.one, Program.Find("noAdsToShow").transform.localScale);
        // Continuing here closes the menu without counting a play, while Close goes to game over
        // and counts one.
        Run("tap menuContinue OnTouchBtn_YesContinue");
        Assert.False(Active("menuContinue"));
        Assert.Equal(0, Setting.GetPlayCount());
        Run("tap menuContinue Show", "tap menuContinue OnTouchBtn_Close");
        Assert.True(Active("menuGameOver"));
        Assert.Equal(1, Setting.GetPlayCount());
    }

    [Fact]
    public void GameOverShowsTheRatePromptOnTenthPlaysElseAnInterstitialAfterThreePlays()
    {
        // From a play count of 2 the next game over prints no interstitial and the one after
        // prints one; the record keeps the higher score, 120.
        Setting.SetPlayCount(2);
        Run("set BattleCtrl score 120", "tap BattleCtrl GameOver", "wait 1.1");
        Assert.Equal(0, Printed("ad: interstitial"));
        Run("set BattleCtrl score 50", "tap BattleCtrl GameOver", "wait 1.1");
        Assert.Equal(1, Printed("ad: interstitial"));
        Assert.Equal("120", TextOf("recordTxt"));
        Run("tap BattleCtrl GameOver", "wait 1.1");
        Assert.Equal(1, Printed("ad: interstitial loaded"));
        // At a count of 9 the next game over opens the rate prompt instead of showing a loaded
        // interstitial.
        Setting.SetPlayCount(9);
        Run("tap BattleCtrl GameOver", "wait 1.1");
        Assert.True(Active("menuRate"));
        Assert.Equal(0, Printed("ad: interstitial loaded"));
    }

    [Fact]
    public void BackIsIgnoredWhileTheRatePromptOrTheShopIsOpen()
    {
        // The Instance staying the same object shows that Back reloaded nothing while the prompt
        // or shop was open; once both are closed, Back brings a new one.
        BattleCtrl battle = BattleCtrl.Instance;
        Run("tap BattleCtrl GameOver", "tap menuRate Show", "key Escape", "wait 0.1");
        Run("tap menuRate OnClickLater", "tap menuTheme Show", "key Escape", "wait 0.1");
        Assert.Same(battle, BattleCtrl.Instance);
        Run("tap menuTheme OnClickClose", "key Escape", "wait 0.1");
        Assert.NotSame(battle, BattleCtrl.Instance);
    }

    [Fact]
    public void RatePromptOffersNeverOnEveryThirdShowingAndLaterShowsALoadedInterstitial()
    {
        Setting.SetPlayCount(5);
        // With a play count of 5 the Never button is hidden on the second showing and offered on
        // the third.
        Run("tap menuRate Show", "tap menuRate OnClickLater", "tap menuRate Show");
        Assert.False(Active("neverRateBtn"));
        Run("tap menuRate OnClickLater", "tap menuRate Show");
        Assert.True(Active("neverRateBtn"));
        Assert.Equal(1, Printed("ad: interstitial"));
        Run("tap menuRate OnClickNever");
        Assert.True(SocialUtil.IsNeverRate());
        Assert.False(Active("menuRate"));
    }

    [Fact]
    public void ShopChargesOnlyForAnAffordableThemeNotOwnedAndShowsTheBannerAfterThreePlays()
    {
        // 120 coins: theme 2 cannot be bought, and theme 1 is charged 100 once, so reselecting it
        // after theme 0 leaves 20.
        Setting.SetCoin(120);
        Run("tap menuTheme Show", "tap themeFrame/2 OnPointerClick");
        Assert.Equal(0, Setting.GetThemeId());
        Run("tap themeFrame/1 OnPointerClick", "tap themeFrame/1 OnPointerClick", "tap themeFrame/0 OnPointerClick");
        Assert.Equal(0, Setting.GetThemeId());
        Run("tap themeFrame/1 OnPointerClick", "tap menuTheme OnClickClose");
        Assert.Equal(1, Setting.GetThemeId());
        Assert.Equal(20, Setting.GetCoin());
        Assert.Equal(0, Printed("ad: banner shown"));
        // The banner shows on closing the shop only once the play count is 4.
        Setting.SetPlayCount(4);
        Run("tap menuTheme Show", "tap menuTheme OnClickClose");
        Assert.Equal(1, Printed("ad: banner shown"));
    }

    [Fact]
    public void DigitsShrinkForLongerStringsAndComeBackFromThePool()
    {
        // Five characters give a scale of 0.4 and six give 0.3; after clearing and showing one
        // digit, the pool holds the other five.
        Run("tap NumberCtrl SetValue 12345");
        Transform block = Program.Find("NumberCtrl").transform;
        Assert.Equal(0.4f, block.GetChild(0).localScale.x);
        Run("tap NumberCtrl SetValue 123456");
        Assert.Equal(0.3f, block.GetChild(0).localScale.x);
        Run("tap NumberCtrl ClearValue", "tap NumberCtrl SetValue 9");
        Assert.Equal(5, Program.Find("PoolCtrl").transform.childCount);
    }

    [Fact]
    public void InterstitialClosingClosesTheCongratulations()
    {
        // Closing the interstitial, 1.1 s after it is shown, must also close the congratulations
        // menu.
        Run("tap menuCongrats Show 2048 false", "tap AdCtrl ShowInterstitial", "wait 1.1");
        Assert.False(Active("menuCongrats"));
    }
}
