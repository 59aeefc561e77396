/* Stand-in for the ad network: no ad is fetched or shown. An ad "plays" for a moment of game time, then
 * the event the game listens for is fired; each ad shown and each banner change prints a line "ad: ...". */
using System;
using System.Collections;
using UnityEngine;

public class AdCtrl : MonoBehaviour
{
    private const float AdSeconds = 1f;
    private const float RewardedVideoReloadSeconds = 5f;

    private bool isRewardedVideoReady = true;
    private bool isInterstitialLoaded = true;

    public static AdCtrl Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public bool IsRewardedVideoAvaiable()
    {
        return isRewardedVideoReady;
    }

    public void ShowRewardVideo(bool isRevive)
    {
        // A shown video is used up; the next one is ready a few seconds later.
        isRewardedVideoReady = false;
        Console.WriteLine("ad: rewarded video");
        StartCoroutine(CoroutinePlay("VideoAdsRewarded"));
        StartCoroutine(CoroutineReloadRewardedVideo());
    }

    public bool IsInterstitialLoaded()
    {
        return isInterstitialLoaded;
    }

    public void LoadInterstitial()
    {
        isInterstitialLoaded = true;
        Console.WriteLine("ad: interstitial loaded");
    }

    public void ShowInterstitial()
    {
        // Used up until LoadInterstitial.
        isInterstitialLoaded = false;
        Console.WriteLine("ad: interstitial");
        StartCoroutine(CoroutinePlay("InterstitialAdClosed"));
    }

    public void ShowBanner()
    {
        Console.WriteLine("ad: banner shown");
    }

    public void HideBanner()
    {
        Console.WriteLine("ad: banner hidden");
    }

    private IEnumerator CoroutinePlay(string eventName)
    {
        yield return new WaitForSeconds(AdSeconds);
        EventCtrl.Instance.FireEvent(eventName, this);
    }

    private IEnumerator CoroutineReloadRewardedVideo()
    {
        yield return new WaitForSeconds(RewardedVideoReloadSeconds);
        isRewardedVideoReady = true;
    }
}
