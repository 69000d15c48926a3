/*
 * Runs the main menu. Each enable refreshes the top bar, hides the banner, asks for a name if none
 * is saved, sets the no-ads button and loads the settings toggles. Start reports achievements and
 * leaderboard scores. Update handles Escape and polls AdsManager for a rewarded-video flag, and
 * the public methods are button handlers for rewards, purchases and links.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour
{
    public AudioSource buttonAudioSource;

    GameObject mainMenuScreen;
	public TopBarScript topBar;

    public CharacterSelection gearSelection;

	public Settings settings;
	public GameObject nameDialouge;
	public GameObject noAdsPanel;
	public GameObject noAdButton;
    public GameObject exitButton;

	[Header("In App")]
	[Space(2)]
    bool playerReward;
	public InfoDialoge infoDialoge;

   void OnEnable()
    {
        topBar.Initialization();

		// AdsManager may not exist yet, so the banner is hidden only when it does.
		if (AdsManager.instance != null) {
			AdsManager.instance.HideAdmobBanner ();
		}
		InitializeName ();
		CheckForAdButton ();//this function is to give player Ads free checked
		CheckForExitButton ();
		settings.Initialization ();
    }

    void Start()
    {
        mainMenuScreen = this.gameObject;
		PlayServicesInit ();
	}

	/// <summary>
	/// Re-reports every achievement tier met on each menu start. Fewer than 10 kills report none.
	/// </summary>
	void PlayServicesInit(){

		// Tiers are cumulative, e.g. 35 kills reports the 10 and 20 achievements. Each report
		// passes 100.
		if (PlayerPrefsManager.GetEnemyKilled() >= 10 && PlayerPrefsManager.GetEnemyKilled() < 20) {

			PlayServices.instance.Achivement_EnemyKill10 (100);

		} else if (PlayerPrefsManager.GetEnemyKilled () >= 20 && PlayerPrefsManager.GetEnemyKilled () < 50) {

			PlayServices.instance.Achivement_EnemyKill10 (100);
			PlayServices.instance.Achivement_EnemyKill20 (100);

		} else if (PlayerPrefsManager.GetEnemyKilled () >= 50 && PlayerPrefsManager.GetEnemyKilled () < 100) {

			PlayServices.instance.Achivement_EnemyKill10 (100);
			PlayServices.instance.Achivement_EnemyKill20 (100);
			PlayServices.instance.Achivement_EnemyKill50 (100);

		} else if (PlayerPrefsManager.GetEnemyKilled () >= 100) {

			PlayServices.instance.Achivement_EnemyKill10 (100);
			PlayServices.instance.Achivement_EnemyKill20 (100);
			PlayServices.instance.Achivement_EnemyKill50 (100);
			PlayServices.instance.Achivement_EnemyKill100 (100);

		}


		// Cash is submitted as the max-score leaderboard value.
		PlayServices.instance.Leaderboard_MaxScore(PlayerPrefsManager.GetCash());
		PlayServices.instance.Leaderboard_EnemyKill(PlayerPrefsManager.GetEnemyKilled());


	}
	void CheckForAdButton(){

		// Follows the same rule as the level-select screen, for a single button.
		if (PlayerPrefsManager.GetHaveIAP() == 3) {
			if (PlayerPrefsManager.GetAdsPurchased () == 3) {

				noAdButton.SetActive (false);

			} else {

				noAdButton.SetActive (true);

			}

		} else {

			noAdButton.SetActive (false);

		}
	}
    void CheckForExitButton()
    {
        exitButton.SetActive(true);
    }
	public void InitializeName(){

		// 3 is the value NameManager.SetName stores once a name is entered; any other value
		// reopens the dialog.
		if (PlayerPrefsManager.GetIsPlayerNameSet() != 3) {

			nameDialouge.SetActive (true);

		}
	

	}
	void Update()
	{
		// Escape, which is also the Android back key, quits through Exit.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Exit();
		}

		if (AdsManager.instance != null) {

							if (AdsManager.instance.mainMenuReward) {

								// Cleared before the reward, so one video pays out once.
								AdsManager.instance.mainMenuReward = false;
								GoogleRewardPlayer ();
							}
		} 

	}


    public void ShowAchievements()
    {
        if (PlayServices.instance != null)
            PlayServices.instance.ShowAchievementUI();
    }


    public void CharacterSelection()
    {

        // mainMenuScreen is set in Start, so this needs Start to have run.
        gearSelection.TakeMyReference(mainMenuScreen);
        mainMenuScreen.SetActive(false);
        gearSelection.gameObject.SetActive(true);

    }



    public void ShowLeaderboard()
    {

        if (PlayServices.instance != null)
            PlayServices.instance.ShowLeaderboardUI();

    }

    public void GetFreeCoins()
	{
        buttonAudioSource.Play();

        // Uses the same fallback order as level selection, passing 5 instead of 6 to the AdMob
        // call.
        if (Advertisement.IsReady())
        {
            AdsManager.instance.ShowUnityRewardedVideoForMainMenu();
        }
        else if(AdsManager.instance.rewardBasedVideo.IsLoaded())
		{
			AdsManager.instance.ShowAdmobRewardBasedVideo(5);
		}
        else
        {
            NoMainMenuReward();
        }
	}

	public void YesMainMenuReward(){

		PlayerPrefsManager.SetCash(100);

		infoDialoge.ShowInformation ("You received coins");

		topBar.Initialization ();

	}

	void GoogleRewardPlayer(){

		PlayerPrefsManager.SetCash(100);

		infoDialoge.ShowInformation ("You received coins");

		topBar.Initialization ();

	}

	public void NoMainMenuReward (){

		infoDialoge.ShowInformation ("No video found! Try again later.");

	}

	public void YesNoAdsPurchased(){

		PlayerPrefsManager.SetAdsPurchased (3);

		CheckForAdButton ();

		infoDialoge.ShowInformation ("Congratulation! You removed ads", noAdsPanel);

	}
	public void YesUnlockAllPurchased(){

	}
	public void InappFailedButton(){

		CheckForAdButton ();
		infoDialoge.ShowInformation ("Sorry! In App failed", noAdsPanel);

	}
		public void Exit()
        {
        buttonAudioSource.Play();

        Application.Quit();
    }



    public void RateUs()
    {
        buttonAudioSource.Play();

        // Opens the store page of this app, found by its own identifier.
        Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);
    }

	public void Promotion(string s){
        buttonAudioSource.Play();

        // s is the package identifier of the app to open.
        Application.OpenURL ("http://play.google.com/store/apps/details?id=" + s);

	}
    public void MoreGames()
    {
        buttonAudioSource.Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");

    }

    public void FaceBook()
    {
        buttonAudioSource.Play();

        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }

    public void ToggleObject(GameObject target)
    {
        buttonAudioSource.Play();

        // Flips the target's active state, so the same button both opens and closes it.
        target.SetActive(!target.activeSelf);
    }
    public void OpenURL(string val)
    {
        buttonAudioSource.Play();

        Application.OpenURL(val);
    }
}
