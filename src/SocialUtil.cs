/*
 * Tracks the rating flow in PlayerPrefs: whether the player chose to rate, chose never, and how
 * many times the rate dialog has been shown. Flags are stored as 1 and count as set only when
 * equal to 1.
 */
using UnityEngine;

public class SocialUtil
{
    /* Const */
    private const string KeyRated = "SocialUtil_KeyRated";
    private const string KeyNeverRate = "SocialUtil_KeyNeverRate";
    private const string KeyRateDialogDisplayNum = "SocialUtil_KeyRateDialogDisplayNum";

    /* Method */
    public static void Rate()
    {
        // Opens the store page for Setting.PackageName and marks the player as rated right away,
        // whether or not a rating is left.
        Application.OpenURL("market://details?id=" + Setting.PackageName);
        PlayerPrefs.SetInt(KeyRated, 1);
    }

    public static void NeverRate()
    {
        PlayerPrefs.SetInt(KeyNeverRate, 1);
    }

    public static bool IsNeverRate()
    {
        return (PlayerPrefs.GetInt(KeyNeverRate, 0) == 1);
    }

    public static bool IsRated()
    {
        return (PlayerPrefs.GetInt(KeyRated, 0) == 1);
    }

    /* Rate dialog */
    public static int GetRateDialogDisplayNum()
    {
        return PlayerPrefs.GetInt(KeyRateDialogDisplayNum, 0);
    }

    public static void IncreaseRateDialogDisplayNum()
    {
        PlayerPrefs.SetInt(KeyRateDialogDisplayNum, GetRateDialogDisplayNum() + 1);
    }

    public static bool ShouldDisplayNeverRateBtn()
    {
        // True on multiples of 3, including 0 before any display. MenuRateCtrl increments first,
        // so the button shows on the 3rd, 6th and later multiples of 3.
        return (GetRateDialogDisplayNum() % 3 == 0);
    }
}
