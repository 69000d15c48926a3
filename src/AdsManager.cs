using UnityEngine;
using GoogleMobileAds.Api;
using System;
using ChartboostSDK;
using UnityEngine.Advertisements;
public class AdsManager : MonoBehaviour {

    #region Ads
    public static AdsManager instance = null;
    public enum AdMode
    {
        TestMode,
        LiveMode
    };
    public AdMode adMode;
    private bool testMode;
    #endregion

    #region Admob
    [Header ("Admob")]
    [Space (2)]
    public string androidAppId;
    public string iOSAppId;

    public string androidBanner;
    public string androidInterstitial;
    public string androidRewardVideo;


    public string iOSBanner;
    public string iOSInterstitial;
    public string iOSRewardVideo;

    BannerView bannerView;
    InterstitialAd interstitial;
    public RewardBasedVideoAd rewardBasedVideo;
    float deltaTime = 0.0f;
    static string outputMessage = string.Empty;

    int admobRewardPurpose;
    #endregion

    [Header ("Chartboost")]
    [Space (2)]
    #region Chartboost
    int chartboostRewardPupose;
    #endregion

    [HideInInspector]public bool mainMenuReward;
    [HideInInspector]public bool levelSelectionReward;
    [HideInInspector]public bool playerSelectionReward;
    [HideInInspector]public bool gameplayNativeReward;
    [HideInInspector]public bool doubleReward;
    [HideInInspector]public bool reSpawnPlayer;
    [HideInInspector]public bool skipLevel;


    public void Awake()
    {
        if (instance == null) 
        {
            instance = this;
        } 
        else if (instance != null)
        {
            Destroy (gameObject);
        }

        if (adMode == AdMode.TestMode)
        {
            testMode = true;
        }
        else if (adMode == AdMode.LiveMode) 
        {
            testMode = false;
        }
        DontDestroyOnLoad (gameObject);
    }

    void OnEnable()
    {
#if !UNITY_EDITOR
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;

#endif
    }
    void OnDisable()
    {
#if !UNITY_EDITOR
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;

#endif
    }
	
	
	public void Start()
	{
        string appId = string.Empty;
        if (testMode) 
        {
        appId = "ca-app-pub-3940256099942544~3347511713";
        }
        else 
        {
#if UNITY_IOS
        appId = iOSAppId;
#else
        appId = androidAppId;
#endif
        }


		MobileAds.Initialize(appId);

        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        RequestBanner();
        RewardToFalse();
        RequestInterstitial();
		RequestRewardBasedVideo();

        HideAdmobBanner();

        //Chartboost
       
#if !UNITY_EDITOR
        ChartboostSDK.Chartboost.setAutoCacheAds (true);
#endif
    }

    private 	void RewardToFalse()
    {
       
        mainMenuReward = false ;
        levelSelectionReward = false;
        playerSelectionReward = false ;
        gameplayNativeReward = false ;
        doubleReward = false ;
		reSpawnPlayer = false;
        skipLevel = false;
    }

	
	// Returns an ad request with custom ad targeting.
	private AdRequest CreateAdRequest()
	{
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice("6AB50A65B5797838C88B98C97AC9B7F0")
			.AddKeyword("game")
			.SetGender(Gender.Male)
			.SetBirthday(new DateTime(1985, 1, 1))
			.TagForChildDirectedTreatment(false)
			.AddExtra("color_bg", "9B30FF")
			.Build();

		return request;
	}

	public void RequestBanner()
	{
        string local_ad_unit_id = string.Empty;
        if (testMode) 
        {
        local_ad_unit_id = "ca-app-pub-3940256099942544/6300978111";
        }else 
        {
#if UNITY_IOS
        local_ad_unit_id = iOSBanner;
#else
        local_ad_unit_id = androidBanner;
#endif
        }

        // Clean up banner ad sample.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }

        // Create a 320x50 banner at the top of the screen.
        bannerView = new BannerView(local_ad_unit_id, AdSize.Banner, AdPosition.Top);

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.OnAdOpening += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        bannerView.LoadAd(CreateAdRequest());
	}
	
	private void RequestInterstitial()
	{
        string local_ad_unit_id = string.Empty;
        if (testMode) 
        {
        local_ad_unit_id = "ca-app-pub-3940256099942544/1033173712";
        }
        else 
        {
#if UNITY_IOS
        local_ad_unit_id = iOSInterstitial;
#else
        local_ad_unit_id = androidInterstitial;
#endif
        }
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        interstitial = new InterstitialAd(local_ad_unit_id);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        interstitial.LoadAd(CreateAdRequest());

    }

