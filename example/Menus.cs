// The Splash and Menus scenes, built as the game's Inspector sets them up.
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

public partial class Host
{
    /// <summary>
    /// Builds an InfoDialoge with an inactive panel that holds the InfoText label; Splash, Menus
    /// and the level HUD each use one.
    /// </summary>
    InfoDialoge Info(GameObject canvas)
    {
        InfoDialoge info = Add<InfoDialoge>("InfoDialoge", canvas);
        info.infoDialogeMenu = Obj("InfoPanel", info.gameObject, false);
        info.infoText = Label("InfoText", info.infoDialogeMenu);
        return info;
    }

    /// <summary>A button or panel with its caption; inactive unless said otherwise.</summary>
    GameObject Labelled(string name, GameObject parent, string text, bool active = false)
    {
        // Label makes the object active, so its state is set afterwards from the active argument.
        GameObject go = Label(name, parent, text).gameObject;
        go.SetActive(active);
        return go;
    }

    void BuildSplash()
    {
        GameObject canvas = Obj("Canvas");
        Splash splash = canvas.AddComponent<Splash>();
        // Copies the Host's Inspector choices into the Splash component.
        splash.deleteAllWhenStart = deleteAllWhenStart;
        splash.iap = iap;
        // The GDPR panel starts inactive, with its question label under it.
        splash.gdprPanel = Obj("GDPRPanel", canvas, false);
        Label("Question", splash.gdprPanel, "Can we show you relevant ads?");
        // The No Ads button starts active, while its panel starts inactive.
        splash.noAdsButton = Labelled("NoAdsButton", canvas, "No Ads", true);
        splash.noAdsPanel = Labelled("NoAdsPanel", canvas, "Remove all ads?");
        splash.infoDialoge = Info(canvas);
        splash.loadingScreen = Obj("Loading", canvas, false);
        splash.loadingRadial = Picture("Radial", splash.loadingScreen, 0);
        splash.loadingText = Label("Percent", splash.loadingScreen);

        // The admob, chartboost and playServices objects are prefabs, so none of them is in the
        // scene when Splash starts.
        splash.admob = Prefab("admob");
        AdsManager ads = splash.admob.AddComponent<AdsManager>();
        ads.adMode = adMode;
        splash.chartboost = Prefab("chartboost");
        splash.chartboost.AddComponent<Chartboost>();
        splash.playServices = Prefab("playServices");
        PlayServices play = splash.playServices.AddComponent<PlayServices>();
        play.leaderboardMaxScore = "leaderboard_max_score";
        play.leaderboardEnemyKill = "leaderboard_enemy_kill";
        play.achievementEnemyKill10 = "achievement_kill_10";
        play.achievementEnemyKill20 = "achievement_kill_20";
        play.achievementEnemyKill50 = "achievement_kill_50";
        play.achievementEnemyKill100 = "achievement_kill_100";
    }

