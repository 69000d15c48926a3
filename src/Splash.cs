/*
 * Startup scene. Awake resets the time scale and can wipe saved data. On the first run it seeds
 * the default preferences, and on every launch it records whether in-app purchases are offered. If
 * ad consent is already stored, GDPRDone runs at once; otherwise the consent panel waits for
 * SeeReleventAds or SeeLessReleventAds. GDPRDone spawns the ad and play-services prefabs, then
 * loads the next scene by build index behind a progress display.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {

    [Header ("Game Info")]
    [Space (2)]
    public bool deleteAllWhenStart;
    /// <summary>
    /// Set in the inspector and written to PlayerPrefsManager on every launch, which also decides
    /// whether noAdsButton is shown.
    /// </summary>
    public IAP iap;
    public enum IAP
    {
        WithoutIAP,
        HaveIAP
    }

    [Header ("Ads")]
    [Space (2)]
    public GameObject chartboost;
    public GameObject admob;
    public GameObject playServices;

    [Header ("Panels")]
    [Space (2)]
    public GameObject noAdsButton;
    public GameObject gdprPanel;
    public InfoDialoge infoDialoge;
    public GameObject noAdsPanel;

    [Header("Loading")]
    [Space (2)]
	
	AsyncOperation ao;
    public GameObject loadingScreen;
    public Image loadingRadial;
    public Text loadingText;

    [Header("Splash")]
    [Space (2)]
    public int startDelay = 3;
    /// <summary>
    /// Cash granted only on the first run.
    /// </summary>
    public int startingScore =100;
	
	
	void Awake () 
    {
        // WaitForSeconds in LoadAfterDelay uses scaled time, so a time scale of 0 left over from
        // an earlier scene would stall the load.
        Time.timeScale = 1;
        if (deleteAllWhenStart) 
		{
            // Runs before the first-run check, so the defaults below are seeded again if
            // GetFirstRun then reads 0.
            PlayerPrefsManager.DeleteAllData ();
        }

        // Keeps the device screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // A stored value of 0 marks a first run; SetFirstRun(3) right below stops this block from
        // running again.
        if (PlayerPrefsManager.GetFirstRun() == 0) 
        {
            //means its first run

            PlayerPrefsManager.SetFirstRun (3);
            PlayerPrefsManager.SetAmbientSound (3);
            PlayerPrefsManager.SetAmbientMusic (3);

            PlayerPrefsManager.SetPlayerName ("Your Name");
            PlayerPrefsManager.SetIsPlayerNameSet(0);
			
			PlayerPrefsManager.SetLevelsOfStory_One(1);
            PlayerPrefsManager.SetLevelsOfStory_Two(1);

            PlayerPrefsManager.SetUnlockPlayer (0,3);
            PlayerPrefsManager.SetUnlockPlayer (1,3);
            PlayerPrefsManager.SetUnlockPlayer (2,3);
            PlayerPrefsManager.SetUnlockPlayer (3,3);
            PlayerPrefsManager.SetUnlockPlayer (4,3);
            PlayerPrefsManager.SetUnlockPlayer (5,3);
            PlayerPrefsManager.SetCurrentlySelectedPlayer (3);

            PlayerPrefsManager.SetSensitivity (3);
            PlayerPrefsManager.SetCash (startingScore);
        }

        // Evaluated on every launch, so the inspector choice overrides whatever was stored before.
        if (iap == IAP.HaveIAP) 
        {
            PlayerPrefsManager.SetHaveIAP (3);
            noAdsButton.SetActive (true);
        } 
        else 
        {
            PlayerPrefsManager.SetHaveIAP (0);
            noAdsButton.SetActive (false);
        }

        // A stored value of 3 means a consent choice was already made. Otherwise the loading
        // screen stays hidden until a panel button calls GDPRDone.
        if (PlayerPrefsManager.GetIsGDPRSet() == 3) 
        {
            GDPRDone ();
        } 
        else 
        {
            gdprPanel.SetActive (true);
            loadingScreen.SetActive (false);
        }
    }

    /// <summary>
    /// Stores GDPR value 0, and SeeLessReleventAds stores 1; both mark consent as set so that later
    /// launches skip the panel.
    /// </summary>
    public void SeeReleventAds()
    {
        PlayerPrefsManager.SetGDPRValue (0);
        PlayerPrefsManager.SetIsGDPRSet (3);

        GDPRDone ();
    }

    public void SeeLessReleventAds()
    {
        PlayerPrefsManager.SetGDPRValue (1);
        PlayerPrefsManager.SetIsGDPRSet (3);

        GDPRDone ();
    }

    /// <summary>
    /// SeeLessReleventAds already runs GDPRDone, so the ad objects are made once.
    /// </summary>
    public void YesNoAdsPurchased()
    {
        SeeLessReleventAds ();
        PlayerPrefsManager.SetAdsPurchased (3);
        infoDialoge.ShowInformation ("Congratulation! You removed ads", noAdsPanel);
    }

    /// <summary>
    /// Shows the failure message in noAdsPanel; no preference is changed.
    /// </summary>
    public void InappFailedButton()
    {
        infoDialoge.ShowInformation ("Sorry! In App failed", noAdsPanel);
    }

	/// <summary>
	/// Reached from Awake or from a consent button. The ad prefabs are created here, so they come
	/// only after consent is recorded.
	/// </summary>
	public void GDPRDone()
	{
		gdprPanel.SetActive (false);


        Instantiate (admob);
        Instantiate (chartboost);
        Instantiate (playServices);

        loadingScreen.SetActive (true);
        StartCoroutine (LoadAfterDelay ());

    }
	
	/// <summary>
	/// Resets the radial and the text so nothing stale shows during the delay, then loads the scene
	/// at the current build index plus one.
	/// </summary>
	private IEnumerator LoadAfterDelay()
    {
        loadingRadial.fillAmount = 0;
        loadingText.text =  string.Empty;
        
		loadingScreen.SetActive(true);
        
        yield return new WaitForSeconds(startDelay);

        StartCoroutine (LoadTheLevel (SceneManager.GetActiveScene ().buildIndex + 1));
    }

    private IEnumerator LoadTheLevel(int sceneIndex)
    {
        ao = SceneManager.LoadSceneAsync (sceneIndex);

        // Mirrors progress on each frame; for example, a progress of 0.45 fills the radial to 0.45
        // and shows "45 %".
        while (!ao.isDone) 
        {
            loadingRadial.fillAmount = ao.progress;
            loadingText.text = ((int)(ao.progress * 100)) + " %";

            // Unity's async progress stops at 0.9 once loading is done and only activation is
            // left, so the display jumps to full at that point.
            if (ao.progress == 0.9f) 
            {
                loadingRadial.fillAmount = 1;
                loadingText.text = 100 + " %";
                ao.allowSceneActivation = true;
            }
            yield return null; 
        }
    }
}