	 private void RequestRewardBasedVideo()
    {
       
        string local_ad_unit_id = string.Empty;
        if (testMode) 
        {
        local_ad_unit_id = "ca-app-pub-3940256099942544/5224354917";
        }else 
        {
#if UNITY_IOS
        local_ad_unit_id =   iOSRewardVideo;
#else
        local_ad_unit_id =   androidRewardVideo;
#endif
        }
        rewardBasedVideo.LoadAd(CreateAdRequest(), local_ad_unit_id);
    }

    public void ShowAdmobInterstitial()
	{
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		} else {
			print("Interstitial is not ready yet");
			RequestInterstitial ();
		}
	}

    public void ShowAdmobBanner()
    {
        bannerView.Show();
    }

    public void HideAdmobBanner()
    {
        bannerView.Hide();
    }

    public void ShowAdmobRewardBasedVideo(int purpose)
    {
        if (rewardBasedVideo.IsLoaded()) 
        {
            admobRewardPurpose = purpose;
            rewardBasedVideo.Show();
        } 
        else 
        {
            print ("Reward based video ad is not ready yet");
        }

        RequestRewardBasedVideo ();
    }

    public void ShowChartboostInterstitial()
    {
        #if !UNITY_EDITOR
        Chartboost.showInterstitial(CBLocation.Default);
        #endif
    }

    public void ShowChartboostRewardedVideo(int purpose)
    {
        chartboostRewardPupose = purpose;
        #if !UNITY_EDITOR
        Chartboost.showRewardedVideo (CBLocation.Default);
        #endif
   }

    // UNITY ADs
    public void ShowUnityAd()
    {
       
        Advertisement.Show ();
    }
	public void ShowUnityRewardedVideoForRespawn()
    {
       #if !UNITY_WEBGL
               string placementId = "rewardedVideo";
               if (placementId.Equals(string.Empty)) placementId = null;

               ShowOptions options = new ShowOptions();
               options.resultCallback = AdCallbackhandlerForRespawn;

               if(Advertisement.IsReady(placementId))
               {
                  Advertisement.Show(placementId, options);
               }
#endif
    }

    public void ShowUnityRewardedVideoForDoubleReward()
    {
        #if !UNITY_WEBGL
               string placementId = "rewardedVideo";
               if (placementId.Equals(string.Empty)) placementId = null;

               ShowOptions options = new ShowOptions();
               options.resultCallback = AdCallbackhandlerForDoubleReward ;

               if(Advertisement.IsReady(placementId))
               {
                  Advertisement.Show(placementId, options);
               }
#endif
    }

    public void ShowUnityRewardedVideoForSkipLevel()
    {
        #if !UNITY_WEBGL
               string placementId = "rewardedVideo";
               if (placementId.Equals(string.Empty)) placementId = null;

               ShowOptions options = new ShowOptions();
               options.resultCallback = AdCallbackhandlerForSkipLevel;

               if(Advertisement.IsReady(placementId))
               {
                  Advertisement.Show(placementId, options);
               }
#endif
    }

    public void ShowUnityRewardedVideoForGameplayCoins()
    {
        #if !UNITY_WEBGL
               string placementId = "rewardedVideo";
               if (placementId.Equals(string.Empty)) placementId = null;

               ShowOptions options = new ShowOptions();
               options.resultCallback = AdCallbackhandlerForGameplayCoins ;

               if(Advertisement.IsReady(placementId))
               {
                  Advertisement.Show(placementId, options);
               }
#endif
    }

    public void ShowUnityRewardedVideoForCharacterSelectCoins()
    {
        #if !UNITY_WEBGL
               string placementId = "rewardedVideo";
               if (placementId.Equals(string.Empty)) placementId = null;

               ShowOptions options = new ShowOptions();
               options.resultCallback = AdCallbackhandlerForCharacterSelectCoins;

               if(Advertisement.IsReady(placementId))
               {
                  Advertisement.Show(placementId, options);
               }
#endif
    }

    public void ShowUnityRewardedVideoForMainMenu()
    {
        #if !UNITY_WEBGL
               string placementId = "rewardedVideo";
               if (placementId.Equals(string.Empty)) placementId = null;

               ShowOptions options = new ShowOptions();
               options.resultCallback = AdCallbackhandlerForMainMenu;

               if(Advertisement.IsReady(placementId))
               {
                  Advertisement.Show(placementId, options);
               }
#endif
    }

    public void ShowUnityRewardedVideoForLevelSelection()
    {
        #if !UNITY_WEBGL
               string placementId = "rewardedVideo";
               if (placementId.Equals(string.Empty)) placementId = null;

               ShowOptions options = new ShowOptions();
               options.resultCallback = AdCallbackhandlerForLevelSelection;

               if(Advertisement.IsReady(placementId))
               {
                  Advertisement.Show(placementId, options);
               }
#endif
    }
    void AdCallbackhandlerForRespawn(ShowResult result)
    {
        switch(result)
    {
        case ShowResult.Finished:
            GameStateManager.instance.RespawnPlayer();
            break;
        case ShowResult.Skipped:
             GameStateManager.instance.RewardedVideoFailed();
            break;
        case ShowResult.Failed:
            GameStateManager.instance.RewardedVideoFailed();
            break;
    }
    }
    void AdCallbackhandlerForDoubleReward(ShowResult result)
    {
        switch(result)
    {
        case ShowResult.Finished:
            GameStateManager.instance.DoubleTheReward();
            break;
        case ShowResult.Skipped:
            GameStateManager.instance.RewardedVideoFailed();
            break;
        case ShowResult.Failed:
            GameStateManager.instance.RewardedVideoFailed();
            break;
    }
    }

    void AdCallbackhandlerForSkipLevel(ShowResult result)
    {
        switch(result)
    {
        case ShowResult.Finished:
            GameStateManager.instance.SkipTheLevel();
            break;
        case ShowResult.Skipped:
            GameStateManager.instance.RewardedVideoFailed();
            break;
        case ShowResult.Failed:
            GameStateManager.instance.RewardedVideoFailed();
            break;
    }
    }

    void AdCallbackhandlerForGameplayCoins(ShowResult result)
    {
        switch(result)
        {
        case ShowResult.Finished:
            Debug.Log ("Gameplay Coins Handler");
            break;
        case ShowResult.Skipped:
            break;
        case ShowResult.Failed:
            break;
        }
    }

    void AdCallbackhandlerForCharacterSelectCoins(ShowResult result)
    {
        switch(result)
    {
        case ShowResult.Finished:
            FindObjectOfType<CharacterSelection> ().YesCharacterSelectionReward ();
            Debug.Log ("Character Select Handler");
            break;
        case ShowResult.Skipped:
            FindObjectOfType<CharacterSelection> ().NoCharacterSelectionReward ();
            break;
        case ShowResult.Failed:
            FindObjectOfType<CharacterSelection> ().NoCharacterSelectionReward ();
            break;
    }
    }
    void AdCallbackhandlerForMainMenu(ShowResult result)
    {
        switch(result)
    {
        case ShowResult.Finished:
            FindObjectOfType<MainMenu> ().YesMainMenuReward ();
            Debug.Log ("Main Menu Handler");
            break;
        case ShowResult.Skipped:
            FindObjectOfType<MainMenu> ().NoMainMenuReward ();
            break;
        case ShowResult.Failed:
            FindObjectOfType<MainMenu> ().NoMainMenuReward ();
            break;
    }
    }

    void AdCallbackhandlerForLevelSelection(ShowResult result)
    {
        switch(result)
    {
        case ShowResult.Finished:
            FindObjectOfType<LevelSelect> ().YesLevelSelectReward();
            Debug.Log ("Level Selection Handler");
            break;
        case ShowResult.Skipped:
            FindObjectOfType<LevelSelect> ().NoLevelSelectReward();
            break;
        case ShowResult.Failed:
            FindObjectOfType<LevelSelect> ().NoLevelSelectReward ();
            break;
    }
    }



    //CHARTBOOST

    void didCompleteRewardedVideo(CBLocation location, int reward) 
    {
        if (chartboostRewardPupose == 2 ) 
        {
                GameStateManager.instance.SkipTheLevel();
        }
        else if (chartboostRewardPupose == 3 ) 
        {
                GameStateManager.instance.DoubleTheReward ();
        }
        else if (chartboostRewardPupose == 5 ) 
        {
            FindObjectOfType<MainMenu> ().YesMainMenuReward ();
        }
    }

    #region Admob Banner Callbacks
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }
    #endregion

    #region Admob Interstitial callbacks
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender,
        AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
        RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }
    #endregion

    #region Admob RewardedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
		
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender,
        AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");

         Debug.Log ("Closed Or Something else");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {


        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);

        if (admobRewardPurpose == 1)
        {
            gameplayNativeReward = true;
        }
        else if (admobRewardPurpose == 2)
        {
            reSpawnPlayer = true;
        }
        else if (admobRewardPurpose == 3)
        {
            doubleReward = true;
        }
        else if (admobRewardPurpose == 4)
        {
            playerSelectionReward = true;
        }
        else if (admobRewardPurpose == 5)
        {
            mainMenuReward = true;
        }
         else if (admobRewardPurpose == 6)
        {
            levelSelectionReward = true;
        }
        else if (admobRewardPurpose == 7)
        {
            skipLevel = true;
        }
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }


    #endregion


}
