/*
 * Runs one level inside a scene. It takes the level's objective, cash and time from a
 * LevelManager, shows the objective or cut-scene screen, and on OkButton spawns the player, starts
 * the enemies and starts the countdown. Update ticks the timer each frame and polls the AdsManager
 * reward flags, turning each one into a respawn, doubled cash or a skipped level. The win and lose
 * paths freeze time with a tiny timeScale, show their screens, push scores to the leaderboards and
 * save cash. The scene buttons restore timeScale before reloading. Progress, settings and ad state
 * live in PlayerPrefsManager and in two static counters that survive scene reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class GameStateManager : MonoBehaviour {

	/// <summary>
	/// Singletone Implementation
	/// </summary>
	public static GameStateManager instance;
	/// <summary>
	/// Each manager that awakes overwrites the static reference, so other scripts reach the most
	/// recently awakened one.
	/// </summary>
	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Static, so it keeps counting across scene reloads. LevelCompleted shows the rate screen on
	/// even values, which are the 2nd, 4th, 6th and later even-numbered completions of a session.
	/// </summary>
	public static int rateScreenCounter = 1;

	#region used to hold some common obj

	[Header("Common Objects")][Space(2)]
	public AudioSource buttonAudioSource; 
	public AudioSource bgMusicAudioSource;

	#endregion

	#region used to hold Objective info

	[Header("Objective")][Space(2)]
	bool isSkippedCutScene;

	/// <summary>
	/// Told by OkButton that the cut scene is over once play starts.
	/// </summary>
	private LevelManager currentActiveLevel;
	public GameObject gameObjectiveScreen;
	public GameObject skipButton;
	public GameObject gameObjectivePanelWithoutCutScene;
	public TextTyper objectiveTextTyperwithOutCutScene;

	#endregion

	#region used to hold general gameplay

	[Header("General Game Play")][Space(2)]
	public GameObject[] noAdButton;
	public GameObject pauseButton;
	public GameObject timeBar;
	public GameObject gameplayScreen;
	public GameObject swipeTutorials;

	private string objectiveText;

	private bool useTimeLimit;
	public Text timeText;
	public Text infoText;

	public Text killingInfoText;

	/// <summary>
	/// Goes up when an enemy reports itself and down on each kill, so the text shows how many
	/// enemies remain.
	/// </summary>
	private int aliveEnemiesCounter;
	public Text aliveEnemiesText;

	private int killedEnemiesCounter;
	public Text killedEnemiesText;

	//Used to show pre info
	public Text levelNumberText;
	public Text levelDifficultyText;

	public GameObject explosionParticle;
	private GameObject bomb;

	private float minutes;
	private float secondsOfCurrentLevel;
	private float minutesOfCurrentLevel;

	private GameObject currentPlayer;
	private GameObject playerCam;
	private SpawnController playerSpawner;

	private AudioSource source;
	public AudioClip winEffect;
	public AudioClip loseEffect;
	public AudioClip alarm;
	/// <summary>
	/// Set on the first alarm so that TimeDown plays it once.
	/// </summary>
	private bool alarmCheck;

	#endregion

	#region pause menu
	[Header("Pause Menu")][Space(2)]
	public GameObject gamePauseScreen;
	/// <summary>
	/// Gates TimeDown, since the countdown runs only while this is true. Every fail and win path
	/// clears it, and OkButton, ResumeGame and the respawn set it again.
	/// </summary>
	private bool timeCheck;
	public UnityEngine.UI.Toggle ambientSound;
	public UnityEngine.UI.Toggle ambientMusic;
	public UnityEngine.UI.Toggle amplifyColor;

	#endregion

	#region level compete and cash management
	[Header("Level Completed")][Space(2)]
	public GameObject levelCompletedScreen;
	public GameObject gameRateScreen;
	private int levelCash;
	private int cashForCurrentLevel;
	public Text currentEarnedCash;
	public GameObject nextButton;
	public GameObject doubleRewardBtn;

	#endregion

	//failed
	#region when can the level failed ,fail widows
	[Header("Level Failed")][Space(2)]
	public GameObject levelFailScreen;
	public GameObject levelFailWait;
	public GameObject levelFailFinal;
	public Text timesUpText;
	#endregion

	#region while mini map is active
	[Header("Minimap")][Space(2)]
	public GameObject miniMap;
	private bool useMinimap;
	#endregion

	//in app purchase
	#region ads and no ads
	[Header("In App Menus")][Space(2)]
	public GameObject noAdsPanel;
	/// <summary>
	/// The screen that stays open after a successful no-ads purchase, set through
	/// SetParameterForNoAds.
	/// </summary>
	private GameObject whatNotToHide;
	public GameObject skipLevel;
	public GameObject removeAds;
	public GameObject doubleReward;
	/// <summary>
	/// Static rotation index for DisplayAds, cycling 0, 1, 2 across scene reloads.
	/// </summary>
	public static int adsCounter = 0;
	public InfoDialoge infoDialoge;

	#endregion

	#region used to hold loading components
	[Header("Loading")][Space(2)]
	public string canvasSceneName = "Menus";
	private AsyncOperation ao;
	public GameObject loading;
	public Image loadingRadial;
	public Text loadingText;
	#endregion

	private int EpisodeOneID;
	private int EpisodeTwoID;
	private int EpisodeThreeID;

	/// <summary>
	/// Holds 59 only until SetCurrentLevelObjective copies in the level's own seconds.
	/// </summary>
	private float seconds = 59;

	void OnEnable() {
		// The event is static, so OnDisable removes this handler again; otherwise the event would
		// keep calling a manager whose scene is gone. OnEnable also syncs settings and the no-ad
		// buttons, and re-arms CutSceneCompleted.
		LeveFailWaitRadial.Radial+=LevelFailedFinal;
		InitializeSettings();
		CheckForAdButton();
		isSkippedCutScene = false;
	}

	void OnDisable()
	{
		LeveFailWaitRadial.Radial-=LevelFailedFinal;
	}


	/// <summary>
	/// The HUD stays hidden until OkButton starts play.
	/// </summary>
	public void Start () {
		timeCheck = false;
		source=GetComponent<AudioSource>();
		timeBar.SetActive(false);
		pauseButton.SetActive(false);
		gameplayScreen.SetActive(false);
	}


	#region level information and cut scene management

	/// <summary>
	/// Setup for levels with a cut scene. It restores normal time speed and stores the level's
	/// cash, time, minimap flag and objective. When canSkipCutScene is false, CutSceneCompleted
	/// reveals the skip button after getSkipTime seconds of scaled time; when it is true, nothing
	/// here schedules that.
	/// </summary>
	public void SetCurrentLevelObjective(int getLevelCash ,bool getUseTime , float getSeconds , float getMinutes , string getLevelObj , bool canSkipCutScene , float getSkipTime, bool useMap, LevelManager currentLevel , SpawnController spawner) {
		Time.timeScale = 1.0f;
		useTimeLimit = getUseTime;
		levelCash = getLevelCash;
		// The level's time is kept for the countdown and for RespawnPlayer.
		secondsOfCurrentLevel = getSeconds;
		minutesOfCurrentLevel = getMinutes;
		seconds = getSeconds;
		minutes = getMinutes;
		useMinimap = useMap;
		objectiveText = getLevelObj;
		currentActiveLevel = currentLevel;
		playerSpawner = spawner;
		CheckForObjectiveExtraInfo();
		gameObjectiveScreen.SetActive(true);
		if (!canSkipCutScene) Invoke("CutSceneCompleted",getSkipTime);
	}

	/// <summary>
	/// Same setup for levels without a cut scene: the skip button is hidden and the objective is
	/// typed out at once.
	/// </summary>
	public void SetCurrentLevelObjective(int getLevelCash ,bool getUseTime , float getSeconds , float getMinutes , string getLevelObj , bool useMap, LevelManager currentLevel , SpawnController spawner) {
		Time.timeScale = 1.0f;
		useTimeLimit = getUseTime;
		levelCash = getLevelCash;
		secondsOfCurrentLevel = getSeconds;
		minutesOfCurrentLevel = getMinutes;
		seconds = getSeconds;
		minutes = getMinutes;
		useMinimap = useMap;
		objectiveText = getLevelObj;
		currentActiveLevel = currentLevel;
		playerSpawner = spawner;
		CheckForObjectiveExtraInfo();
		gameObjectiveScreen.SetActive(true);
		skipButton.SetActive(false);
		gameObjectivePanelWithoutCutScene.SetActive(true);
		objectiveTextTyperwithOutCutScene.StartTexting(objectiveText);
	}

	/// <summary>
	/// Shows a 1-based level number and a difficulty band for map 1 or map 2. For example, stored
	/// index 11 gives level 12, which is not below 10 but is below 20, so the band is "Easy". Any
	/// other map value leaves both texts unchanged.
	/// </summary>
	void CheckForObjectiveExtraInfo() {
		if(PlayerPrefsManager.GetMap()==1) {
			int current_level = PlayerPrefsManager.GetCurrentLevelOfStoryOne()+1;
			levelNumberText.text = "Level Number : "+current_level.ToString();
			if(current_level<5) {
				levelDifficultyText.text = "Difficulty : Noob";
			}else if(current_level < 10) {
				levelDifficultyText.text = "Difficulty : Very Easy";
			}else if(current_level < 20) {
				levelDifficultyText.text = "Difficulty : Easy";
			}else if(current_level < 30) {
				levelDifficultyText.text = "Difficulty : Medium";
			}else if(current_level < 50) {
				levelDifficultyText.text = "Difficulty : Difficult";
			}else if(current_level < 100) {
				levelDifficultyText.text = "Difficulty : Extreme";
			}else if(current_level < 150) {
				levelDifficultyText.text = "Difficulty : Hard";
			}else if(current_level < 200) {
				levelDifficultyText.text = "Difficulty : Very Hard";
			}else {
				levelDifficultyText.text = "Difficulty : Pro";
			}
		}

		if(PlayerPrefsManager.GetMap()==2) {
			int current_level = PlayerPrefsManager.GetCurrentLevelOfStoryTwo()+1;
			levelNumberText.text = "Level Number : "+current_level.ToString();
			if(current_level<5) {
				levelDifficultyText.text = "Difficulty : Noob";
			}else if(current_level < 10) {
				levelDifficultyText.text = "Difficulty : Very Easy";
			}else if(current_level < 20) {
				levelDifficultyText.text = "Difficulty : Easy";
			}else if(current_level < 30) {
				levelDifficultyText.text = "Difficulty : Medium";
			}else if(current_level < 50) {
				levelDifficultyText.text = "Difficulty : Difficult";
			}else if(current_level < 100) {
				levelDifficultyText.text = "Difficulty : Extreme";
			}else if(current_level < 150) {
				levelDifficultyText.text = "Difficulty : Hard";
			}else if(current_level < 200) {
				levelDifficultyText.text = "Difficulty : Very Hard";
			}else {
				levelDifficultyText.text = "Difficulty : Pro";
			}
		}
	}

	/// <summary>
	/// isSkippedCutScene lets only the first call after OnEnable show the skip button.
	/// </summary>
	public void CutSceneCompleted() {
		if(!isSkippedCutScene) {
			isSkippedCutScene = true;
			skipButton.SetActive(true);
		}
	}
	#endregion

	void Update () {
		if(useTimeLimit==true) TimeDown();
		//check for reward video for respawn, double reward or skipping the level
		if(AdsManager.instance!=null) {
			if(AdsManager.instance.reSpawnPlayer) {
				AdsManager.instance.reSpawnPlayer = false;
				RespawnPlayer();
			}

			if(AdsManager.instance.doubleReward) {
				AdsManager.instance.doubleReward = false;
				GoogleRewardDouble();
			}

			if(AdsManager.instance.skipLevel) {
				AdsManager.instance.skipLevel = false;
				GoogleRewardSkipLevel();
			}
		}
	}

	/// <summary>
	/// Raised by LeveFailWaitRadial when its wait countdown empties. It reports the stored cash and
	/// kills to the leaderboards, swaps the waiting panel for the final fail panel and freezes
	/// time.
	/// </summary>
	private void LevelFailedFinal() {
		//game center and google play
		if(PlayServices.instance!=null) {
			PlayServices.instance.Leaderboard_MaxScore(PlayerPrefsManager.GetCash());
			PlayServices.instance.Leaderboard_EnemyKill(PlayerPrefsManager.GetEnemyKilled());
		}
		//hide admob
		if(AdsManager.instance!=null) {
			AdsManager.instance.HideAdmobBanner();
		}

		levelFailScreen.SetActive(true);
		levelFailWait.SetActive(false);
		levelFailFinal.SetActive(true);

		// A tiny but non-zero timeScale halts gameplay. Invoke, WaitForSeconds and Time.deltaTime
		// are all scaled, so timers and coroutines effectively stall until a button sets the scale
		// back to 1.
		Time.timeScale = 0.0000001f;
		timeCheck = false;
		levelFailScreen.SetActive(true);
		timesUpText.gameObject.SetActive(false);
	}

	#region when level failed or level completed
	/// <summary>
	/// First stage of a failure: it shows the fail screen with the waiting panel. That panel's
	/// radial later raises LevelFailedFinal, unless RespawnPlayer deactivates it first.
	/// </summary>
	public void LevelFailed() {
		timeCheck = false;
		//hide admob
		if(AdsManager.instance!=null) {
			AdsManager.instance.HideAdmobBanner();
		}
		levelFailScreen.SetActive(true);
		levelFailFinal.SetActive(false);
		levelFailWait.SetActive(true);
	}

	/// <summary>
	/// Tries the Unity rewarded video first, then the AdMob one. The respawn itself arrives later
	/// through AdsManager.reSpawnPlayer, which Update polls.
	/// </summary>
	public void WatchVideoForRespawn() {
		//Check for unity
		if(Advertisement.IsReady()) {
			AdsManager.instance.ShowUnityRewardedVideoForRespawn();
		}else if(AdsManager.instance.rewardBasedVideo.IsLoaded()) {//Admob Reward Video is Loaded
			AdsManager.instance.ShowAdmobRewardBasedVideo(2);
		}else {
			infoDialoge.ShowInformation("Rewarded video can not loaded");
		}
	}

	/// <summary>
	/// Restores the full level time, clears the enemies and places a pooled explosion at the
	/// player. The enemies are re-initialized only after 6 seconds, which gives the player a grace
	/// period. The fail panels close and the SpawnPlayer coroutine re-enables the player.
	/// </summary>
	public void RespawnPlayer() {
		seconds = secondsOfCurrentLevel;
		minutes = minutesOfCurrentLevel;
		timeCheck = true;
		EnemyManager.instance.DeInitialize();
		bomb = ObjectPool.instance.GetObjectForType(explosionParticle.name , true , currentPlayer.transform.position , Quaternion.identity);
		SetInformation("Enemies can't see you for 5 seconds.");
		StartCoroutine(InitializeEnemyManager(6));
		StartCoroutine(HideExplosion());
		// Removes the camera left over from the player's death, found by its tag.
		Destroy(GameObject.FindGameObjectWithTag("RagdollCamera"));
		levelFailScreen.SetActive(false);
		levelFailWait.SetActive(false);
		levelFailFinal.SetActive(false);
		if(AdsManager.instance!=null) {
			AdsManager.instance.ShowAdmobBanner();
		}
		StartCoroutine(SpawnPlayer(currentPlayer.transform));
	}

	/// <summary>
	/// Delayed variant: the timer stops now, and the fail screen follows after the given seconds of
	/// scaled time.
	/// </summary>
	public void LevelFailed(int time) {
		timeCheck = false;
		Invoke("LevelFailed",time); 
	}

	/// <summary>
	/// Delayed variant of completion: the timer stops now, and the win screen follows after the
	/// given seconds of scaled time.
	/// </summary>
	public void LevelCompleted(int time ) {
		timeCheck = false;
		Invoke ("LevelCompleted", time);
	}

	/// <summary>
	/// Ends a won level. It hides the banner and may show the rate screen. It then unlocks the next
	/// level, saves the level's total cash, updates the leaderboards, plays the win sound and
	/// freezes time.
	/// </summary>
	public void LevelCompleted() {
		timeCheck = false;
		//hide admob
		if(AdsManager.instance!=null) {
			AdsManager.instance.HideAdmobBanner();
		}
		// GetRateGame() returning 3 suppresses the rate prompt entirely.
		if(PlayerPrefsManager.GetRateGame()!=3) {
			if(rateScreenCounter%2==0) gameRateScreen.SetActive(true);
		}
		rateScreenCounter++;
		// The next level opens only when the level finished is the last open one on its map.
		if(PlayerPrefsManager.GetMap()==1 && PlayerPrefsManager.GetCurrentLevelOfStoryOne()+1==PlayerPrefsManager.GetLevelsOfStory_One()) {
			// Example: with 5 levels open on map 1 and stored index 4, 4+1 equals 5, so the count
			// becomes 6. Replaying index 2 changes nothing.
			PlayerPrefsManager.SetLevelsOfStory_One(PlayerPrefsManager.GetLevelsOfStory_One()+1);
		}
		if(PlayerPrefsManager.GetMap()==2 && PlayerPrefsManager.GetCurrentLevelOfStoryTwo()+1==PlayerPrefsManager.GetLevelsOfStory_Two()) {
			PlayerPrefsManager.SetLevelsOfStory_Two(PlayerPrefsManager.GetLevelsOfStory_Two()+1);
		}
		currentEarnedCash.text = "Cash earned : "+GetTotalCash();
		// Adds the level total to the stored cash.
		SaveScore(GetTotalCash());
		levelCompletedScreen.SetActive(true);
		//game center and google play
		if(PlayServices.instance!=null) {
			PlayServices.instance.Leaderboard_MaxScore(PlayerPrefsManager.GetCash());
			PlayServices.instance.Leaderboard_EnemyKill(PlayerPrefsManager.GetEnemyKilled());
		}
		source.PlayOneShot(winEffect);
		Time.timeScale = 0.0000001f;
	}


	//Use for cash reward works
	//Calculate Cash after success level
	int GetTotalCash() {
		// The level's base cash plus whatever CalculateCashForLevel gathered during play, e.g. 500
		// + 120 = 620.
		return levelCash+cashForCurrentLevel;
	}

	/// <summary>
	/// Accumulates cash earned during the level. The sum is saved only on completion.
	/// </summary>
	public void CalculateCashForLevel(int c) {
		cashForCurrentLevel+=c;
	}

	void SaveScore(int s) {
		PlayerPrefsManager.SetCash(s);
	}

	//used to determine when the player finish the level and watch video from unity or admob
	public void DoubleTheReward() {
		// The button is hidden first so the reward cannot be claimed twice. The text then shows
		// twice the total, so 620 is shown as 1240.
		doubleRewardBtn.SetActive(false);
		SaveScore(GetTotalCash());
		currentEarnedCash.text = "Cash earned : "+(GetTotalCash() * 2).ToString();
		//Displays doubled info
		infoDialoge.ShowInformation("Doubled the reward",doubleReward);
	}

	/// <summary>
	/// Same steps as DoubleTheReward, run from Update when the AdMob video sets
	/// AdsManager.doubleReward.
	/// </summary>
	void GoogleRewardDouble() {
		doubleRewardBtn.SetActive(false);
		SaveScore(GetTotalCash());
		currentEarnedCash.text = "Cash earned : "+(GetTotalCash() * 2).ToString();
		//Displays doubled info
		infoDialoge.ShowInformation("Doubled the reward",doubleReward);
	}

	//used to determine when the player finish the level and watch video from unity or admob for skip this level
	public void SkipTheLevel() {
		// The objective, skip-level, fail and pause panels are handed to the dialog, so closing it
		// closes whichever of them was open. LevelCompleted then counts the level as won,
		// unlocking and saving as usual.
		List<GameObject> extraDialoges = new List<GameObject>();
		extraDialoges.Add(this.gameObjectiveScreen);
		extraDialoges.Add(this.skipLevel);
		extraDialoges.Add(this.levelFailScreen);
		extraDialoges.Add(this.gamePauseScreen);

		infoDialoge.ShowInformation("Level Completed !",extraDialoges);
		//Fire Level Completion
		LevelCompleted();
	}


	//used to determine when the player finish the level and watch video from google Video for skip this level
	private void GoogleRewardSkipLevel() {
		// Same as SkipTheLevel, driven by the AdsManager.skipLevel flag in Update.
		List<GameObject> extraDialoges = new List<GameObject>();
		extraDialoges.Add(this.gameObjectiveScreen);
		extraDialoges.Add(this.skipLevel);
		extraDialoges.Add(this.levelFailScreen);
		extraDialoges.Add(this.gamePauseScreen);
		infoDialoge.ShowInformation("Level Completed !",extraDialoges);
		//Fire Level Completion
		LevelCompleted();
	}

	/// <summary>
	/// Unlike the other fail paths, this one sets timeScale to 1 and shows the time-over text
	/// instead of the wait countdown, with the clock forced to 00:00.
	/// </summary>
	public void TimeFailed() {
		Time.timeScale = 1.0f;
		timeCheck = false;
		//hide admob
		if(AdsManager.instance!=null) {
			AdsManager.instance.HideAdmobBanner();
		}
		levelFailScreen.SetActive(true);
		timesUpText.gameObject.SetActive(true);
		timesUpText.text = "Time Over.";
		timeText.text = "00:00";
	}
	#endregion

	#region used to show game objective screen
	/// <summary>
	/// Pausing freezes time but leaves timeCheck set. TimeDown still runs, but deltaTime is near
	/// zero, so the clock barely moves.
	/// </summary>
	public void PauseGame() {
		if(AdsManager.instance!=null) {
			AdsManager.instance.HideAdmobBanner();
			//show interstitial ads
			AdsManager.instance.ShowAdmobInterstitial();
		}
		gamePauseScreen.SetActive(true);
		Time.timeScale = 0.0000001f;
	}
	#endregion

	#region used to Remove ads , restore ads as well as set parameter and Check for RemoveAds Button State
	//used to set Bool if not hide
	public void SetParameterForNoAds(GameObject hideNot) {
		whatNotToHide = hideNot;
	}

	//No Ad in app menu yes
	public void YesNoAdsPurchased() {
		// Marks ads as bought and hides the no-ad buttons. It then queues every result screen
		// except whatNotToHide to close along with the dialog; noAdsPanel always closes.
		PlayerPrefsManager.SetAdsPurchased(3);
		CheckForAdButton();
		List<GameObject> extraDialoges = new List<GameObject>();
		if(gameObjectiveScreen!=whatNotToHide) extraDialoges.Add(this.gameObjectiveScreen);
		if(levelFailScreen!=whatNotToHide) extraDialoges.Add(this.levelFailScreen);
		if(gamePauseScreen!=whatNotToHide) extraDialoges.Add(this.gamePauseScreen);
		if(levelCompletedScreen!=whatNotToHide) extraDialoges.Add(this.levelCompletedScreen);
		extraDialoges.Add(this.noAdsPanel);
		infoDialoge.ShowInformation("Congratulation! You removed ads",extraDialoges);
	}

	public void InappFailed() {
		CheckForAdButton();
		infoDialoge.ShowInformation("Sorry! In App failed",noAdsPanel);
	}

	//Reward Video failed
	public void RewardedVideoFailed() {
		infoDialoge.ShowInformation("No video found! Try again later.");
	}

	//Used to remove the button of no ads in menu
	void CheckForAdButton() {
		// The buttons show only when GetHaveIAP() is 3 and ads are not yet bought. Every other
		// combination hides them all.
		if(PlayerPrefsManager.GetHaveIAP()==3) {
			if(PlayerPrefsManager.GetAdsPurchased()==3) {
				foreach(GameObject go in noAdButton) {
					go.SetActive(false);
				}
			}else {
				foreach(GameObject go in noAdButton) {
					go.SetActive(true);
				}
			}
		}else {
			//hide all buttons
			foreach(GameObject go in noAdButton) {
				go.SetActive(false);
			}
		}
		
	}
	#endregion

	#region used to set up some information
	public void SetInformation(string s) {
		infoText.text = s;
		infoText.gameObject.SetActive(true);
	}

	public void SetEnemiesAlive() {
		aliveEnemiesCounter += 1;
		aliveEnemiesText.text = aliveEnemiesCounter.ToString();
	}

	public void SetEnemiesKilled() {
		aliveEnemiesCounter -= 1;
		aliveEnemiesText.text = aliveEnemiesCounter.ToString();
		killedEnemiesCounter += 1;
		killedEnemiesText.text = killedEnemiesCounter.ToString();
	}

	public void ShowKillingText(string s) {
		StopCoroutine(SetKillingText(s));
		StartCoroutine(SetKillingText(s));
	}
	#endregion

	/// <summary>
	/// Writes the text one frame after the coroutine starts.
	/// </summary>
	IEnumerator SetKillingText(string s) {
		yield return null;
		killingInfoText.text = s;
		killingInfoText.gameObject.SetActive(true);
	}

	#region used to start game play
	/// <summary>
	/// Starts play after the objective screen. Setting timeCheck starts the countdown, and the time
	/// bar and minimap follow the level's flags. SpawnPlayer must run before
	/// InitializeEnemyManager, because the enemies are given currentPlayer and playerCam.
	/// </summary>
	public void OkButton() {
		timeCheck = true;
		if(useTimeLimit == true) {
			timeBar.SetActive(true);
		}else {
			timeBar.SetActive(false);
		}

		if(useMinimap==true) {
			miniMap.SetActive(true);
		}else {
			miniMap.SetActive(false);
		}
		pauseButton.SetActive(true);
		gameObjectiveScreen.SetActive(false);
		SpawnPlayer();
		// Even a zero-second WaitForSeconds yields, so the enemies initialize on a later frame.
		StartCoroutine(InitializeEnemyManager(0));
		currentActiveLevel.CutSceneCompleted();
		gameplayScreen.SetActive(true);
		if(AdsManager.instance!=null) {
			AdsManager.instance.ShowAdmobBanner();
		}
		swipeTutorials.GetComponent<SwipeTutorial>().ShowSwipeTutorial();
	}

	private void SpawnPlayer() {
		currentPlayer = playerSpawner.SpawnPlayer();
		// Camera.main is read right after spawning and kept for enemy initialization.
		playerCam = Camera.main.gameObject;
		if(useMinimap==true) {
		miniMap.GetComponent<MapCanvasController>().playerTransform = currentPlayer.transform;
		}
	}

	System.Collections.IEnumerator InitializeEnemyManager(int t) {
		yield return new WaitForSeconds(t);
		EnemyManager.instance.Initialize(currentPlayer , playerCam);
	}
	#endregion

	#region uesd to respawn player
	System.Collections.IEnumerator SpawnPlayer(Transform t) {
		// Random.Range with integer arguments excludes its maximum, so the player is always lifted
		// by 2 units.
		currentPlayer.transform.position = currentPlayer.transform.position+new Vector3(0,UnityEngine.Random.Range(2,3),0);
		currentPlayer.SetActive(false);
		yield return new WaitForSeconds(0);
		// Reactivating the player and calling HealthController.Reset bring them back alive, and
		// timeCheck restarts the countdown.
		currentPlayer.SetActive(true);
		currentPlayer.GetComponent<HealthController>().Reset();
		timeCheck = true;
	}

	System.Collections.IEnumerator HideExplosion() {
		yield return new WaitForSeconds(2f);
		// Returns the explosion to the pool after 2 seconds, well before the enemies come back.
		ObjectPool.instance.PoolObject(bomb);
	}
	#endregion

	#region used to pause , resume go to menu ,etc.

	/// <summary>
	/// Shows the typed objective panel in place of the skip button and restores normal time.
	/// </summary>
	public void SkipCutScene() {
		skipButton.SetActive(false);
		gameObjectivePanelWithoutCutScene.SetActive(true);
		objectiveTextTyperwithOutCutScene.StartTexting(objectiveText);
		Time.timeScale = 1.0f;
	}

	public void ResumeGame() {
		Time.timeScale = 1.0f;
		timeCheck = true;
		gamePauseScreen.SetActive(false);
		//show admob banner
		if(AdsManager.instance!=null) {
			AdsManager.instance.ShowAdmobBanner();
		}
	}

	/// <summary>
	/// Each scene button shows an ad, shows the loading screen and resets timeScale. The time scale
	/// stays as set across scene loads and would otherwise leave the next scene frozen.
	/// </summary>
	public void RetryButton() {
		DisplayAds();
		loading.SetActive(true);
		Time.timeScale = 1.0f;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void MainMenuButton() {
		DisplayAds();
		loading.SetActive(true);
		Time.timeScale = 1.0f;
		SceneManager.LoadScene(canvasSceneName);
	}

	public void LevelsButton() {
		DisplayAds();
		loading.SetActive(true);
		Time.timeScale = 1.0f;
		SceneManager.LoadScene(canvasSceneName);
	}

	#region use to go to next level
	/// <summary>
	/// Advances the stored level index for the active map, then reloads this same scene.
	/// </summary>
	public void NextButton() {
		DisplayAds();
		if(PlayerPrefsManager.GetMap()==1) {
			PlayerPrefsManager.SetCurrentLevelOfStoryOne(PlayerPrefsManager.GetCurrentLevelOfStoryOne()+1);
		}else if(PlayerPrefsManager.GetMap()==2) {
			PlayerPrefsManager.SetCurrentLevelOfStoryTwo(PlayerPrefsManager.GetCurrentLevelOfStoryTwo()+1);
		}
		loading.SetActive(true);
		Time.timeScale = 1.0f;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
	#endregion

	/// <summary>
	/// Small helpers for UI events to show, hide or flip any object.
	/// </summary>
	public void SetTrue(GameObject target) {
		target.SetActive(true);
	}

	public void SetFalse(GameObject target) {
		target.SetActive(false);
	}

	public void ToggleObject(GameObject target) {
		target.SetActive(!target.activeSelf);
	}

	//used to initialize setting variable and also turn on and off
	public void InitializeSettings() {
		//check the sound
		if(PlayerPrefsManager.GetAmbientSound() == 3) {
			// A stored value of 3 turns a toggle on and any other value turns it off. TurnSound
			// and TurnMusic then enable or disable the audio objects to match.
			ambientSound.isOn = true;
		}else {
			ambientSound.isOn = false;
		}

		if(PlayerPrefsManager.GetAmbientColor() == 3) {
			amplifyColor.isOn = true;
		}else {
			amplifyColor.isOn = false;
		}

		//check the music
		if(PlayerPrefsManager.GetAmbientMusic() == 3) {
			ambientMusic.isOn = true;
		}else {
			ambientMusic.isOn = false;
		}

		TurnSound();
		TurnMusic();
	}

	/// <summary>
	/// Saves 3 or 0 from the toggle and applies it. The click plays after TurnSound, so with sound
	/// off its object is already inactive.
	/// </summary>
	public void Set_AmbientSound() {
		if(ambientSound.isOn) {
			PlayerPrefsManager.SetAmbientSound(3);
		}else {
			PlayerPrefsManager.SetAmbientSound(0);
		}
		TurnSound();
		buttonAudioSource.Play();
	}

	//also need to check for music is playing or not
	public void Set_AmbientMusic() {
		if(ambientMusic.isOn) {
			PlayerPrefsManager.SetAmbientMusic(3);
		}else {
			PlayerPrefsManager.SetAmbientMusic(0);
		}
		TurnMusic();
		buttonAudioSource.Play();
	}

	/// <summary>
	/// Only saves the preference; nothing in this class applies it.
	/// </summary>
	public void Set_AmplifyColor() {
		if(amplifyColor.isOn) {
			PlayerPrefsManager.SetAmbientColor(3);
		}else {
			PlayerPrefsManager.SetAmbientColor(0);
		}
		buttonAudioSource.Play();
	}

	/// <summary>
	/// Music is switched by activating or deactivating the GameObject of the music source.
	/// </summary>
	void TurnMusic() {
		bgMusicAudioSource.gameObject.SetActive(ambientMusic.isOn);
	}

	void TurnSound() {
		buttonAudioSource.gameObject.SetActive(ambientSound.isOn);
	}

	//used to display ads sequencially
	void DisplayAds() {
		// Skipped when PlayerPrefs "ShowAds" is 3. Otherwise each call shows one ad and moves the
		// static counter on: at 0 Unity Ads (or AdMob if it is not ready), at 1 AdMob, at 2
		// Chartboost (or AdMob if none is cached), then back to 0.
		if(PlayerPrefs.GetInt("ShowAds")!=3) {
			if(adsCounter==0) {
				if(Advertisement.IsReady()) {
					AdsManager.instance.ShowUnityAd();
				}else {
					AdsManager.instance.ShowAdmobInterstitial();
				}
				adsCounter = 1;
			}else if(adsCounter==1) {
				AdsManager.instance.ShowAdmobInterstitial();
				adsCounter = 2;
			}else if(adsCounter==2) {
				if(Chartboost.hasInterstitial(CBLocation.Default)) {
					AdsManager.instance.ShowChartboostInterstitial();
				}else {
					AdsManager.instance.ShowAdmobInterstitial();
				}
				adsCounter = 0;
			}
		}
	}

	/// <summary>
	/// Same fallback order as WatchVideoForRespawn. The skip arrives through AdsManager.skipLevel,
	/// and on failure the dialog closes the skip-level panel.
	/// </summary>
	public void SkipLevelWatchVideo() {
		//Check for unity
		if(Advertisement.IsReady()) {
			AdsManager.instance.ShowUnityRewardedVideoForSkipLevel();
		}else if(AdsManager.instance.rewardBasedVideo.IsLoaded()) {//Admob Reward Video is Loaded
			AdsManager.instance.ShowAdmobRewardBasedVideo(7);
		}else {
			infoDialoge.ShowInformation("Rewarded video can not loaded",skipLevel);
		}
	}

	/// <summary>
	/// Same fallback order for the doubled reward, which arrives through AdsManager.doubleReward.
	/// </summary>
	public void DoubleRewardVideo() {
		if(Advertisement.IsReady()) {
			AdsManager.instance.ShowUnityRewardedVideoForDoubleReward();
		}else if(AdsManager.instance.rewardBasedVideo.IsLoaded()) {
			AdsManager.instance.ShowAdmobRewardBasedVideo(3);
		}else {
			infoDialoge.ShowInformation("Video Failed to load",doubleReward);
		}
	}

	#endregion

	#region used to calculate time
	/// <summary>
	/// Counts seconds down by deltaTime. When they reach 0, it refills them to 59 and takes a
	/// minute; with no minutes left, both stay 0. Example: from 1:00, seconds become 59 and minutes
	/// 0. When the seconds fall to 0 again, TimeFailed runs and clears timeCheck, which stops the
	/// countdown.
	/// </summary>
	public void TimeDown()
	{
		if(timeCheck) {
			if(seconds <= 0) {
				seconds = 59;
				if(minutes >= 1) {
					minutes -= 1;
				}else {
					minutes = 0;
					seconds = 0;
					timeText.text = minutes.ToString("f0")+":0"+seconds.ToString("f0");
				}
			}else {
				seconds -= Time.deltaTime;
				string minute;
				// Pads both parts to two digits, so 2 minutes and 7.4 seconds show as "02:07".
				if(minutes < 10) {
					minute = "0" + minutes.ToString();
				}else {
					minute = minutes.ToString();
				}
			
				string second;
				if(seconds < 10) {
					second = "0" + Mathf.FloorToInt(seconds).ToString();
				}else {
					second = Mathf.FloorToInt(seconds).ToString();
				}
				timeText.text = minute+":"+second;
			}
			//On Alarm Effect
			if(minutes<=0 && seconds<=10 && !alarmCheck) {
				alarmCheck = true;
				//play alarm sound
				source.PlayOneShot(alarm);
			}
			//Time is Ended
			if(minutes<=0 && seconds<=0) {
				//play last lose sound
				source.PlayOneShot(loseEffect);
				TimeFailed();
			}
		}
	}
	#endregion

	#region old loading Sceen system
	/// <summary>
	/// Loads a scene asynchronously while the radial and percentage follow progress; 0.45 shows
	/// "45%". At exactly 0.9, both jump to full and scene activation is allowed.
	/// </summary>
	IEnumerator LoadTheLevel(int sceneIndex) {
		ao=SceneManager.LoadSceneAsync(sceneIndex);
		loadingRadial.fillAmount=0;
		loadingText.text=string.Empty;
		loading.SetActive(true);
		while(!ao.isDone)
		{
			loadingRadial.fillAmount = ao.progress;
			loadingText.text = (int)(ao.progress*100)+"%";
			if(ao.progress == 0.9f) {
				loadingRadial.fillAmount = 1;
				loadingText.text = 100+"%";
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
	}

	IEnumerator LoadTheLevel(string sceneName) {
		ao=SceneManager.LoadSceneAsync(sceneName);
		loading.SetActive(true);
		loadingRadial.fillAmount=0;
		loadingText.text=string.Empty;
		while(!ao.isDone)
		{
			loadingRadial.fillAmount = ao.progress;
			loadingText.text = (int)(ao.progress*100)+"%";
			if(ao.progress == 0.9f) {
				loadingRadial.fillAmount = 1;
				loadingText.text = 100+"%";
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
	}
	#endregion
}
