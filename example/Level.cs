// The story level scene (StoryOne_Levels, StoryTwo_Levels and StoryThree_Levels share it), built as
// the game's Inspector sets it up: six level objects, player spawners, enemies, the pool and the HUD.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public partial class Host
{
    /// <summary>
    /// Like Obj, but also places the object on the ground plane at y = 0.
    /// </summary>
    GameObject Place(string name, GameObject parent, float x, float z)
    {
        GameObject go = Obj(name, parent);
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    /// <summary>
    /// Builds one enemy prefab with its skin renderers, materials and textures assigned in code.
    /// </summary>
    GameObject Enemy(string name)
    {
        GameObject enemy = Prefab(name);
        enemy.AddComponent<EnemyAdvanced>();
        enemy.AddComponent<FacePlayer>();
        EnemySkin skin = enemy.AddComponent<EnemySkin>();
        // Two materials named after the enemy, for example "ShooterBlue" and "ShooterGreen".
        Material[] mats = { new Material { name = name + "Blue" }, new Material { name = name + "Green" } };
        skin.body = Add<SkinnedMeshRenderer>("Body", enemy);
        skin.googles = Add<SkinnedMeshRenderer>("Goggles", enemy);
        skin.head = Add<SkinnedMeshRenderer>("Head", enemy);
        skin.helmetBottom = Add<SkinnedMeshRenderer>("HelmetBottom", enemy);
        skin.helmetTop = Add<SkinnedMeshRenderer>("HelmetTop", enemy);
        skin.hood = Add<SkinnedMeshRenderer>("Hood", enemy);
        skin.props = Add<SkinnedMeshRenderer>("Props", enemy);
        // The props renderer gets the first skin material plus a material of its own.
        skin.props.materials = new[] { mats[0], new Material { name = name + "Props" } };
        // The chained assignment makes all five fields refer to the same two-material array.
        skin.bodyMats = skin.googlesMats = skin.headMats = skin.helmetMats = skin.hoodMats = mats;
        skin.propsText = new[] { new Texture { name = "Camo" }, new Texture { name = "Stripes" } };
        skin.skins = new[] { Obj("Backpack", enemy) };
        return enemy;
    }

    void BuildLevel()
    {
        // The loader sits at the scene root; the spawners, spawn points and level objects are
        // parented under it.
        LevelLoader loader = Add<LevelLoader>("LevelLoader");
        // Labelled builds Environment inactive, so the overview camera, signpost and smoke under
        // it start inactive in the hierarchy too.
        loader.environment = Labelled("Environment", loader.gameObject, "The streets");
        GameObject overview = Place("OverviewCamera", loader.environment, 0, -20);
        // The signpost's LookAtCamera is aimed at the overview camera's transform.
        Place("Signpost", loader.environment, 5, 5).AddComponent<LookAtCamera>().objectToLook = overview.transform;
        loader.environment.AddComponent<ColorAndMovement>();
        Obj("Smoke", loader.environment).AddComponent<DestroyObjects>().time = 3;

        // Players, one prefab for each gun, and the spawners that make them.
        GameObject[] players = new GameObject[8];
        // Eight player prefabs, each with a child camera tagged MainCamera; as prefabs they are
        // not scene objects.
        for (int i = 0; i < players.Length; i++)
        {
            players[i] = Prefab("Player" + i);
            players[i].AddComponent<HealthController>();
            GameObject cam = Obj("PlayerCamera", players[i]);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
        }
        GameObject[] spawners = new GameObject[3];
        for (int i = 0; i < spawners.Length; i++)
        {
            // The spawners stand at x = 0, 10 and 20, and all three share the same players array.
            spawners[i] = Place("PlayerSpawner" + (i + 1), loader.gameObject, 10 * i, 0);
            spawners[i].AddComponent<SpawnController>().players = players;
        }

        // One prefab for each enemy kind, each wrapped in a one-element array that all six levels
        // share.
        GameObject[] shooters = { Enemy("Shooter") }, zombies = { Enemy("Zombie") }, boxers = { Enemy("Boxer") };
        // Each kind has two spawn points, placed further along z than the spawners.
        Transform[] shooterPoints = { Place("ShooterPoint1", loader.gameObject, 0, 20).transform, Place("ShooterPoint2", loader.gameObject, 5, 20).transform };
        Transform[] zombiePoints = { Place("ZombiePoint1", loader.gameObject, -5, 15).transform, Place("ZombiePoint2", loader.gameObject, -10, 15).transform };
        Transform[] boxerPoints = { Place("BoxerPoint1", loader.gameObject, 0, 30).transform, Place("BoxerPoint2", loader.gameObject, 3, 30).transform };

        ObjectPool pool = Add<ObjectPool>("Pool");
        GameObject bullet = Prefab("Bullet");
        bullet.AddComponent<Bullet>();
        GameObject explosion = Prefab("Explosion");
        pool.objectPrefabs = new[] { bullet, explosion };
        pool.amountToBuffer = new[] { 5 };

        // The HUD that every level object's GameStateManager drives.
        GameObject hud = Obj("HUD");
        // A template created with new and never added to an object or to made, so Fill never
        // touches it. Its serialized fields are copied into each level's GameStateManager, so all
        // six levels share the same HUD objects.
        GameStateManager hudSetup = new GameStateManager();
        hudSetup.buttonAudioSource = Add<AudioSource>("ButtonAudio", hud);
        hudSetup.bgMusicAudioSource = Add<AudioSource>("MusicAudio", hud);
        hudSetup.winEffect = new AudioClip { name = "Win" };
        hudSetup.loseEffect = new AudioClip { name = "Lose" };
        hudSetup.alarm = new AudioClip { name = "Alarm" };
        hudSetup.explosionParticle = explosion;

        // The screens other than Gameplay start inactive.
        GameObject objective = hudSetup.gameObjectiveScreen = Obj("ObjectiveScreen", hud, false);
        hudSetup.levelNumberText = Label("LevelNumber", objective);
        hudSetup.levelDifficultyText = Label("Difficulty", objective);
        hudSetup.skipButton = Labelled("SkipButton", objective, "Skip");
        hudSetup.gameObjectivePanelWithoutCutScene = Obj("ObjectivePanel", objective, false);
        hudSetup.objectiveTextTyperwithOutCutScene = Add<TextTyper>("Objective", hudSetup.gameObjectivePanelWithoutCutScene);
        // The TextTyper writes into a Text on its own object.
        hudSetup.objectiveTextTyperwithOutCutScene.textt = hudSetup.objectiveTextTyperwithOutCutScene.gameObject.AddComponent<Text>();
        hudSetup.objectiveTextTyperwithOutCutScene.letterPause = 0.05f;
        Labelled("OkButton", hudSetup.gameObjectivePanelWithoutCutScene, "OK", true);

        GameObject play = hudSetup.gameplayScreen = Obj("Gameplay", hud);
        hudSetup.pauseButton = Labelled("PauseButton", play, "Pause", true);
        hudSetup.timeBar = Obj("TimeBar", play);
        hudSetup.timeText = Label("Time", hudSetup.timeBar);
        hudSetup.aliveEnemiesText = Label("Alive", play, "0");
        hudSetup.killedEnemiesText = Label("Killed", play, "0");
        // Labelled builds these info texts inactive with an empty caption; the field keeps their
        // Text component.
        hudSetup.killingInfoText = Labelled("KillingInfo", play, "").GetComponent<Text>();
        hudSetup.infoText = Labelled("Info", play, "").GetComponent<Text>();
        Labelled("DamageImage", play, "").AddComponent<DamageImage>();
        hudSetup.miniMap = Obj("MiniMap", hud, false);
        hudSetup.miniMap.AddComponent<MapCanvasController>();
        SwipeTutorial swipe = Add<SwipeTutorial>("SwipeTutorial", hud);
        hudSetup.swipeTutorials = swipe.gameObject;
        swipe.tutorialPanel = Labelled("SwipePanel", swipe.gameObject, "Swipe to look around");
        swipe.tutorialPanel.AddComponent<HideGameobject>();

        GameObject pause = hudSetup.gamePauseScreen = Obj("PauseScreen", hud, false);
        // The handlers look up GameStateManager.instance when the toggle is flipped, so they reach
        // whichever level object holds it at that moment.
        hudSetup.ambientSound = Switch("Sound", pause, () => GameStateManager.instance.Set_AmbientSound());
        hudSetup.ambientMusic = Switch("Music", pause, () => GameStateManager.instance.Set_AmbientMusic());
        hudSetup.amplifyColor = Switch("Color", pause, () => GameStateManager.instance.Set_AmplifyColor());

        GameObject complete = hudSetup.levelCompletedScreen = Obj("CompleteScreen", hud, false);
        hudSetup.currentEarnedCash = Label("EarnedCash", complete);
        hudSetup.nextButton = Labelled("NextButton", complete, "Next", true);
        hudSetup.doubleRewardBtn = Labelled("DoubleRewardButton", complete, "Double reward", true);
        RateUs rate = Add<RateUs>("RateScreen", hud, false);
        hudSetup.gameRateScreen = rate.gameObject;
        rate.likeScreen = Labelled("LikeScreen", rate.gameObject, "Do you like the game?");
        rate.rateScreen = Labelled("RateScreen", rate.gameObject, "Rate us 5 stars!");

        GameObject fail = hudSetup.levelFailScreen = Obj("FailScreen", hud, false);
        hudSetup.levelFailWait = Labelled("FailWait", fail, "Watch a video to respawn?");
        // The wait radial is a full (fill 1) picture under the inactive FailWait panel.
        hudSetup.levelFailWait.AddComponent<LeveFailWaitRadial>().radial = Picture("WaitRadial", hudSetup.levelFailWait);
        hudSetup.levelFailFinal = Labelled("FailFinal", fail, "Level failed");
        hudSetup.timesUpText = Labelled("TimesUp", fail, "").GetComponent<Text>();

        // Both buttons share the name "NoAdsButton" and are built inactive; "Gameplay/NoAdsButton"
        // or "PauseScreen/NoAdsButton" picks one with Find.
        hudSetup.noAdButton = new[] { Labelled("NoAdsButton", play, "No Ads"), Labelled("NoAdsButton", pause, "No Ads") };
        hudSetup.noAdsPanel = Labelled("NoAdsPanel", hud, "Remove all ads?");
        hudSetup.skipLevel = Labelled("SkipLevelPanel", hud, "Watch a video to skip this level?");
        hudSetup.doubleReward = Labelled("DoubleRewardPanel", hud, "Watch a video to double the reward?");
        hudSetup.infoDialoge = Info(hud);
        hudSetup.loading = Obj("Loading", hud, false);
        // The loading radial starts empty, at fill 0.
        hudSetup.loadingRadial = Picture("Radial", hudSetup.loading, 0);
        hudSetup.loadingText = Label("Percent", hudSetup.loading);

        // The six level objects: saved levels 0 to 4 have their own, 5 and up share the last.
        loader.levels = new GameObject[6];
        // Level1 to Level6 go under the loader; every one gets the same HUD through the copied
        // fields.
        for (int i = 0; i < loader.levels.Length; i++)
        {
            GameObject level = loader.levels[i] = Obj("Level" + (i + 1), loader.gameObject);
            GameStateManager state = level.AddComponent<GameStateManager>();
            // Copies every serialized field of the template, HUD references included, before the
            // level's other components are added.
            foreach (FieldInfo f in Engine.SerializedFields(typeof(GameStateManager)))
                f.SetValue(state, f.GetValue(hudSetup));
            LevelManager manager = level.AddComponent<LevelManager>();
            EnemyManager enemies = level.AddComponent<EnemyManager>();
            level.AddComponent<AudioSource>();

            manager.playerSpawners = spawners;
            // The reward runs from 100 for Level1 to 350 for Level6, rising by 50.
            manager.onLevelCompleteCash = 100 + 50 * i;
            // The timer is off in Level3 and Level4.
            manager.useTime = i != 2 && i != 3;
            // Level5 allows 0:20; every other level allows 1:30.
            manager.minutes = i == 4 ? 0 : 1;
            manager.seconds = i == 4 ? 20 : 30;
            // The minimap is on in Level1, Level3 and Level5.
            manager.useMinimap = i % 2 == 0;
            // Level2 and Level3 have a cut scene, and only Level3's must be watched.
            manager.haveCutScene = i == 1 || i == 2;
            manager.mustWatchCutScene = i == 2;
            manager.skipTime = 3;
            manager.objective = new[] { "Clear the street of shooters.", "Stop the zombies at the gate.", "Beat the boxers in the yard.",
                "Take the market back.", "Hold the bridge before time runs out.", "Wipe out every gang in town." }[i];
            // Other levels leave the cut scene fields null; Fill then gives the GameObject fields
            // a new inactive child named after the field.
            if (manager.haveCutScene)
            {
                manager.cutScenePath = Obj("CutScenePath", level);
                manager.cutSceneCam = Place("CutSceneCam", level, 0, -10);
                manager.cutSceneCam.AddComponent<Camera>();
                manager.cutSceneCam.AddComponent<CutSceneCamLook>().target = manager.cutScenePath.transform;
            }

            // Shooters appear in every level but Level2 and Level3, zombies in Level2, Level4 and
            // Level6, and boxers in Level3 and Level6.
            enemies.spawnShooters = i != 1 && i != 2;
            enemies.spawnZombies = i == 1 || i == 3 || i == 5;
            enemies.spawnBoxers = i == 2 || i == 5;
            enemies.enemyShooter = shooters;
            enemies.enemyZomie = zombies;
            enemies.enemyBoxer = boxers;
            enemies.shootersPositions = shooterPoints;
            enemies.zombiesPositions = zombiePoints;
            enemies.boxersPositions = boxerPoints;
            // The three difficulties are the same in every level; only Level6 turns on
            // wantOptimized.
            enemies.shooterDifficulty = EnemyManager.Difficulty.Easy;
            enemies.zombieDifficulty = EnemyManager.Difficulty.Noob;
            enemies.boxerDifficulty = EnemyManager.Difficulty.Medium;
            enemies.wantOptimized = i == 5;
        }
    }
}