    void BuildMenus()
    {
        GameObject canvas = Obj("Canvas");
        // This single button audio source is shared by the OnOffManager, the main menu, settings,
        // the name dialog, the gun screen and level selection.
        AudioSource button = Add<AudioSource>("ButtonAudio", canvas);
        AudioSource music = Add<AudioSource>("MusicAudio", canvas);
        canvas.AddComponent<OnOffManager>().buttonAudioSource = button;

        TopBarScript topBar = Add<TopBarScript>("TopBar", canvas);
        topBar.nameText = Label("Name", topBar.gameObject);
        topBar.nameText.gameObject.AddComponent<FontFix>().theFont = new Font { name = "Menu Font" };
        topBar.cashText = Label("Cash", topBar.gameObject);
        // One InfoDialoge is shared by the main menu, the gun screen and level selection.
        InfoDialoge info = Info(canvas);

        // The main menu, with its settings, rate and name dialogs.
        MainMenu menu = Add<MainMenu>("MainMenu", canvas);
        menu.buttonAudioSource = button;
        menu.topBar = topBar;
        menu.infoDialoge = info;
        // The Exit button, the No Ads button and its panel start inactive.
        menu.exitButton = Labelled("ExitButton", menu.gameObject, "Exit");
        menu.noAdButton = Labelled("NoAdsButton", menu.gameObject, "No Ads");
        menu.noAdsPanel = Labelled("NoAdsPanel", menu.gameObject, "Remove all ads?");
        Blink blink = Obj("FreeCoinsButton", menu.gameObject).AddComponent<Blink>();
        blink.imageToToggle = Picture("Glow", blink.gameObject);
        // The rate dialog starts inactive, with its two screens under it.
        RateUs rate = Add<RateUs>("RateUsScreen", menu.gameObject, false);
        rate.likeScreen = Labelled("LikeScreen", rate.gameObject, "Do you like the game?");
        rate.rateScreen = Labelled("RateScreen", rate.gameObject, "Rate us 5 stars!");

        // The settings panel starts inactive, with all its toggles under it.
        Settings settings = Add<Settings>("SettingsPanel", canvas, false);
        menu.settings = settings;
        settings.buttonAudioSource = button;
        settings.bgMusicAudioSource = music;
        SettingAlphaObjective alpha = settings.gameObject.AddComponent<SettingAlphaObjective>();
        alpha.img = Picture("Background", settings.gameObject);
        // The background colour is black at 0.6 alpha.
        alpha.c = new Color(0, 0, 0, 0.6f);
        // Method groups bind these handlers to this Settings component.
        settings.AmbientSound = Switch("Sound", settings.gameObject, settings.Set_AmbientSound);
        settings.AmbientMusic = Switch("Music", settings.gameObject, settings.Set_AmbientMusic);
        settings.amplifyColor = Switch("Color", settings.gameObject, settings.Set_AmplifyColor);
        ToggleGroup quality = Add<ToggleGroup>("QualityGroup", settings.gameObject);
        ToggleGroup resolution = Add<ToggleGroup>("ResolutionGroup", settings.gameObject);
        // Each grouped toggle is built off, and its handler passes its own value to
        // SetQualityLevel or SetResolution.
        settings.lowQualityToggle = Switch("LowQuality", settings.gameObject, () => settings.SetQualityLevel(0), quality);
        settings.midQualityToggle = Switch("MidQuality", settings.gameObject, () => settings.SetQualityLevel(3), quality);
        settings.highQualityToggle = Switch("HighQuality", settings.gameObject, () => settings.SetQualityLevel(5), quality);
        settings.lowResToggle = Switch("LowResolution", settings.gameObject, () => settings.SetResolution(506), resolution);
        settings.medResToggle = Switch("MidResolution", settings.gameObject, () => settings.SetResolution(720), resolution);
        settings.highResToggle = Switch("HighResolution", settings.gameObject, () => settings.SetResolution(1080), resolution);

        // The dialog object is both the menu's name dialog and the manager's name panel, and it
        // starts inactive.
        NameManager name = Add<NameManager>("NameDialog", canvas, false);
        menu.nameDialouge = name.gameObject;
        name.namePanel = name.gameObject;
        name.buttonAudioSource = button;
        name.nameText = Add<TextTyper>("Prompt", name.gameObject);
        name.nameText.textt = name.nameText.gameObject.AddComponent<Text>();
        name.nameText.letterPause = 0.05f;
        // NameInput starts inactive, but Find falls back to inactive objects, so "type NameInput
        // Ann" still sets its text.
        name.nameInput = Obj("NameInput", name.gameObject, false);
        name.nameInput.AddComponent<InputField>();
        name.placeholderText = Label("Placeholder", name.nameInput).gameObject;
        name.okButton = Labelled("OkButton", name.gameObject, "OK");
        // The Required label is built active, yet it shows only once its dialog is active.
        name.required = Label("Required", name.gameObject, "Name is required").gameObject;

        // The gun screen.
        CharacterSelection guns = Add<CharacterSelection>("GunScreen", canvas, false);
        menu.gearSelection = guns;
        guns.buttonAudioSource = button;
        guns.topBar = topBar;
        guns.infoDialoge = info;
        guns.guns = new GameObject[8];
        guns.gunsInfo = new GameObject[8];
        // Each of the eight guns gets an active button and an active info label with matching
        // numbers.
        for (int i = 0; i < 8; i++)
        {
            guns.guns[i] = Labelled("Gun" + i, guns.gameObject, "Gun " + i, true);
            guns.gunsInfo[i] = Label("GunInfo" + i, guns.gameObject, "Gun " + i + " info").gameObject;
        }
        // Prices are indexed by gun number, so Gun0 is free and Gun7 costs 500.
        guns.charactersPrices = new[] { 0, 50, 100, 150, 200, 250, 150, 500 };
        guns.tips = Add<Tips>("Tips", guns.gameObject);
        guns.tips.tipText = Label("Tip", guns.tips.gameObject);
        guns.tips.tips = new[] { "Aim for the head.", "Reload behind cover.", "Zombies are slow, boxers are fast." };
        guns.damageImg = Picture("Damage", guns.gameObject);
        guns.accuracyImg = Picture("Accuracy", guns.gameObject);
        guns.stabilityImg = Picture("Stability", guns.gameObject);
        guns.fireRateImg = Picture("FireRate", guns.gameObject);
        guns.rangeImg = Picture("Range", guns.gameObject);
        guns.ammoImg = Picture("Ammo", guns.gameObject);
        // The lock, select and purchase buttons start active; the need-cash and unlock-all dialogs
        // and the No Ads button start inactive.
        guns.lockImageOfChar = Labelled("Lock", guns.gameObject, "Locked", true);
        guns.gunPriceText = Label("Price", Obj("PriceTag", guns.gameObject));
        guns.selectCharacterButton = Labelled("SelectButton", guns.gameObject, "Select", true);
        guns.purchaseCharacterButton = Labelled("PurchaseButton", guns.gameObject, "Buy", true);
        guns.needCashDialoge = Labelled("NeedCash", guns.gameObject, "Not enough cash");
        guns.needCashDialoge.AddComponent<HideGameobject>();
        guns.unlockAllCharButton = Labelled("UnlockAllButton", guns.gameObject, "Unlock all guns");
        guns.noAdButton = Labelled("NoAdsButton", guns.gameObject, "No Ads");

        // Level selection: the story maps, then the pages of level buttons.
        LevelSelect levels = Add<LevelSelect>("LevelScreen", canvas, false);
        levels.gearSelection = guns;
        levels.topBar = topBar;
        levels.infoDialoge = info;
        levels.buttonAudioSource = button;
        levels.modeSelection = Obj("MapSelection", levels.gameObject);
        levels.mapImage = Picture("MapImage", levels.modeSelection);
        // Two map sprites and two matching captions.
        levels.mapImages = new[] { new Sprite { name = "City" }, new Sprite { name = "Desert" } };
        levels.mapText = Label("MapText", levels.modeSelection);
        levels.mapTexts = new[] { "Story One: The City", "Story Two: The Desert" };
        LevelOnOff episodes = levels.modeSelection.AddComponent<LevelOnOff>();
        episodes.Episodes = new RectTransform[3];
        // Three episode buttons, of which only Episode1 starts active.
        for (int i = 0; i < 3; i++)
            episodes.Episodes[i] = (RectTransform)Labelled("Episode" + (i + 1), levels.modeSelection, "Episode " + (i + 1), i == 0).transform;
        episodes.level = new[] { Labelled("EpisodeLevels", levels.modeSelection, "Episode 1 levels", true) };
        episodes.episode1Temp = (RectTransform)Obj("EpisodeOpen", levels.modeSelection).transform;
        episodes.episode1Temp.anchoredPosition = new Vector2(0, 200);
        episodes.T = (RectTransform)Obj("EpisodeClosed", levels.modeSelection).transform;
        episodes.check = true;
        levels.levelsPage = Obj("LevelsPage", levels.gameObject, false);
        levels.levelsPage.AddComponent<LevelReseter>().levelSel = levels;
        // Ten level buttons, each a Text with a Number label, an active Lock child and a Button
        // component.
        levels.levels = new Text[10];
        for (int i = 0; i < 10; i++)
        {
            levels.levels[i] = Label("Level" + (i + 1), levels.levelsPage);
            Label("Number", levels.levels[i].gameObject);
            Labelled("Lock", levels.levels[i].gameObject, "Locked", true);
            levels.levels[i].gameObject.AddComponent<Button>();
        }
        levels.previousButton = Labelled("PreviousButton", levels.levelsPage, "Previous", true);
        // The loading screen starts inactive, with its radial at fill 0.
        levels.Loading = Obj("Loading", levels.gameObject, false);
        levels.loadingRadial = Picture("Radial", levels.Loading, 0);
        levels.loadingText = Label("Percent", levels.Loading);
    }
}
