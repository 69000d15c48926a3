/*
 * Wraps PlayerPrefs with one static getter and setter per key, so callers use method names instead
 * of key strings. Most setters overwrite; SetCash and SetEnemyKilled add to the stored total and
 * DeductCash subtracts, each by reading the current value first. No method here calls
 * PlayerPrefs.Save, so values persist only when the caller saves; Program.Main does so once, after
 * the host has run. Renaming a key string makes previously stored values read as unset.
 */
using UnityEngine;

/// <summary>
/// Every saved value of the game, each under its own PlayerPrefs key. An unset value reads 0, or an
/// empty string. Flags use 3 for true.
/// </summary>
public static class PlayerPrefsManager
{
    /// <summary>
    /// Clears every PlayerPrefs key, not only the ones named in this class; afterwards every getter
    /// here returns 0 or an empty string, as on a first run.
    /// </summary>
    public static void DeleteAllData()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Unset, this reads 0, so a fresh install can be told apart until a caller stores another
    /// value.
    /// </summary>
    public static int GetFirstRun() { return PlayerPrefs.GetInt("FirstRun"); }
    public static void SetFirstRun(int value) { PlayerPrefs.SetInt("FirstRun", value); }

    public static int GetAmbientSound() { return PlayerPrefs.GetInt("AmbientSound"); }
    public static void SetAmbientSound(int value) { PlayerPrefs.SetInt("AmbientSound", value); }

    public static int GetAmbientMusic() { return PlayerPrefs.GetInt("AmbientMusic"); }
    public static void SetAmbientMusic(int value) { PlayerPrefs.SetInt("AmbientMusic", value); }

    public static int GetAmbientColor() { return PlayerPrefs.GetInt("AmbientColor"); }
    public static void SetAmbientColor(int value) { PlayerPrefs.SetInt("AmbientColor", value); }

    public static int GetQuality() { return PlayerPrefs.GetInt("Quality"); }
    public static void SetQuality(int value) { PlayerPrefs.SetInt("Quality", value); }

    public static int GetResolution() { return PlayerPrefs.GetInt("Resolution"); }
    public static void SetResolution(int value) { PlayerPrefs.SetInt("Resolution", value); }

    public static void SetSensitivity(int value) { PlayerPrefs.SetInt("Sensitivity", value); }

    public static string GetPlayerName() { return PlayerPrefs.GetString("PlayerName"); }
    public static void SetPlayerName(string value) { PlayerPrefs.SetString("PlayerName", value); }

    public static int GetIsPlayerNameSet() { return PlayerPrefs.GetInt("IsPlayerNameSet"); }
    public static void SetIsPlayerNameSet(int value) { PlayerPrefs.SetInt("IsPlayerNameSet", value); }

    /// <summary>
    /// GDPRValue and IsGDPRSet are separate keys: setting the value does not mark it as set, and
    /// the flag must be written on its own.
    /// </summary>
    public static void SetGDPRValue(int value) { PlayerPrefs.SetInt("GDPRValue", value); }
    public static int GetIsGDPRSet() { return PlayerPrefs.GetInt("IsGDPRSet"); }
    public static void SetIsGDPRSet(int value) { PlayerPrefs.SetInt("IsGDPRSet", value); }

    public static int GetHaveIAP() { return PlayerPrefs.GetInt("HaveIAP"); }
    public static void SetHaveIAP(int value) { PlayerPrefs.SetInt("HaveIAP", value); }

    /// <summary>
    /// The "ShowAds" value that the interstitial rotations read straight from PlayerPrefs.
    /// </summary>
    public static int GetAdsPurchased() { return PlayerPrefs.GetInt("ShowAds"); }
    /// <summary>
    /// Writes the same "ShowAds" key that GetAdsPurchased reads, although the method names differ
    /// from the key.
    /// </summary>
    public static void SetAdsPurchased(int value) { PlayerPrefs.SetInt("ShowAds", value); }

    public static int GetUnlockAllCharacters() { return PlayerPrefs.GetInt("UnlockAllCharacters"); }
    public static void SetUnlockAllCharacters(int value) { PlayerPrefs.SetInt("UnlockAllCharacters", value); }

