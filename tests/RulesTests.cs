/*
 * Checks PlayerPrefsManager and MathUtilities directly, without the test host. Cash and kill
 * setters add to stored totals, and the map is stored as one value. Back-button ad rotations stop
 * early once ads are bought. The easing curves reach both ends of their range.
 */
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void CashAndKillsAddUpAndTheMapAndShowAdsAreOneValueEach()
    {
        // The save is cleared first, so the totals start at zero: 100 + 140 − 90 = 150.
        PlayerPrefs.DeleteAll();
        PlayerPrefsManager.SetCash(100);
        PlayerPrefsManager.SetCash(140);
        PlayerPrefsManager.DeductCash(90);
        Assert.Equal(150, PlayerPrefsManager.GetCash());
        // Kills add up the same way: 1 + 1 = 2.
        PlayerPrefsManager.SetEnemyKilled(1);
        PlayerPrefsManager.SetEnemyKilled(1);
        Assert.Equal(2, PlayerPrefsManager.GetEnemyKilled());
        PlayerPrefsManager.SetMap(2);
        Assert.Equal(2, PlayerPrefsManager.GetMap());

        // The back-button rotations read "ShowAds" straight from PlayerPrefs: with ads bought they
        // stop before reaching the (here absent) ads manager.
        AdsManager.instance = null;
        PlayerPrefsManager.SetAdsPurchased(3);
        new LevelSelect().AdsOnBackButton();
        new CharacterSelection().AdsOnBackButton();
        PlayerPrefsManager.SetAdsPurchased(0);
        // With ads not bought, the rotation reaches the null ads manager and throws.
        Assert.Throws<System.NullReferenceException>(() => new LevelSelect().AdsOnBackButton());
    }

    [Fact]
    public void EasingCurvesMeetTheirEndsAndBendAsNamed()
    {
        // At t = 0.5, Sinerp lies above the straight line, Coserp lies below it, and CoSinLerp
        // meets the midpoint of 10 and 20.
        Assert.Equal(0.7071f, MathUtilities.Sinerp(0, 1, 0.5f), 3);
        Assert.Equal(0.2929f, MathUtilities.Coserp(0, 1, 0.5f), 3);
        Assert.Equal(15f, MathUtilities.CoSinLerp(10, 20, 0.5f), 3);
        Assert.Equal(20f, MathUtilities.Sinerp(10, 20, 1), 3);
        Assert.Equal(20f, MathUtilities.Coserp(10, 20, 1), 3);
        Assert.Equal(10f, MathUtilities.CoSinLerp(10, 20, 0), 3);
    }
}
