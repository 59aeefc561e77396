/*
 * Checks the game's screens end to end, one job per test. Each test starts from the Battle scene
 * that the SceneTest constructor loads after clearing PlayerPrefs. The test then sends command
 * strings through Run, each naming an object with a method to tap, a field to set, a wait or a
 * key. It reads back activity, colours, sprites, texts and alpha of objects found by path. Console
 * lines from the stubs, such as sounds and opened URLs, are counted with Printed, which clears the
 * captured output on each call.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job of the game.
public class JobTests : SceneTest
{
    [Fact]
    public void PlayLoadsTheBattleWithOnlyItsMenuShown()
    {
        Engine.LoadScene("Home");
        // The wait gives frames for the scene load, since SceneManager.LoadScene only records the
        // name and the scene is built at the end of a frame.
        Run("tap Home OnClickPlay", "wait 0.1");
        Assert.True(Active("menuBattle"));
        foreach (string menu in new[] { "menuCongrats", "menuContinue", "menuGameOver", "menuPause", "menuRate", "menuTheme" })
        {
            Assert.False(Active(menu));
        }
    }

    [Fact]
    public void MenusAndPlaceholderTakeTheCurrentTheme()
    {
        // With settings freshly cleared, every coloured part is expected in theme 0 until SetTheme
        // picks theme 1.
        Assert.Equal(ThemeOf(0).bgColor, ColorOf("menuBattle/bgToChangeColor"));
        Assert.Equal(ThemeOf(0).crownColor, ColorOf("menuBattle/crownImg"));
        Assert.Equal(ThemeOf(0).placeholderColor, Get<SpriteRenderer>("PlaceholderCtrl/bg").color);
        Run("tap ThemeCtrl SetTheme 1");
        Theme night = ThemeOf(1);
        Assert.Equal(night.numberColor, ColorOf("menuPause/textsToChangeColor"));
        Assert.Equal(night.numberColor, ColorOf("menuRate/imagesToChangeColor"));
        Assert.Equal(night.crownColor, ColorOf("menuGameOver/crownImg"));
        Assert.Equal(night.bgColor, ColorOf("menuGameOver/cover"));
        Assert.Equal(night.continueColor, ColorOf("filledTimerImage"));
        // Deactivating and reactivating runs OnDisable and then OnEnable on the placeholder's
        // scripts, so this checks that the colour is applied again on enable with the new theme.
        Program.Find("PlaceholderCtrl").SetActive(false);
        Program.Find("PlaceholderCtrl").SetActive(true);
        Assert.Equal(night.placeholderColor, Get<SpriteRenderer>("PlaceholderCtrl/bg").color);
    }

    [Fact]
    public void BlockShowsPooledDigitsCentredInTheNumberColour()
    {
        // The three characters of "12+" give three child digits, the plus last; the expected
        // values are x -0.5 for the first and a scale of 0.5.
        Run("tap NumberCtrl SetValue 12+");
        Transform block = Program.Find("NumberCtrl").transform;
        SpriteRenderer plus = block.GetChild(2).GetComponent<SpriteRenderer>();
        Assert.Equal("1", block.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("+", plus.sprite.name);
        Assert.Equal(ThemeOf(0).numberColor, plus.color);
        Assert.Equal(new Vector3(-0.5f, 0f), block.GetChild(0).localPosition);
        Assert.Equal(0.5f, plus.transform.localScale.x);
        Run("tap NumberCtrl SetSortingLayerBeforeShooting");
        Assert.Equal("BulletBlockDigit", plus.sortingLayerName);
        Run("tap NumberCtrl SetSortingLayerAfterShooting");
        Assert.Equal("BlockDigit", plus.sortingLayerName);
        // A one-character value leaves one child, and clearing leaves none; PoolCtrl then holds
        // three, as many as "12+" needed.
        Run("tap NumberCtrl SetValue 7");
        Assert.Equal(1, block.childCount);
        Run("tap NumberCtrl ClearValue");
        Assert.Equal(0, block.childCount);
        Assert.Equal(3, Program.Find("PoolCtrl").transform.childCount);
    }

    [Fact]
    public void TapHintPressesThenReleasesAndStopFadesItOut()
    {
        // After 0.1 s the pressed hand shows, the open hand is hidden and the circle is partway
        // through its fade.
        Run("tap handTapAnim Show", "wait 0.1");
        Assert.Equal(1f, Alpha("handTap"));
        Assert.Equal(0f, Alpha("hand"));
        Assert.InRange(Alpha("circle"), 0.3f, 0.99f);
        // By 1 s in total the hint is back to the open hand, with the pressed hand and circle
        // faded out; Stop then fades the open hand within 0.5 s.
        Run("wait 0.9");
        Assert.Equal(new[] { 1f, 0f, 0f }, new[] { Alpha("hand"), Alpha("handTap"), Alpha("circle") });
        Run("tap handTapAnim Stop", "wait 0.5");
        Assert.Equal(0f, Alpha("hand"));
    }

    [Fact]
    public void RewardedVideoOnTheContinueOfferRevivesTheRound()
    {
        // After 1.5 s the timer fill has only started to fall, so it sits between 0.9 and 0.99.
        Run("tap menuContinue Show", "wait 1.5");
        Assert.True(Active("withAdsBtn"));
        Assert.InRange(Get<Image>("filledTimerImage").fillAmount, 0.9f, 0.99f);
        // The waiting panel shows while the video plays; 1.1 s later both menus are gone and the
        // tap hint is back, meaning the round goes on.
        Run("tap menuContinue OnTouchBtn_WatchAds");
        Assert.True(Active("waitingPanel"));
        Run("wait 1.1");
        Assert.False(Active("menuContinue"));
        Assert.False(Active("menuGameOver"));
        Assert.Equal(1f, Alpha("handTap"));
    }

    [Fact]
    public void GameOverShowsTheRecordAndTheRewardVideoAddsCoins()
    {
        // One game over with score 120 sets both score and record to 120 and counts one play.
        Run("set BattleCtrl score 120", "tap BattleCtrl GameOver", "wait 1.1");
        Assert.Equal("120", TextOf("scoreTxt"));
        Assert.Equal("120", TextOf("recordTxt"));
        Assert.Equal(1, Setting.GetPlayCount());
        Run("tap menuGameOver OnTouchBtnReward", "wait 2");
        Assert.Equal(25, Setting.GetCoin());
        Assert.Equal("25", TextOf("menuGameOver/coinTxt"));
        // AudioSource.PlayOneShot in the stubs prints "sound: " with the clip's name, so four
        // lines mean the coin sound played four times during the reward.
        Assert.Equal(4, Printed("sound: rewardCoin"));
        // After 3 s more, a second game over shows the reward button again and hides the waiting
        // marker.
        Run("wait 3", "tap BattleCtrl GameOver", "wait 1.1");
        Assert.True(Active("rewardBtn"));
        Assert.False(Active("waitting"));
        Run("tap menuGameOver OnTouchBtnRate");
        // Printed cleared the output at the last count, so only this tap's URL line is counted.
        Assert.Equal(1, Printed("open url: market://details?id=" + Setting.PackageName));
        // Back closes the game over menu within the 0.1 s wait.
        Run("key Escape", "wait 0.1");
        Assert.False(Active("menuGameOver"));
    }

    [Fact]
    public void CongratulationsFadeInAndOkGoesBackToWaiting()
    {
        // Right after Show the canvas group is partway through its fade, between 0.5 and 0.6, and
        // 1 s later it is fully shown.
        Run("tap menuCongrats Show 2048 false");
        Assert.Equal("Congratulations!\nYou have achieved 2048.", TextOf("congratsTxt"));
        Assert.InRange(Get<CanvasGroup>("canvasGroup").alpha, 0.5f, 0.6f);
        Run("wait 1");
        Assert.Equal(1f, Get<CanvasGroup>("canvasGroup").alpha);
        Run("tap menuCongrats OnClickOK");
        Assert.False(Active("menuCongrats"));
        Assert.Equal(1f, Alpha("handTap"));
    }

    [Fact]
    public void PauseSoundToggleKeepsInStepWithTheGameOverOne()
    {
        // Sound toggled off in the pause menu must show as off in the game over menu, and toggling
        // it there must show as on when pause opens again.
        Run("tap menuPause Show", "tap menuPause OnTouchBtnSound");
        Assert.True(Get<Image>("menuPause/soundOffImg").enabled);
        Assert.False(Get<Image>("menuPause/soundOnImg").enabled);
        Run("tap menuPause Hide", "tap BattleCtrl GameOver");
        Assert.False(Active("menuPause"));
        Assert.True(Get<Image>("menuGameOver/soundOffImg").enabled);
        Run("tap menuGameOver OnTouchBtnSound", "tap menuPause Show");
        Assert.True(Get<Image>("menuPause/soundOnImg").enabled);
    }

    [Fact]
    public void RateOpensTheStorePageAndMarksTheGameRated()
    {
        Run("tap menuRate Show", "tap menuRate OnClickRate");
        Assert.Equal(1, Printed("open url: market://details?id=" + Setting.PackageName));
        Assert.True(SocialUtil.IsRated());
        Assert.False(Active("menuRate"));
    }

    [Fact]
    public void ShopBuysAThemeAndRecoloursTheMenus()
    {
        // 150 coins: buying theme 1, which is priced at 100, leaves 50, shown in the shop and
        // again on the game over menu after closing.
        Setting.SetCoin(150);
        Run("tap BattleCtrl GameOver", "tap menuGameOver OnTouchBtnTheme");
        Assert.Equal(12, Program.Find("themeFrame").transform.childCount);
        Assert.Equal("Classic", Get<Image>("themeFrame/0/innerImg").sprite.name);
        Assert.Equal("100", TextOf("themeFrame/1/coinTxt"));
        Assert.True(Active("themeFrame/11/commingSoon"));
        Run("tap themeFrame/1 OnPointerClick");
        Assert.Equal("50", TextOf("menuTheme/coinTxt"));
        Assert.Equal(ThemeOf(1).bgColor, ColorOf("menuTheme/bgToChangeColor"));
        Assert.Equal("selectedBorderImg", Get<Image>("themeFrame/1/borderImg").sprite.name);
        Assert.Equal("unselectedBorderImg", Get<Image>("themeFrame/0/borderImg").sprite.name);
        Assert.False(Active("themeFrame/1/coinContainer"));
        Run("tap menuTheme OnClickClose");
        Assert.Equal("50", TextOf("menuGameOver/coinTxt"));
    }

    [Fact]
    public void ProgressAndSettingsStayAcrossASceneReload()
    {
        // PlayerPrefs live in static memory that only the test constructor clears, so settings
        // made before the restart must still hold after the reloaded scene.
        Setting.SetCoin(100);
        Run("set BattleCtrl score 300", "tap BattleCtrl GameOver", "tap menuGameOver OnTouchBtnSound", "tap menuTheme Show",
            "tap themeFrame/1 OnPointerClick", "tap menuRate OnClickNever", "tap BattleCtrl OnClickRestart", "wait 0.1");
        Assert.Equal(ThemeOf(1).bgColor, ColorOf("menuBattle/bgToChangeColor"));
        Run("tap menuPause Show", "set BattleCtrl score 10", "tap BattleCtrl GameOver", "wait 1.1");
        Assert.True(Get<Image>("menuPause/soundOffImg").enabled);
        Assert.Equal("300", TextOf("recordTxt"));
        // 100 coins less the theme's 100 leaves 0, and the lower score of 10 keeps the record at
        // 300 while the play count reaches 2.
        Assert.Equal("0", TextOf("menuGameOver/coinTxt"));
        Assert.Equal(2, Setting.GetPlayCount());
        Assert.True(Setting.IsBoughtThemeId(1));
        Assert.True(SocialUtil.IsNeverRate());
    }
}