    public static int GetUnlockAllLevels() { return PlayerPrefs.GetInt("UnlockAllLevels"); }
    public static void SetUnlockAllLevels(int value) { PlayerPrefs.SetInt("UnlockAllLevels", value); }

    public static int GetRateGame() { return PlayerPrefs.GetInt("RateGame"); }
    public static void SetRateGame(int value) { PlayerPrefs.SetInt("RateGame", value); }

    /// <summary>
    /// Reads 0 until the first SetCash, so the first reward starts from zero.
    /// </summary>
    public static int GetCash() { return PlayerPrefs.GetInt("Cash"); }

    /// <summary>
    /// Adds c to the saved cash: rewards and level earnings add up.
    /// </summary>
    public static void SetCash(int c) { PlayerPrefs.SetInt("Cash", GetCash() + c); }

    /// <summary>
    /// Subtracts without a lower bound: with 30 saved, DeductCash(50) stores -20.
    /// </summary>
    public static void DeductCash(int c) { PlayerPrefs.SetInt("Cash", GetCash() - c); }

    /// <summary>
    /// Unset, this reads 0, so the first SetEnemyKilled(1) stores 1.
    /// </summary>
    public static int GetEnemyKilled() { return PlayerPrefs.GetInt("EnemyKilled"); }

    /// <summary>
    /// Adds n kills to the saved total.
    /// </summary>
    public static void SetEnemyKilled(int n) { PlayerPrefs.SetInt("EnemyKilled", GetEnemyKilled() + n); }

    /// <summary>
    /// Each index has its own key, built by appending the number: index 2 uses "UnlockPlayer2".
    /// Unset indices read 0.
    /// </summary>
    public static int GetUnlockPlayer(int index) { return PlayerPrefs.GetInt("UnlockPlayer" + index); }
    public static void SetUnlockPlayer(int index, int value) { PlayerPrefs.SetInt("UnlockPlayer" + index, value); }

    /// <summary>
    /// SpawnController uses this value directly as an index into its players array; unset, it reads
    /// 0 and selects the first prefab.
    /// </summary>
    public static int GetCurrentlySelectedPlayer() { return PlayerPrefs.GetInt("SelectedPlayer"); }
    public static void SetCurrentlySelectedPlayer(int index) { PlayerPrefs.SetInt("SelectedPlayer", index); }

    /// <summary>
    /// The chosen story map, 1-based.
    /// </summary>
    public static int GetMap() { return PlayerPrefs.GetInt("Map"); }
    /// <summary>
    /// Stored as given, without a range check; unset, it reads 0.
    /// </summary>
    public static void SetMap(int value) { PlayerPrefs.SetInt("Map", value); }

    /// <summary>
    /// Each story has a LevelsOfStory key and a CurrentLevelOfStory key. They are written
    /// independently, so updating one leaves the other unchanged.
    /// </summary>
    public static int GetLevelsOfStory_One() { return PlayerPrefs.GetInt("LevelsOfStoryOne"); }
    public static void SetLevelsOfStory_One(int value) { PlayerPrefs.SetInt("LevelsOfStoryOne", value); }

    public static int GetLevelsOfStory_Two() { return PlayerPrefs.GetInt("LevelsOfStoryTwo"); }
    public static void SetLevelsOfStory_Two(int value) { PlayerPrefs.SetInt("LevelsOfStoryTwo", value); }

    public static int GetCurrentLevelOfStoryOne() { return PlayerPrefs.GetInt("CurrentLevelOfStoryOne"); }
    public static void SetCurrentLevelOfStoryOne(int value) { PlayerPrefs.SetInt("CurrentLevelOfStoryOne", value); }

    public static int GetCurrentLevelOfStoryTwo() { return PlayerPrefs.GetInt("CurrentLevelOfStoryTwo"); }
    public static void SetCurrentLevelOfStoryTwo(int value) { PlayerPrefs.SetInt("CurrentLevelOfStoryTwo", value); }
}
