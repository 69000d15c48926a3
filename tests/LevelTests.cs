/*
 * Plays the game's levels end to end through the host. Each test reaches a level with ToLevel,
 * then drives it with text commands such as "wait" and "call Type.Method arg". It checks UI text,
 * active objects, saved PlayerPrefs, played sounds and the console lines that the ad code prints.
 * ToLevel calls host.Start again, but PlayerPrefs are cleared only in the HostTest constructor.
 * Values saved earlier in a test, such as unlocked levels, cash and ads purchased, therefore carry
 * into the later steps of the same test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : HostTest
{
    /// <summary>
    /// Filters only on the EnemyAdvanced component and not on activeSelf, so inactive enemies are
    /// counted too; the spawning test relies on that when it compares the total with the active
    /// ones.
    /// </summary>
    GameObject[] Enemies() { return Engine.SceneObjects().Where(g => g.GetComponent<EnemyAdvanced>() != null).ToArray(); }
    /// <summary>
    /// Name of the clip last played by the AudioSource on the GameStateManager's object; the
    /// null-conditional gives null when nothing has been played.
    /// </summary>
    string LastSound() { return GameStateManager.instance.GetComponent<AudioSource>().lastPlayed?.name; }

    [Fact]
    public void TheSavedLevelChoosesItsLevelObject()
    {
        ToLevel(1, 2);
        Run("wait 0.1");
        Assert.True(Active("Environment") && Active("Level3"));
        // The count over Level1 to Level6 makes sure that only one level object is active, not
        // merely that the right one is.
        Assert.Equal(1, Enumerable.Range(1, 6).Count(i => Active("Level" + i)));

        ToLevel(2, 7);
        Run("wait 0.1");
        Assert.True(Active("Level6") && !Active("Level3"));

        ToLevel(1, 0);
        LevelLoader loader = host.Get<LevelLoader>();
        // ToLevel returns before the level's Start runs, so these two fields still take effect:
        // Level4 shows instead of the Level1 that button 0 picks.
        loader.testingGame = true;
        loader.levelNumber = 4;
        Run("wait 0.1");
        Assert.True(Active("Level4") && !Active("Level1"));
    }

    [Fact]
    public void TheObjectiveShowsTheLevelAndItsCutSceneRules()
    {
        ToLevel(1, 0);
        Run("wait 0.1");
        Assert.Equal("Level Number : 1", Text("LevelNumber"));
        Assert.Equal("Difficulty : Noob", Text("Difficulty"));
        Assert.False(Active("SkipButton"));
        Run("wait 2.5");
        Assert.Equal("Clear the street of shooters.", Text("Objective"));

        ToLevel(1, 1);
        Run("wait 0.1");
        // This level opens with a cut scene, so neither the skip button nor the objective panel
        // shows at first; the skip button appears within 3 s, and SkipCutScene leads to the
        // objective 2.5 s later.
        Assert.False(Active("SkipButton") || Active("ObjectivePanel"));
        Run("wait 3");
        Assert.True(Active("SkipButton"));
        Run("call GameStateManager.SkipCutScene", "wait 2.5");
        Assert.Equal("Stop the zombies at the gate.", Text("Objective"));

        ToLevel(1, 2);
        Run("wait 4");
        Assert.False(Active("SkipButton"));
        // Unlike the previous level, waiting 4 s leaves the skip button hidden here; only
        // CutSceneCompleted shows it.
        Run("call GameStateManager.CutSceneCompleted");
        Assert.True(Active("SkipButton"));

        ToLevel(2, 4);
        Run("wait 0.1");
        Assert.Equal("Level Number : 5", Text("LevelNumber"));
        Assert.Equal("Difficulty : Very Easy", Text("Difficulty"));
        ToLevel(2, 9);
        Run("wait 0.1");
        Assert.Equal("Difficulty : Easy", Text("Difficulty"));
    }

    [Fact]
    public void OkSpawnsTheSavedGunAndStartsPlay()
    {
        ToLevel(1, 0);
        Run("wait 0.5", "call GameStateManager.OkButton", "wait 0.1");
        GameObject player = host.Find("Player3(Clone)");
        Assert.True(player.activeInHierarchy);
        Assert.Equal(0f, player.transform.position.x);
        Assert.Same(player.transform, host.Get<MapCanvasController>().playerTransform);
        Assert.All(Enemies(), e => Assert.Same(player, e.GetComponent<EnemyAdvanced>().player));
        Assert.All(Enemies(), e => Assert.Same(host.Find("PlayerCamera"), e.GetComponent<EnemyAdvanced>().playerCamera));
        Assert.True(Active("TimeBar") && Active("MiniMap") && Active("PauseButton") && Active("Gameplay") && Active("SwipePanel"));
        Assert.False(Active("ObjectiveScreen"));
        // The banner and ad checks read the lines that the ad code writes to the console, which
        // HostTest captures in Output.
        Assert.Contains("Banner shown", Output);
        Run("call HideGameobject.HideThis");
        Assert.False(Active("SwipePanel"));

        // Level 5 wraps over the three spawners to the second one; the third level has no time
        // limit, the second no minimap.
        ToLevel(1, 4);
        Run("wait 0.5", "call GameStateManager.OkButton", "wait 0.1");
        // The first level put the player at x = 0, the first spawner; level 5 wraps around to the
        // second spawner at x = 10.
        Assert.Equal(10f, host.Find("Player3(Clone)").transform.position.x);
        ToLevel(1, 2);
        Run("wait 0.5", "call GameStateManager.OkButton", "wait 0.1");
        Assert.False(Active("TimeBar"));
        ToLevel(1, 1);
        Run("wait 0.5", "call GameStateManager.OkButton", "wait 0.1");
        Assert.False(Active("MiniMap"));
    }

    [Fact]
    public void TheCountdownAlarmsAtTenSecondsAndFailsAtZero()
    {
        ToLevel(1, 4);
        Run("wait 0.5", "call GameStateManager.OkButton", "wait 1.1");
        // After 1.1 s of play the clock shows 00:18; 9 s later it is below the alarm mark of ten
        // seconds, and 10 s after that, 20.1 s in, it has run out and the fail screen shows.
        Assert.Equal("00:18", Text("Time"));
        Run("wait 9");
        Assert.Equal("Alarm", LastSound());
        Assert.False(Active("FailScreen"));
        Run("wait 10");
        Assert.Equal("Lose", LastSound());
        Assert.Equal("Time Over.", Text("TimesUp"));
        Assert.True(Active("FailScreen"));
        Assert.Equal("00:00", Text("Time"));

        // A timed level with a cut scene counts down from its own time too.
        ToLevel(1, 1);
        Run("wait 0.5", "call GameStateManager.OkButton", "wait 1");
        // StartsWith "01:2" accepts any reading from 01:20 to 01:29, so the check does not depend
        // on the exact frame timing.
        Assert.StartsWith("01:2", Text("Time"));
        Assert.False(Active("FailScreen"));
    }

    [Fact]
    public void EnemiesSpawnByProgressAndTheLastDeathCompletesTheLevel()
    {
        ToLevel(1, 3);
        Run("wait 0.1");
        Assert.Equal(4, Enemies().Length);
        Assert.Equal("4", Text("Alive"));
        // Health values are sorted before the comparison, so the spawn order doesn't matter: two
        // enemies have 50 health and two have 90.
        Assert.Equal(new[] { 50f, 50f, 90f, 90f }, Enemies().Select(e => e.GetComponent<EnemyAdvanced>().health).OrderBy(h => h));
        // Positions are compared through ToString, so they must match as printed rather than bit
        // for bit.
        Assert.Equal(new Vector3(-5, 0, 15).ToString(), host.Find("Zombie(Clone)").transform.position.ToString());

        ToLevel(1, 7);
        Run("wait 0.1");
        EnemyManager manager = EnemyManager.instance;
        // With the random seed fixed at 7 in HostTest, this level makes 12 to 15 enemies, all with
        // 70 health, and only maxEnemiesToShow of them are active at a time.
        Assert.InRange(Enemies().Length, 12, 15);
        Assert.All(Enemies(), e => Assert.Equal(70f, e.GetComponent<EnemyAdvanced>().health));
        Assert.Equal(manager.maxEnemiesToShow, Enemies().Count(e => e.activeSelf));

        ToLevel(1, 0);
        Run("wait 0.5", "call GameStateManager.OkButton", "call GameStateManager.SetEnemiesKilled", "call GameStateManager.ShowKillingText Headshot!");
        Run("call GameStateManager.CalculateCashForLevel 40");
        // SetEnemiesKilled moves one count from Alive to Killed in the HUD, but the scene objects
        // leave only through EnemyDeath. The first EnemyDeath leaves one of the two enemies and
        // saves EnemyKilled = 1, and the second opens the complete screen.
        Assert.Equal("1", Text("Alive"));
        Assert.Equal("1", Text("Killed"));
        Assert.Equal("Headshot!", Text("KillingInfo"));
        Run("call EnemyManager.EnemyDeath Shooter(Clone)");
        Assert.Single(Enemies());
        Assert.Equal(1, Pref("EnemyKilled"));
        Assert.False(Active("CompleteScreen"));
        Run("call EnemyManager.EnemyDeath Shooter(Clone)");
        Assert.True(Active("CompleteScreen"));
        // 100 for a plain completion, as in the next test, plus the 40 from CalculateCashForLevel
        // gives 140.
        Assert.Equal("Cash earned : 140", Text("EarnedCash"));
    }

    [Fact]
    public void CompletingALevelPaysOpensTheNextAndMovesOn()
    {
        ToLevel(1, 0);
        Run("wait 0.5", "call GameStateManager.OkButton", "call GameStateManager.LevelCompleted");
        Assert.Equal("Cash earned : 100", Text("EarnedCash"));
        // A fresh install holds 100 cash, so earning 100 saves 200; LevelsOfStoryOne rises from 1
        // to 2.
        Assert.Equal(200, Pref("Cash"));
        Assert.Equal(2, Pref("LevelsOfStoryOne"));
        Assert.False(Active("HUD/RateScreen"));
        Assert.Equal("Win", LastSound());
        Assert.True(Time.timeScale < 0.001f);
        Run("call MainMenu.ShowLeaderboard", "call GameStateManager.DoubleRewardVideo");
        // DoubleRewardVideo pays the 100 again: cash becomes 300 and the earned text shows 200.
        Assert.Equal(300, Pref("Cash"));
        Assert.Equal("Cash earned : 200", Text("EarnedCash"));
        Assert.Equal("Doubled the reward", Text("InfoText"));

        // Finishing an old level again opens nothing more; the second completion asks for a rating.
        Run("call GameStateManager.RetryButton", "wait 0.5", "call GameStateManager.OkButton", "call GameStateManager.LevelCompleted");
        Assert.Equal(2, Pref("LevelsOfStoryOne"));
        Assert.True(Active("HUD/RateScreen"));
        Assert.Contains("Unity ad shown", Output);

        Run("call GameStateManager.NextButton", "wait 0.1");
        // The saved current level is 1 while the HUD shows "Level Number : 2", so the saved value
        // counts from zero.
        Assert.Equal(1, PlayerPrefsManager.GetCurrentLevelOfStoryOne());
        Assert.Equal("Level Number : 2", Text("LevelNumber"));
        Assert.Contains("Interstitial shown", Output);
        Run("call GameStateManager.LevelsButton", "wait 0.1");
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
        Assert.Contains("Chartboost interstitial shown", Output);

        PlayerPrefsManager.SetAdsPurchased(3);
        ToLevel(1, 0);
        // Only the output written after this point is searched, because earlier steps in this test
        // already printed ad lines.
        int before = Output.Length;
        Run("call GameStateManager.MainMenuButton", "wait 0.1");
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("shown", Output.Substring(before));
    }

    [Fact]
    public void FailingWaitsFiveSecondsAndARespawnPlaysOn()
    {
        ToLevel(1, 0);
        Run("wait 0.5", "call GameStateManager.OkButton", "wait 5", "call GameStateManager.LevelFailed", "wait 2.5");
        Assert.True(Active("FailWait") && !Active("FailFinal"));
        // FailWait counts down for five seconds, so at 2.5 s the radial fill is about half; the
        // 0.4 to 0.6 range allows for frame steps, and it holds whether the fill grows or shrinks.
        Assert.InRange(Fill("WaitRadial"), 0.4f, 0.6f);
        Run("wait 2.6");
        Assert.True(Active("FailFinal") && !Active("FailWait"));
        Assert.True(Time.timeScale < 0.001f);

        ToLevel(1, 0);
        Run("wait 0.5", "call GameStateManager.OkButton", "wait 5", "call GameStateManager.LevelFailed");
        GameObject player = host.Find("Player3(Clone)");
        // Health is lowered to 10 so that the respawn's reset to 100 can be seen.
        player.GetComponent<HealthController>().health = 10;
        Run("call GameStateManager.WatchVideoForRespawn");
        Assert.False(Active("FailScreen"));
        Assert.Equal("Enemies can't see you for 5 seconds.", Text("Info"));
        Assert.True(Active("Explosion"));
        // Right after the video the enemies lose their player reference; 0.1 s later the player
        // stands at y = 2 with full health.
        Assert.All(Enemies(), e => Assert.Null(e.GetComponent<EnemyAdvanced>().player));
        Run("wait 0.1");
        Assert.Equal(2f, player.transform.position.y);
        Assert.True(player.activeSelf);
        Assert.Equal(100f, player.GetComponent<HealthController>().health);
        Assert.StartsWith("01:2", Text("Time"));
        Run("wait 2");
        Assert.False(Active("Explosion"));
        Run("wait 4");
        // At 6.1 s after the respawn, past the 5 s named in the info text, every enemy targets the
        // player again.
        Assert.All(Enemies(), e => Assert.Same(player, e.GetComponent<EnemyAdvanced>().player));

        Run("call GameStateManager.LevelFailed 2", "wait 1.9");
        // With an argument, LevelFailed delays the fail screen: it is still hidden at 1.9 s and
        // shown by 2.1 s.
        Assert.False(Active("FailScreen"));
        Run("wait 0.2");
        Assert.True(Active("FailWait"));
        Run("call AdsManager.ShowChartboostRewardedVideo 2");
        // Chartboost rewarded video 2 completes the level; the 3 in the ads test pays cash
        // instead.
        Assert.Equal("Level Completed !", Text("InfoText"));
        Assert.True(Active("CompleteScreen"));
    }

    [Fact]
    public void AVideoSkipsTheLevelFromUnityAdsOrAdMob()
    {
        ToLevel(1, 0);
        Run("wait 0.5", "call GameStateManager.OkButton", "call GameStateManager.SkipLevelWatchVideo");
        Assert.Equal("Level Completed !", Text("InfoText"));
        Assert.True(Active("CompleteScreen"));
        Assert.Equal(2, Pref("LevelsOfStoryOne"));

        ToLevel(1, 1);
        Advertisement.ready = false;
        Run("wait 0.5", "call GameStateManager.OkButton", "call GameStateManager.SkipLevelWatchVideo", "wait 0.1");
        Assert.True(Active("CompleteScreen"));
        // With Advertisement.ready false, the skip still completes the level after a frame, and
        // LevelsOfStoryOne goes on from 2, saved above, to 3.
        Assert.Equal(3, Pref("LevelsOfStoryOne"));
    }

    [Fact]
    public void PauseFreezesShowsAnAdAndItsTogglesSaveSettings()
    {
        ToLevel(1, 0);
        Run("wait 0.5", "call GameStateManager.OkButton", "call GameStateManager.PauseGame");
        Assert.True(Active("PauseScreen"));
        Assert.True(Time.timeScale < 0.001f);
        Assert.Contains("Interstitial shown", Output);
        Run("toggle Sound", "toggle Music", "toggle Color");
        // Toggling Sound and Music saves 0 for each and deactivates the ButtonAudio and MusicAudio
        // objects; Color saves 3.
        Assert.Equal(new[] { 0, 0, 3 }, new[] { Pref("AmbientSound"), Pref("AmbientMusic"), Pref("AmbientColor") });
        Assert.False(Active("ButtonAudio") || Active("MusicAudio"));
        Run("call GameStateManager.ResumeGame");
        Assert.False(Active("PauseScreen"));
        Assert.Equal(1f, Time.timeScale);
        Run("call GameStateManager.LevelCompleted 1", "wait 0.9");
        // LevelCompleted 1 waits one second before the complete screen: it is hidden at 0.9 s and
        // shown by 1.1 s.
        Assert.False(Active("CompleteScreen"));
        Run("wait 0.2");
        Assert.True(Active("CompleteScreen"));
    }

    [Fact]
    public void ThePoolBuffersHandsOutAndTakesBack()
    {
        ToLevel(1, 0);
        Run("wait 0.1");
        ObjectPool pool = host.Get<ObjectPool>();
        Transform container = host.Find("ObjectPool").transform;
        // The pool starts with 8 buffered objects under the ObjectPool container.
        Assert.Equal(8, container.childCount);
        GameObject bullet = pool.GetObjectForType("Bullet", false, new Vector3(1, 2, 3));
        Assert.True(bullet.activeSelf);
        Assert.Null(bullet.transform.parent);
        Assert.Equal(3f, bullet.transform.position.z);
        Run("wait 0.3");
        // After 0.3 s the bullet is back in the pool, inactive and under the container again.
        Assert.False(bullet.activeSelf);
        Assert.Same(container, bullet.transform.parent);

        // Rocket is not a pooled type, so the request gives null.
        Assert.Null(pool.GetObjectForType("Rocket", false));
        Transform at = host.Find("Signpost").transform;
        GameObject[] explosions = Enumerable.Range(0, 3).Select(i => pool.GetObjectForType("Explosion", true, at)).ToArray();
        Assert.All(explosions, e => Assert.Equal(5f, e.transform.position.x));
        // Asking with true gives null once the three buffered explosions are out; asking with
        // false makes new ones instead.
        Assert.Null(pool.GetObjectForType("Explosion", true, Vector3.zero, Quaternion.identity));
        // Made anew when none is pooled: placed as asked, and taken back by the pool.
        GameObject[] made = { pool.GetObjectForType("Explosion", false), pool.GetObjectForType("Explosion", false, new Vector3(6, 0, 0)),
            pool.GetObjectForType("Explosion", false, new Vector3(7, 0, 0), Quaternion.identity), pool.GetObjectForType("Explosion", false, at) };
        Assert.Equal(new[] { 0f, 6f, 7f, 5f }, made.Select(e => e.transform.position.x));
        pool.PoolObject(explosions[0]);
        foreach (GameObject e in made) pool.PoolObject(e);
        Assert.False(explosions[0].activeSelf);
        Assert.All(made, e => Assert.Same(container, e.transform.parent));
        // The explosion returned first is handed out again, ahead of the four made ones pooled
        // after it.
        Assert.Same(explosions[0], pool.GetObjectForType("Explosion", true));
    }

    [Fact]
    public void LevelHelpersSkinTurnHideLogAndRemove()
    {
        ToLevel(1, 1);
        Run("wait 0.5", "call GameStateManager.OkButton", "wait 0.1");
        GameObject zombie = host.Find("Zombie(Clone)");
        EnemySkin skin = zombie.GetComponent<EnemySkin>();
        Assert.Contains(skin.body.material, skin.bodyMats);
        Assert.Same(skin.body.material, skin.hood.material);
        Assert.Contains(skin.props.materials[1].mainTexture, skin.propsText);
        zombie.GetComponent<FacePlayer>().SetMainCam(host.Find("Player3(Clone)").transform);
        Run("wait 0.1");
        Vector3 toPlayer = (host.Find("Player3(Clone)").transform.position - zombie.transform.position).normalized;
        // A dot product above 0.99 means the zombie faces the player to within about 8 degrees,
        // since acos(0.99) is about 8.1 degrees; the signpost and the cut-scene camera are checked
        // the same way.
        Assert.True(Vector3.Dot(zombie.transform.forward, toPlayer) > 0.99f);
        Transform sign = host.Find("Signpost").transform;
        Assert.True(Vector3.Dot(sign.forward, (host.Find("OverviewCamera").transform.position - sign.position).normalized) > 0.99f);
        Transform cam = host.Find("Level2/CutSceneCam").transform;
        Assert.True(Vector3.Dot(cam.forward, Vector3.forward) > 0.99f);

        Run("call GameStateManager.SetTrue DamageImage", "call DamageImage.ActiveFalse", "call ColorAndMovement.ChangePosition Environment");
        Assert.False(Active("DamageImage"));
        // ChangePosition writes the object's name followed by "Change Position" to the output.
        Assert.Contains("EnvironmentChange Position", Output);
        Assert.NotNull(host.Find("Smoke"));
        Run("wait 3");
        // The Smoke object is destroyed within 3 s, so it can no longer be found.
        Assert.Null(host.Find("Smoke"));
    }

    [Fact]
    public void AdsManagerLivesAcrossScenesAndRewardsEachPurpose()
    {
        ToLevel(1, 0);
        AdsManager ads = AdsManager.instance;
        Assert.Equal(1, Count<AdsManager>());
        Run("call AdsManager.ShowAdmobInterstitial", "call AdsManager.ShowAdmobInterstitial");
        // Each AdMob interstitial call prints one line, so two calls give two lines.
        Assert.Equal(2, Output.Split("Interstitial shown").Length - 1);
        int before = Output.Length;
        Run("call AdsManager.ShowAdmobBanner", "call AdsManager.HideAdmobBanner");
        // The carriage returns are removed so that the check also holds with Windows line endings.
        Assert.EndsWith("Banner shown\nBanner hidden\n", Output.Substring(before).Replace("\r", ""));

        Advertisement.ready = false;
        Run("wait 0.5", "call GameStateManager.OkButton", "wait 1", "call GameStateManager.LevelFailed", "call GameStateManager.WatchVideoForRespawn");
        Assert.Equal("Enemies can't see you for 5 seconds.", Text("Info"));
        Assert.False(Active("FailScreen"));
        Run("call GameStateManager.LevelCompleted", "call GameStateManager.DoubleRewardVideo");
        Assert.Equal("Cash earned : 200", Text("EarnedCash"));
        Run("call AdsManager.ShowChartboostRewardedVideo 3");
        // Cash goes from 100 at install to 200 after the completion, 300 after DoubleRewardVideo,
        // and 400 after this video.
        Assert.Equal(400, Pref("Cash"));

        Run("call GameStateManager.MainMenuButton", "wait 0.1");
        Assert.Same(ads, AdsManager.instance);
        // The AdsManager survives the move to the menus as the same instance, and no second one
        // appears.
        Assert.Equal(1, Count<AdsManager>());

        host.adMode = AdsManager.AdMode.LiveMode;
        host.Start();
        Run("call Splash.SeeReleventAds", "call AdsManager.ShowAdmobInterstitial");
        // In LiveMode the interstitial fails to load, so asking for it prints that it is not
        // ready.
        Assert.Contains("HandleInterstitialFailedToLoad event received with message", Output);
        Assert.Contains("Interstitial is not ready yet", Output);
    }
}
