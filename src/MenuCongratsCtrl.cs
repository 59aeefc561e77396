/*
 * Congratulations popup showing the achieved number and an optional speed-up note, fading its
 * canvas group from half to full opacity over one second. Either the OK button or an interstitial
 * ad closing closes it. Closing returns the battle to its waiting-to-start mode.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MenuCongratsCtrl : MenuBaseCtrl
{
    /* fields */
    public Text congratsTxt;
    public Text speedUpTxt;
    public GameObject popup;
    public GameObject loading;
    public CanvasGroup canvasGroup;

    /* Unity method */
    private void OnEnable()
    {
        // Registered only while enabled, so an ad closing while the popup is hidden does not call
        // Close.
        EventCtrl.Instance.AddListener("InterstitialAdClosed", OnEvent_InterstitialAdClosed);
    }

    private void OnDisable()
    {
        EventCtrl.Instance.RemoveListener("InterstitialAdClosed", OnEvent_InterstitialAdClosed);
    }

    /* Event listener */
    public void OnEvent_InterstitialAdClosed(object sender, object data)
    {
        Close();
    }

    /* Method */
    public void Show(int num, bool isSpeedUp)
    {
        popup.SetActive(true);
        loading.SetActive(false);
        // Activating here triggers OnEnable, which subscribes to the ad-closed event before any ad
        // can close.
        gameObject.SetActive(true);
        congratsTxt.text = "Congratulations!\nYou have achieved " + num + ".";

        speedUpTxt.gameObject.SetActive(isSpeedUp);

        canvasGroup.alpha = 0.5f;
        canvasGroup.DOFade(1f, 1f);
    }

    private void Close()
    {
        gameObject.SetActive(false);
        BattleCtrl.Instance.ToWaittingStartMode();
    }

    /* Custom method */
    public void OnClickOK()
    {
        Close();
    }
}
