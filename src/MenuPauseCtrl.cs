/*
 * Pause menu whose own logic is a sound-effects toggle. The button flips AudioCtrl's effect
 * setting, and the on/off icons are refreshed from it. The refresh also runs on every enable, so
 * the icons match changes made elsewhere, such as on the game-over screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPauseCtrl : MenuBaseCtrl
{
    /* fields */
    public Image soundOnImg;
    public Image soundOffImg;

    /* Method */
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /* Unity method */
    private void OnEnable()
    {
        UpdateSoundDisplay();
    }

    /* Custom method */
    public void OnTouchBtnSound()
    {
        AudioCtrl.Instance.SetEnableEffect(!AudioCtrl.Instance.IsEnableEffect());
        UpdateSoundDisplay();
    }

    private void UpdateSoundDisplay()
    {
        // Exactly one of the two icons is enabled at a time.
        soundOnImg.enabled = AudioCtrl.Instance.IsEnableEffect();
        soundOffImg.enabled = !AudioCtrl.Instance.IsEnableEffect();
    }
}
