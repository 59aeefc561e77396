/*
 * Plays sound effects through one AudioSource, but only while an on/off choice saved in
 * PlayerPrefs is on; the script that woke last is Instance.
 */
using UnityEngine;

public class AudioCtrl : MonoBehaviour
{
    /* fields */
    private const string KeyEnableEffect = "AudioCtrl_KeyEnableEffect";

    public AudioClip rewardCoin;
    public AudioSource effectSource;

    /* class variables */
    public static AudioCtrl Instance { get; private set; }

    /* Unity method */
    private void Awake()
    {
        Instance = this;
    }

    /* Method */
    public void PlayEffect(AudioClip clip)
    {
        if (IsEnableEffect())
        {
            effectSource.PlayOneShot(clip);
        }
    }

    public void SetEnableEffect(bool isEnable)
    {
        // The choice is saved as 1 or 0, and IsEnableEffect treats only 1 as on.
        PlayerPrefs.SetInt(KeyEnableEffect, isEnable ? 1 : 0);
    }

    public bool IsEnableEffect()
    {
        // Effects are on until the player turns them off.
        return (PlayerPrefs.GetInt(KeyEnableEffect, 1) == 1);
    }
}
