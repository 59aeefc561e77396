/*
 * Rate prompt. Each display increments a saved counter before checking it, so the never-rate
 * button is hidden on the first display (count 1) and shown on the third (count 3). Rate opens the
 * store and closes without an ad. Later and Never close the prompt, then show an interstitial if
 * the ad conditions hold.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuRateCtrl : MenuBaseCtrl
{
    /* fields */
    public GameObject neverRateBtn;

    /* Method */
    public void Show()
    {
        // increase rate dialog display num by one
        SocialUtil.IncreaseRateDialogDisplayNum();

        // determine if should display Never Rate button
        neverRateBtn.SetActive(SocialUtil.ShouldDisplayNeverRateBtn());

        gameObject.SetActive(true);
    }

    private void Close()
    {
        gameObject.SetActive(false);
    }

    private void ShowAds()
    {
        // Unlike the game-over screen, nothing is loaded here when no interstitial is ready; the
        // ad is just skipped.
        if (Setting.IsEnoughPlayToShowAds()
            && (!Purchaser.Instance.IsBoughtRemoveAds())
            && AdCtrl.Instance.IsInterstitialLoaded())
        {
            AdCtrl.Instance.ShowInterstitial();
        }
    }

    /* Custom method */
    public void OnClickRate()
    {
        Close();
        SocialUtil.Rate();
    }

    public void OnClickLater()
    {
        Close();
        ShowAds();
    }

    public void OnClickNever()
    {
        SocialUtil.NeverRate();
        Close();
        ShowAds();
    }
}
