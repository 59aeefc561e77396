/*
 * Static store of game progress in PlayerPrefs: record, play count, coins, selected theme id and
 * per-theme ownership flags. It also holds the constants for the ad, rate and reward rules. Each
 * getter returns 0, or not owned, when nothing has been saved yet.
 */
using UnityEngine;

public static class Setting
{
    private const string KeyRecord = "Setting_KeyRecord";
    private const string KeyPlayCount = "Setting_KeyPlayCount";
    private const string KeyCoin = "Setting_KeyCoin";
    private const string KeyThemeId = "Setting_KeyThemeId";
    private const string KeyBoughtThemeIdPrefix = "Setting_KeyBoughtThemeId";

    public const string PackageName = "com.evbedex.melteria.merge.shoot.block.puzzle2048";
    /// <summary>
    /// Used as a strict threshold: ads start once the play count exceeds 3, that is, from a count
    /// of 4.
    /// </summary>
    public const int PlayCountToShowAds = 3;
    /// <summary>
    /// Used as a modulus on the play count by the game-over screen.
    /// </summary>
    public const int PlayCountToRate = 10;
    public const int CoinByRewardedAds = 25;

    /* get/set */
    public static int GetRecord()
    {
        return PlayerPrefs.GetInt(KeyRecord, 0);
    }

    public static void SetRecord(int val)
    {
        PlayerPrefs.SetInt(KeyRecord, val);
    }

    public static void SetPlayCount(int value)
    {
        PlayerPrefs.SetInt(KeyPlayCount, value);
    }

    public static int GetPlayCount()
    {
        return PlayerPrefs.GetInt(KeyPlayCount, 0);
    }

    public static void SetCoin(int value)
    {
        PlayerPrefs.SetInt(KeyCoin, value);
    }

    public static int GetCoin()
    {
        return PlayerPrefs.GetInt(KeyCoin, 0);
    }

    public static void SetThemeId(int value)
    {
        PlayerPrefs.SetInt(KeyThemeId, value);
    }

    public static int GetThemeId()
    {
        return PlayerPrefs.GetInt(KeyThemeId, 0);
    }

    /* method */
    public static void IncreasePlayCount()
    {
        SetPlayCount(GetPlayCount() + 1);
    }

    public static bool IsEnoughPlayToShowAds()
    {
        return (GetPlayCount() > PlayCountToShowAds);
    }

    /// <summary>
    /// Read-modify-write on the saved coins; the default adds 1.
    /// </summary>
    public static void IncreaseCoin(int val = 1)
    {
        SetCoin(GetCoin() + val);
    }

    public static void SetBoughtThemeId(int themeId, bool didBought)
    {
        PlayerPrefs.SetInt(GetBoughtThemeIdKey(themeId), didBought? 1: 0);
    }

    public static bool IsBoughtThemeId(int themeId)
    {
        // Theme 0 always counts as owned, so the default theme needs no purchase.
        return (themeId == 0 || (PlayerPrefs.GetInt(GetBoughtThemeIdKey(themeId), 0) > 0));
    }

    private static string GetBoughtThemeIdKey(int themeId)
    {
        // For example, theme 3 gives "Setting_KeyBoughtThemeId_3".
        return KeyBoughtThemeIdPrefix + "_" + themeId;
    }
}
