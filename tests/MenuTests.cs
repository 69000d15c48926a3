/*
 * Drives the splash and menu screens end to end through the HostTest base. Each test starts the
 * host, moves time and invokes UI methods with scripted Run commands ("wait", "call", "type",
 * "toggle", "key"). It then checks saved preferences, object activity, texts, fills and the logged
 * Output. Preferences persist across host.Start calls unless deleteAllWhenStart is set, and later
 * steps in several tests rely on that. Nine of the twelve tests begin with ToMenus. Two of them
 * switch host.adMode to live mode and call ToMenus again to reach the no-video message.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void FirstLaunchSeedsTheSaveOnceAndDeleteAllStartsOver()
    {
        // The first start on empty preferences seeds the defaults checked below: 100 cash, an
        // unset name flag (0), guns 0 to 5 stored as 3, gun 6 as 0, and selected gun 3.
        host.Start();
        Assert.Equal(100, Pref("Cash"));
        Assert.Equal("Your Name", PlayerPrefsManager.GetPlayerName());
        Assert.Equal(0, Pref("IsPlayerNameSet"));
        Assert.All(Enumerable.Range(0, 6), i => Assert.Equal(3, PlayerPrefsManager.GetUnlockPlayer(i)));
        Assert.Equal(0, PlayerPrefsManager.GetUnlockPlayer(6));
        Assert.Equal(3, PlayerPrefsManager.GetCurrentlySelectedPlayer());
        Assert.Equal(new[] { 3, 3, 1, 1, 3, 3 }, new[] { Pref("AmbientSound"), Pref("AmbientMusic"), Pref("LevelsOfStoryOne"), Pref("LevelsOfStoryTwo"), Pref("Sensitivity"), Pref("HaveIAP") });
        Assert.True(Active("NoAdsButton"));

        // SetCash adds to the stored total rather than overwriting it, so 100 + 50 gives the 150
        // asserted after the restart.
        PlayerPrefsManager.SetCash(50);
        // A second start with a save present does not reseed, which is why the cash stays at 150
        // instead of returning to 100.
        host.Start();
        Assert.Equal(150, Pref("Cash"));

        // With deleteAllWhenStart the save is wiped first, so seeding runs again and cash is back
        // to 100.
        host.deleteAllWhenStart = true;
        host.Start();
        Assert.Equal(100, Pref("Cash"));
    }

    [Fact]
    public void ConsentGatesLoadingAndMakesTheAdObjectsOnce()
    {
        // Without a saved consent choice, five seconds pass without loading and the scene is still
        // Splash.
        host.Start();
        Run("wait 5");
        Assert.True(Active("GDPRPanel"));
        Assert.False(Active("Loading"));
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);

        // Choosing less relevant ads stores GDPRValue 1 and IsGDPRSet 3, swaps the consent panel
        // for the loading screen and creates exactly one of each ad and services object.
        Run("call Splash.SeeLessReleventAds");
        Assert.Equal(new[] { 1, 3 }, new[] { Pref("GDPRValue"), Pref("IsGDPRSet") });
        Assert.False(Active("GDPRPanel"));
        Assert.True(Active("Loading"));
        Assert.Equal(1, Count<AdsManager>());
        Assert.Equal(1, Count<ChartboostSDK.Chartboost>());
        Assert.Equal(1, Count<PlayServices>());
        // At 3.1 s the radial is only partly filled and the percentage text ends in " %". By 3.6 s
        // the Menus scene is active.
        Run("wait 3.1");
        Assert.InRange(Fill("Canvas/Loading/Radial"), 0.05f, 0.8f);
        Assert.EndsWith(" %", Text("Canvas/Loading/Percent"));
        Run("wait 0.5");
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
        // The ads manager count is still 1 after the scene change, so the object survives loading
        // without being duplicated.
        Assert.Equal(1, Count<AdsManager>());
        Assert.True(PlayServices.instance);

        // Consent saved: straight on. A bought no-ads choice also makes the ad objects once.
        host.Start();
        Assert.False(Active("GDPRPanel"));
        Assert.True(Active("Loading"));
        // The failed in-app button only shows its message. The purchase callback is then invoked
        // directly on the Splash component.
        Run("call Splash.InappFailedButton");
        Assert.Equal("Sorry! In App failed", Text("InfoText"));
        host.Get<Splash>().YesNoAdsPurchased();
        Assert.Equal(1, Count<AdsManager>());
        // Even after a purchase callback, the loading still ends in Menus within four seconds.
        Run("wait 4");
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MainMenuShowsTheSaveReportsToPlayServicesAndOpensLinks()
    {
        // No kills yet: no achievement is reported.
        ToMenus();
        Run("call MainMenu.ShowAchievements");
        Assert.DoesNotContain("achievement_kill", Output);

        // With 25 kills saved, the restart reaches Menus without another consent step because the
        // earlier choice persists.
        PlayerPrefsManager.SetEnemyKilled(25);
        host.Start();
        Run("wait 4");
        // The top bar shows the seeded cash and default name, and the name dialog opens because
        // the name flag is still unset.
        Assert.Equal("100", Text("TopBar/Cash"));
        Assert.Equal("Your Name", Text("TopBar/Name"));
        Assert.True(Active("NameDialog"));
        Assert.True(Active("MainMenu/NoAdsButton"));

        // 25 kills pass the 20-kill threshold, so that achievement reports 100%, while the 50-kill
        // one is not reported at all.
        Run("call MainMenu.ShowAchievements", "call MainMenu.ShowLeaderboard");
        Assert.Contains("achievement_kill_20: 100%", Output);
        Assert.DoesNotContain("achievement_kill_50", Output);
        Assert.Contains("leaderboard_max_score: 100", Output);
        Assert.Contains("leaderboard_enemy_kill: 25", Output);

        // Each link button logs an OpenURL line. The Promotion argument becomes the store details
        // id, and OpenURL passes its address through unchanged.
        Run("call MainMenu.RateUs", "call MainMenu.Promotion com.other.game", "call MainMenu.MoreGames",
            "call MainMenu.FaceBook", "call MainMenu.OpenURL https://example.com/news");
        Assert.Contains("OpenURL: http://play.google.com/store/apps/details?id=com.example.shooter", Output);
        Assert.Contains("details?id=com.other.game", Output);
        Assert.Contains("developer?id=", Output);
        Assert.Contains("facebook.com", Output);
        Assert.Contains("OpenURL: https://example.com/news", Output);

        Run("call MainMenu.ToggleObject MainMenu/NoAdsPanel");
        Assert.True(Active("MainMenu/NoAdsPanel"));
        // Opening the rate screen starts on the like step, not the rate step.
        Run("call MainMenu.ToggleObject RateUsScreen");
        Assert.True(Active("LikeScreen"));
        Assert.False(Active("RateScreen"));
        // Rating stores RateGame 3 and closes the whole rate screen.
        Run("call RateUs.RateUsButton");
        Assert.Equal(3, Pref("RateGame"));
        Assert.False(Active("RateUsScreen"));

        // Escape on the main menu requests that the application quit.
        Run("key Escape");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void NameEntryTypesThePromptAndSavesANonEmptyName()
    {
        ToMenus();
        // After 0.4 s the prompt is only partly typed, as a proper prefix of the full sentence,
        // and the OK button is still hidden.
        Run("wait 0.4");
        string typed = Text("Prompt");
        Assert.True(typed.Length > 0 && typed.Length < 22 && "Enter your name......!".StartsWith(typed));
        Assert.False(Active("OkButton"));
        // Two seconds later typing has finished and the input field and OK button appear.
        Run("wait 2");
        Assert.Equal("Enter your name......!", Text("Prompt"));
        Assert.True(Active("NameInput") && Active("OkButton"));

        // Saving an empty name shows the Required marker, keeps the dialog open and logs a
        // vibration.
        Run("call NameManager.SetName");
        Assert.True(Active("Required"));
        Assert.True(Active("NameDialog"));
        Assert.Contains("Vibrate", Output);

        // A non-empty name is saved, the name flag becomes 3 and the dialog closes.
        Run("type NameInput Bob", "call NameManager.SetName");
        Assert.Equal("Bob", PlayerPrefsManager.GetPlayerName());
        Assert.Equal(3, Pref("IsPlayerNameSet"));
        Assert.False(Active("NameDialog"));
        // Reopening the main menu refreshes the top bar with the new name. The dialog stays closed
        // because the flag is now set.
        Run("call OnOffManager.SetFasle MainMenu", "call OnOffManager.SetActive MainMenu");
        Assert.Equal("Bob", Text("TopBar/Name"));
        Assert.False(Active("NameDialog"));
    }

    [Fact]
    public void SettingsShowAndSaveSoundMusicColourQualityAndResolution()
    {
        host.Start();
        // The values are written after Start but before the consent call, so the settings panel
        // reads them when it is opened.
        PlayerPrefsManager.SetAmbientMusic(0);
        PlayerPrefsManager.SetAmbientColor(3);
        PlayerPrefsManager.SetResolution(720);
        PlayerPrefsManager.SetQuality(5);
        Run("call Splash.SeeReleventAds", "wait 4", "call OnOffManager.SetActive SettingsPanel");
        // Sound is on from the seed, and music 0 turns its toggle and MusicAudio off. Colour 3
        // turns Color on with a black background at 0.6 alpha, resolution 720 maps to
        // MidResolution, and quality 5 maps to HighQuality.
        Assert.True(host.Find("Sound").GetComponent<Toggle>().isOn);
        Assert.False(host.Find("Music").GetComponent<Toggle>().isOn);
        Assert.True(host.Find("Color").GetComponent<Toggle>().isOn);
        Assert.True(host.Find("MidResolution").GetComponent<Toggle>().isOn);
        Assert.True(host.Find("HighQuality").GetComponent<Toggle>().isOn);
        Assert.False(Active("MusicAudio"));
        Assert.Equal(new Color(0, 0, 0, 0.6f), host.Find("SettingsPanel/Background").GetComponent<Image>().color);

        // Flipping each toggle saves the opposite value: sound 0, music 3, colour 0, low quality
        // 0, high resolution 1080. Quality 0 is also applied to QualitySettings.
        Run("toggle Sound", "toggle Music", "toggle Color", "toggle LowQuality", "toggle HighResolution");
        Assert.Equal(new[] { 0, 3, 0, 0, 1080 }, new[] { Pref("AmbientSound"), Pref("AmbientMusic"), Pref("AmbientColor"), Pref("Quality"), Pref("Resolution") });
        // Turning sound off disables ButtonAudio, while turning music on enables MusicAudio.
        Assert.False(Active("ButtonAudio"));
        Assert.True(Active("MusicAudio"));
        Assert.Equal(0, QualitySettings.GetQualityLevel());

        // Opened again, only the saved quality and the saved resolution show on.
        Run("call OnOffManager.SetFasle SettingsPanel", "call OnOffManager.SetActive SettingsPanel");
        string[] toggles = { "LowQuality", "MidQuality", "HighQuality", "LowResolution", "MidResolution", "HighResolution" };
        Assert.Equal(new[] { "LowQuality", "HighResolution" }, toggles.Where(t => host.Find(t).GetComponent<Toggle>().isOn));
    }

    [Fact]
    public void GunScreenBrowsesBuysAndSelects()
    {
        ToMenus();
        // The gun screen replaces the main menu and opens on the seeded selection, Gun3. That gun
        // is unlocked, so no lock, purchase button or price tag shows.
        Run("call MainMenu.CharacterSelection");
        Assert.True(Active("GunScreen") && !Active("MainMenu"));
        Assert.True(Active("Gun3") && Active("GunInfo3") && Active("SelectButton"));
        Assert.False(Active("Lock") || Active("PurchaseButton") || Active("PriceTag"));
        Assert.Equal(0.8f, Fill("Damage"), 3);

        string tip = Text("Tip");
        // Five steps forward land on Gun7, which is locked, priced 500 and shown with a different
        // tip.
        Run("call CharacterSelection.NextCharacter", "call CharacterSelection.NextCharacter", "call CharacterSelection.NextCharacter", "call CharacterSelection.NextCharacter", "call CharacterSelection.NextCharacter");
        Assert.True(Active("Gun7") && !Active("Gun3") && Active("Lock") && Active("PurchaseButton"));
        Assert.Equal("500", Text("Price"));
        Assert.NotEqual(tip, Text("Tip"));
        // Stepping back from index 0 shows Gun0, whose ammo bar is half full.
        Run("call CharacterSelection.SelectCharacterByIndex 0", "call CharacterSelection.PreviousCharacter");
        Assert.True(Active("Gun0"));
        Assert.Equal(0.5f, Fill("Ammo"), 3);

        // With 100 cash the buy fails, showing NeedCash and logging a vibration.
        Run("call CharacterSelection.SelectCharacterByIndex 6", "call CharacterSelection.BuyCharacter");
        Assert.True(Active("NeedCash"));
        Assert.Contains("Vibrate", Output);
        // The reward adds 100, giving 200. The purchase then leaves 50, so this gun cost 150.
        Run("call CharacterSelection.GetFreeCoins");
        Assert.Equal("You received coins", Text("InfoText"));
        Assert.False(Active("NeedCash"));
        Run("call CharacterSelection.BuyCharacter");
        Assert.Equal(3, PlayerPrefsManager.GetUnlockPlayer(6));
        Assert.Equal("50", Text("TopBar/Cash"));
        Assert.False(Active("Lock"));

        Assert.True(Active("GunScreen/NoAdsButton") && Active("UnlockAllButton"));
        Run("call CharacterSelection.InappFailedCharacterButton");
        Assert.Equal("Sorry! In App failed", Text("InfoText"));
        // Selecting saves index 6 as the current gun and returns to the main menu.
        Run("call CharacterSelection.SelectCharacter");
        Assert.Equal(6, PlayerPrefsManager.GetCurrentlySelectedPlayer());
        Assert.True(Active("MainMenu") && !Active("GunScreen"));
    }

    [Fact]
    public void GunScreenRewardFallsBackToAdMobAndBackButtonRotatesAds()
    {
        ToMenus();
        // Three back presses between them show a Unity ad, an interstitial and a Chartboost
        // interstitial.
        Run("call MainMenu.CharacterSelection", "call CharacterSelection.AdsOnBackButton", "call CharacterSelection.AdsOnBackButton", "call CharacterSelection.AdsOnBackButton");
        Assert.Contains("Unity ad shown", Output);
        Assert.Contains("Interstitial shown", Output);
        Assert.Contains("Chartboost interstitial shown", Output);

        // With the Unity ad not ready, the reward still arrives through the fallback after 0.1 s,
        // taking cash from 100 to 200.
        Advertisement.ready = false;
        Run("call CharacterSelection.GetFreeCoins", "wait 0.1");
        Assert.Equal(200, Pref("Cash"));
        Assert.Equal("200", Text("TopBar/Cash"));

        // Once ads are bought, a back press logs nothing containing "shown".
        PlayerPrefsManager.SetAdsPurchased(3);
        int before = Output.Length;
        Run("call CharacterSelection.AdsOnBackButton");
        Assert.DoesNotContain("shown", Output.Substring(before));
    }

    [Fact]
    public void LevelSelectionPagesLocksAndLoadsTheChosenLevel()
    {
        ToMenus();
        // Map 2 sets the desert picture and title and saves the map choice.
        Run("call OnOffManager.SetActive LevelScreen", "call LevelSelect.SetMap 2");
        Assert.Equal("Desert", host.Find("MapImage").GetComponent<Image>().sprite.name);
        Assert.Equal("Story Two: The Desert", Text("MapText"));
        Assert.Equal(2, PlayerPrefsManager.GetMap());

        // Page one lists levels 1 to 10 and hides the previous button. Next moves to 11, and
        // previous returns to the first page.
        Run("call OnOffManager.SetActive LevelsPage");
        Assert.Equal("1", Text("Level1"));
        Assert.Equal("10", Text("Level10"));
        Assert.False(Active("PreviousButton"));
        Run("call LevelSelect.NextButton");
        Assert.Equal("11", Text("Level1"));
        Assert.True(Active("PreviousButton"));
        Run("call LevelSelect.PreviousButton");
        Assert.Equal("1", Text("Level1"));
        Assert.Equal("10", Text("Level10"));

        // With level 3 reached, level 4 shows its lock and is not clickable, yet still shows its
        // number.
        PlayerPrefsManager.SetLevelsOfStory_One(3);
        Run("call LevelSelect.CheckLocks");
        Assert.False(Active("Level3/Lock"));
        Assert.True(Active("Level4/Lock"));
        Assert.False(host.Find("Level4").GetComponent<Button>().interactable);
        Assert.Equal("4", Text("Level4/Number"));

        // The second page of map 2 loads its own levels.
        Run("call LevelSelect.NextButton", "call LevelSelect.LoadLevel 2");
        // Page two starts at 11, so button 2 saves level 12.
        Assert.Equal(12, PlayerPrefsManager.GetCurrentLevelOfStoryTwo());
        Assert.True(Active("LevelScreen/Loading"));
        // The loading radial is partway after 0.1 s, and the story-two scene is active by 0.3 s.
        Run("wait 0.1");
        Assert.InRange(Fill("LevelScreen/Loading/Radial"), 0.05f, 0.9f);
        Run("wait 0.2");
        Assert.Equal("StoryTwo_Levels", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelSelectionRewardsRotatesAdsAndRestartsPagesAfterAMapChange()
    {
        ToMenus();
        // The level-screen reward adds 100 to the seeded 100 and shows the received message.
        Run("call OnOffManager.SetActive LevelScreen", "call LevelSelect.SetMap 1", "call OnOffManager.SetActive LevelsPage",
            "call LevelSelect.GetFreeCoins");
        Assert.Equal(200, Pref("Cash"));
        Assert.Equal("You received coins", Text("InfoText"));

        // The page survives closing and reopening the levels page.
        Run("call LevelSelect.NextButton", "call OnOffManager.SetFasle LevelsPage", "call OnOffManager.SetActive LevelsPage");
        Assert.Equal("11", Text("Level1"));
        // Changing the map resets the page to the first.
        Run("call OnOffManager.SetFasle LevelsPage", "call LevelSelect.SetMap 2", "call OnOffManager.SetActive LevelsPage");
        Assert.Equal("1", Text("Level1"));

        Run("call LevelSelect.AdsOnBackButton", "call LevelSelect.AdsOnBackButton", "call LevelSelect.AdsOnBackButton");
        Assert.Contains("Unity ad shown", Output);
        Assert.Contains("Chartboost interstitial shown", Output);

        // In live mode with no ready Unity video, the reward shows the no-video message instead.
        host.adMode = AdsManager.AdMode.LiveMode;
        ToMenus();
        Advertisement.ready = false;
        Run("call OnOffManager.SetActive LevelScreen", "call LevelSelect.GetFreeCoins");
        Assert.Equal("No video found! Try again later.", Text("InfoText"));
    }

    [Fact]
    public void FreeCoinsOnTheMainMenuComeFromEachAdNetwork()
    {
        ToMenus();
        // A ready Unity ad pays at once (100 to 200). Without it, the fallback pays after 0.1 s
        // (300), and a direct Chartboost reward adds another 100 (400).
        Run("call MainMenu.GetFreeCoins");
        Assert.Equal("You received coins", Text("InfoText"));
        Assert.Equal("200", Text("TopBar/Cash"));
        Advertisement.ready = false;
        Run("call MainMenu.GetFreeCoins", "wait 0.1");
        Assert.Equal(300, Pref("Cash"));
        Run("call AdsManager.ShowChartboostRewardedVideo 5");
        Assert.Equal(400, Pref("Cash"));
        Assert.Equal("400", Text("TopBar/Cash"));

        // In live mode the no-video message shows and the cash stays at 400.
        host.adMode = AdsManager.AdMode.LiveMode;
        ToMenus();
        Run("call MainMenu.GetFreeCoins");
        Assert.Equal("No video found! Try again later.", Text("InfoText"));
        Assert.Equal(400, Pref("Cash"));
    }

    [Fact]
    public void InfoDialogHidesItsRegisteredScreensOnce()
    {
        ToMenus();
        // The panel passed to ShowInformation is registered to be hidden along with the dialog.
        Run("call InfoDialoge.ShowInformation Hello MainMenu/NoAdsPanel", "call MainMenu.ToggleObject MainMenu/NoAdsPanel");
        Assert.True(Active("InfoPanel") && Active("MainMenu/NoAdsPanel"));
        Assert.Equal("Hello", Text("InfoText"));
        Run("call InfoDialoge.HideDialoges");
        Assert.False(Active("InfoPanel") || Active("MainMenu/NoAdsPanel"));
        // The registration is used up by the first hide, so a reopened panel stays visible after
        // the second.
        Run("call MainMenu.ToggleObject MainMenu/NoAdsPanel", "call InfoDialoge.HideDialoges");
        Assert.True(Active("MainMenu/NoAdsPanel"));
    }

    [Fact]
    public void MenuHelpersSwitchFlickerAndStyle()
    {
        ToMenus();
        // HideThis deactivates the object itself, not just its children.
        Run("call OnOffManager.SetActive NeedCash");
        Assert.True(host.Find("NeedCash").activeSelf);
        Run("call HideGameobject.HideThis");
        Assert.False(host.Find("NeedCash").activeSelf);
        Run("call OnOffManager.SetActive LevelScreen");
        // Clicked swaps between the first-episode view with its level list and the view with all
        // three episodes.
        Assert.True(Active("Episode1") && !Active("Episode2") && !Active("Episode3") && Active("EpisodeLevels"));
        Run("call LevelOnOff.Clicked");
        Assert.True(Active("Episode1") && Active("Episode2") && Active("Episode3") && !Active("EpisodeLevels"));
        Run("call LevelOnOff.Clicked");
        Assert.True(Active("Episode1") && !Active("Episode2") && !Active("Episode3") && Active("EpisodeLevels"));
        Assert.Equal("Menu Font", host.Find("TopBar/Name").GetComponent<Text>().font.name);

        Image glow = host.Find("Glow").GetComponent<Image>();
        bool seenOff = false;
        host.Start();
        // Over 40 steps of 0.02 s the glow turns off at least once, and it is back on at the end.
        Run("call Splash.SeeReleventAds", "wait 3.5");
        glow = host.Find("Glow").GetComponent<Image>();
        for (int i = 0; i < 40; i++) { Run("wait 0.02"); seenOff |= !glow.enabled; }
        Assert.True(seenOff);
        Assert.True(glow.enabled);
    }
}
