/*
 * Drives the level-selection screen: pages of numbered level buttons, lock state, map choice,
 * scene loading with a progress display, rewarded videos and in-app purchase buttons. Paging works
 * through levelCounter and buttonCheck, which hold the next number to write and whether the last
 * move was forward. levelNumber keeps the number shown on each button, so LoadLevel can turn a
 * button id into a level. Rewards from Google ads arrive as a flag on AdsManager that Update
 * polls, and interstitials rotate through ShowAdInTurn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LevelSelect : MonoBehaviour {
	GameObject levelSelectionScreen;

	/// <summary>
	/// Static, so the ad rotation position survives this screen being rebuilt during a session.
	/// </summary>
	public static int adsCounter = 0;

	public CharacterSelection gearSelection;

	public GameObject modeSelection;
	public GameObject levelsPage;
	public Image mapImage;
	public Sprite[] mapImages;
	public Text mapText;
	public string[] mapTexts;
	public Text[] levels;

	[Header("Scenes Names")]
	[Space(1)]
	public string storySceneName_One="StoryOne_Levels";
	public string storySceneName_Two="StoryTwo_Levels";
	public string storySceneName_Three="StoryThree_Levels";

	bool buttonCheck;

	int levelCounter =1;
	public GameObject previousButton;

	/// <summary>
	/// Holds one entry per button, so levels may have at most 10 entries or the paging writes
	/// throw.
	/// </summary>
	public int[] levelNumber = new int[10];

	public TopBarScript topBar;

	public AudioSource buttonAudioSource;

	[Header("Loading")]
	[Space(2)]
	private AsyncOperation ao;
	public GameObject Loading;
	public Image loadingRadial;
	public Text loadingText;

	[Header("In App Menu")]
	[Space(2)]
	public InfoDialoge infoDialoge;
	public GameObject noAdsPanel;
	public GameObject unockAllPanel;
	public GameObject[] noAdButton;
	public GameObject[] unlockAllButton;


	void OnEnable(){
		topBar.Initialization ();
		CheckForAdButton ();//This function is for checking for NO Ad FREE button
	}
	void Start(){

		InitializeLevels ();

		// This is set after InitializeLevels, and CharacterSelection relies on Start having run.
		levelSelectionScreen = this.gameObject;
	
	}

	/// <summary>
	/// Returns to the first page with the previous button hidden; LevelReseter also calls this when
	/// the map changes.
	/// </summary>
	public void InitializeLevels(){

		levelCounter = 1;
		buttonCheck = true;
		previousButton.SetActive (false);
		SetButtonOnStart ();

	}
	void SetButtonOnStart(){

		// Numbers the buttons upward from levelCounter and leaves it one past the last, e.g. five
		// buttons show 1 to 5 and leave 6.
		for (int i = 0; i < levels.Length; i++) {
			levels [i].text = levelCounter.ToString ();
			levelNumber [i] = levelCounter;

			if(i!=levels.Length){levelCounter++;}
		}

	}
	public void NextButton (){
		buttonAudioSource.Play();

		// After a forward move levelCounter already points to the next page. After a back move it
		// points to the current page's first number, so one page length is added. With five
		// buttons, moving from page 1 to page 2 writes 6 to 10 and leaves 11.
		if(!buttonCheck){
			levelCounter += levels.Length;
		}

		for (int i = 0; i < levels.Length; i++) {
			levels [i].text = levelCounter.ToString ();
			levelNumber [i] = levelCounter;
			if(i!=levels.Length){levelCounter++;}
		}


		buttonCheck = true;
		previousButton.SetActive (true);
	}

	public void PreviousButton (){
		buttonAudioSource.Play();
		
		if(levelCounter>1){
			// After a forward move this first rewinds to the current page start, then the loop
			// counts down over the buttons. E.g. from 11 with five buttons: the counter becomes 6,
			// the buttons get 1 to 5, and levelCounter ends at 1.
			if(buttonCheck){
				levelCounter -= levels.Length;
			}
				
			for (int i = levels.Length; i > 0; i--) {
				levelCounter--;

				levels [i-1].text = levelCounter.ToString ();
				levelNumber [i-1] = levelCounter;

			}
		}




		buttonCheck = false;
	}

    private void Update()
    {
        if(AdsManager.instance != null)
		{
			if (AdsManager.instance.levelSelectionReward)
			{
				// The flag is cleared before the reward, so each completed video pays out once.
				AdsManager.instance.levelSelectionReward = false;
				GoogleRewardPlayer();
			}
		}

    }

    public void SetMap(int value){
		
		// value is 1-based, so map 1 uses mapImages[0] and mapTexts[0]. The choice is saved for
		// LoadLevel and the in-level loaders.
		mapImage.GetComponent<Image> ().sprite = mapImages [value-1];
		mapText.GetComponent<Text> ().text = mapTexts [value-1];
		PlayerPrefsManager.SetMap (value);
	
	}
	public void CheckLocks(){

		// Lock state always comes from story one's unlocked count, whatever map is selected.
		int unlockedLevels= PlayerPrefsManager.GetLevelsOfStory_One ();
		// Unlocked count is capped at the button count, so buttons with index below unlockedLevels
		// are usable and the rest show their lock child.
		if(unlockedLevels>levels.Length){unlockedLevels=levels.Length;}

		for (int i = 0; i < levels.Length; i++) {

			levels[i].transform.GetChild (0).GetComponent<Text> ().text=string.Empty;
			// Labels show i+1, the position on the first page, not the paged number.
			levels[i].transform.GetChild (0).GetComponent<Text> ().text = (i+1).ToString();

			// E.g. with three unlocked, buttons 0 to 2 are open and the rest are locked.
			if(unlockedLevels>i){
				levels [i].transform.GetChild (1).gameObject.SetActive (false);
				levels [i].GetComponent<Button> ().interactable = true;

			}
			else{
				levels [i].transform.GetChild (1).gameObject.SetActive (true);
				levels [i].GetComponent<Button> ().interactable = false;
			}

		}



	}

	public void GetFreeCoins()
	{
		buttonAudioSource.Play();

		// Tries the Unity Ads rewarded video first, then the AdMob rewarded video, and reports no
		// video if neither is ready.
		if (Advertisement.IsReady())
		{
			AdsManager.instance.ShowUnityRewardedVideoForLevelSelection();
		}
		else if(AdsManager.instance.rewardBasedVideo.IsLoaded())
		{
			AdsManager.instance.ShowAdmobRewardBasedVideo(6);
		}
		else
		{
			NoLevelSelectReward();
		}
	}

	public void CharacterSelection(){

		// Passes this screen so the gear screen can reactivate it when it closes.
		gearSelection.TakeMyReference (levelSelectionScreen);
		levelSelectionScreen.SetActive (false);
		gearSelection.gameObject.SetActive (true);

	}

	public void YesLevelSelectReward(){
		
		// Passes 100 to SetCash, then refreshes the top bar so the cash display updates.
		PlayerPrefsManager.SetCash(100);

		infoDialoge.ShowInformation ("You received coins");

		topBar.Initialization ();

	}
	void GoogleRewardPlayer(){

		PlayerPrefsManager.SetCash(100);

		infoDialoge.ShowInformation ("You received coins");

		topBar.Initialization ();

	}

	public void NoLevelSelectReward (){

		infoDialoge.ShowInformation ("No video found! Try again later.");

	}

	public void YesNoAdsPurchased(){

		PlayerPrefsManager.SetAdsPurchased (3);

		CheckForAdButton ();

		infoDialoge.ShowInformation ("Congratulation! You removed ads", noAdsPanel);

	}

	public void InappFailedButton(){

		CheckForAdButton ();
		infoDialoge.ShowInformation ("Sorry! In App failed", noAdsPanel);

	}
	public void YesUnlockAllLevel()
	{
		PlayerPrefsManager.SetUnlockAllLevels(3);
		UnLockAllLevels();
		CheckForAdButton();
		infoDialoge.ShowInformation("Congratulation! You removed ads", unockAllPanel);
	}
	public void InappFailedButtonUnlockPanal()
	{

		CheckForAdButton();
		infoDialoge.ShowInformation("Sorry! In App failed", unockAllPanel);

	}
	/// <summary>
	/// The no-ads and unlock-all buttons show only when the IAP flag is 3, and each group hides
	/// once its own purchase flag is 3.
	/// </summary>
	void CheckForAdButton(){

		if (PlayerPrefsManager.GetHaveIAP() == 3) {
			if (PlayerPrefsManager.GetAdsPurchased () == 3) {

				foreach (var button in noAdButton) {

					button.SetActive (false);

				}

			} else {

				foreach (var button in noAdButton) {

					button.SetActive (true);

				}
			}

			if (PlayerPrefsManager.GetUnlockAllLevels() == 3 )
			{
				foreach (var button in unlockAllButton)
				{

					button.SetActive(false);

				}

			}
			else
			{
				foreach (var button in unlockAllButton)
				{

					button.SetActive(true);

				}
			}

		} else {

			foreach (var button in noAdButton) {

				button.SetActive (false);

			}

			foreach (var button in unlockAllButton)
			{

				button.SetActive(false);

			}
		}

	}

	public void UnLockAllLevels()
	{
		// Marks every button's level as unlocked for story one, then redraws the locks.
		PlayerPrefsManager.SetLevelsOfStory_One(levels.Length);
		CheckLocks();
	}

	/// <summary>
	/// Maps 1 and 2 store the displayed level number minus one, so button id maps to the page's
	/// level; map 3 stores the raw button id, and writes to the story-one slot.
	/// </summary>
	public void LoadLevel(int id){
		buttonAudioSource.Play();

		// These are separate ifs, but the map holds a single value, so only one branch runs. E.g.
		// on page 2 of five buttons, id 0 shows 6, so map 1 stores 5.
		if(PlayerPrefsManager.GetMap()==1){

            PlayerPrefsManager.SetCurrentLevelOfStoryOne (levelNumber[id]-1);
			Debug.Log(levelNumber[id]-1);
			StartCoroutine (LoadTheLevel (storySceneName_One));
		}
		if(PlayerPrefsManager.GetMap()==2){
            PlayerPrefsManager.SetCurrentLevelOfStoryTwo (levelNumber[id]-1);

			StartCoroutine (LoadTheLevel (storySceneName_Two));
		}
		if(PlayerPrefsManager.GetMap()==3){
            PlayerPrefsManager.SetCurrentLevelOfStoryOne (id);

			StartCoroutine (LoadTheLevel (storySceneName_Three));
		}

	}

	IEnumerator LoadTheLevel (int sceneIndex){

		ao = SceneManager.LoadSceneAsync (sceneIndex);

		
		loadingRadial.fillAmount = 0;
		loadingText.text = string.Empty;
		Loading.SetActive (true);

		// Unity's async load reports progress up to 0.9 while loading; from that point the display
		// is forced to 100%.
		while (!ao.isDone) {

			loadingRadial.fillAmount = ao.progress;

			loadingText.text = ((int)(ao.progress*100)).ToString()+"%";

			if (ao.progress == 0.9f) {

				loadingRadial.fillAmount = 1.0f;
				loadingText.text = 100.ToString()+"%";
				ao.allowSceneActivation = true;

			}

			yield return null;
		}

	}

	IEnumerator LoadTheLevel (string sceneName){

		ao = SceneManager.LoadSceneAsync (sceneName);

		// Unlike the int overload, this one shows the loading panel before resetting the bar and
		// text.
		Loading.SetActive (true);
		loadingRadial.fillAmount = 0;
		loadingText.text = string.Empty;

		while (!ao.isDone) {

			loadingRadial.fillAmount = ao.progress;

			loadingText.text = ((int)(ao.progress*100)).ToString()+"%";

			if (ao.progress == 0.9f) {

				loadingRadial.fillAmount = 1.0f;
				loadingText.text = 100.ToString()+"%";
				ao.allowSceneActivation = true;

			}

			yield return null;
		}

	}

	public void AdsOnBackButton(){
		// Uses the static adsCounter, so the rotation continues across back presses.
		ShowAdInTurn(ref adsCounter);
	}

	/// <summary>
	/// The rotation itself, on the caller's own counter; the gun screen runs it on its counter too.
	/// </summary>
	public static void ShowAdInTurn(ref int counter){
		// Ads are skipped entirely while the "ShowAds" pref is 3, and the counter does not move
		// then.
		if(PlayerPrefs.GetInt("ShowAds")!=3)
		{
			// The rotation runs 0 → 1 → 2 → 0: a Unity ad or an AdMob fallback, then AdMob, then
			// Chartboost, or AdMob plus a Chartboost recache for next time.
			if (counter == 0)
			{
				if (Advertisement.IsReady())
				{
					AdsManager.instance.ShowUnityAd();
				}
				else
				{
					AdsManager.instance.ShowAdmobInterstitial();
				}
				counter = 1;
			}
			else if (counter == 1)
			{
				AdsManager.instance.ShowAdmobInterstitial();
				counter = 2;
			}
			else if (counter == 2)
			{
				if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
				{
					AdsManager.instance.ShowChartboostInterstitial();
				}
				else
				{
					AdsManager.instance.ShowAdmobInterstitial();
					ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
				}

				counter = 0;
			}

		}

	}

}
