using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Weapon selection screen. It shows one gun and its info panel at a time, sets the stat bars and
/// lock state for that gun, and handles buying, selecting, ad coin rewards and the purchase panels.
/// The guns, gunsInfo and charactersPrices arrays are all read with the same index, so each must be
/// at least as long as guns.
/// </summary>
public class CharacterSelection : MonoBehaviour
{
	//This is the character currently being selected
	private int currentCharacterIndex;


	//These are the characters in the scene
	public GameObject[] guns;


	// each character has its own stats info (the data of every gun)
	public GameObject[] gunsInfo;

	//Prices for all characters w.r.t index of character
	public int[] charactersPrices;

	public Tips tips;
	//When the player is locked, lockimage is shown
	public GameObject lockImageOfChar;

	//Select and purchase character buttons
	public GameObject selectCharacterButton;
	public GameObject purchaseCharacterButton;

	//imagefill for stats i.e how much damage will a weapon do
	public Image damageImg;
	//imagefill for stats i.e how accurate the bullet spread will be from the gun
	public Image accuracyImg;

	//imagefill for stats to determine weapon extensibilty
	public Image stabilityImg;
	//imagefill for stats i.e how quick the spawned bullet will travel
	public Image fireRateImg;
	//imagefill for stats to determine its range
	public Image rangeImg;
	//imagefill for stats to determine weapons clips
	public Image ammoImg;

	//Reference the cash and star texts for the top header
	public TopBarScript topBar;

	//text showing price of gun
	public Text gunPriceText;

	//audio source of buttons
	public AudioSource buttonAudioSource;


	private GameObject previousScreen;
	private GameObject characterSelectionScreen;


	//SpaceAttribute puts some space between any two variable
	[Header("Rewarded Video")]
	[Space(2)]
	public GameObject needCashDialoge;
    public GameObject unockAllPanel;
    public GameObject noAdsPanel;

    public GameObject unlockAllCharButton;
    public GameObject noAdButton;

    public InfoDialoge infoDialoge;

    /// <summary>
    /// Because this is static, one count is shared by all instances and persists while the app
    /// runs.
    /// </summary>
    public static int adsCounter = 0;


    /// <summary>
    /// Runs on every enable and reloads the saved gun. Hiding everything first leaves only the
    /// current gun and its info visible.
    /// </summary>
    void OnEnable( )
	{
		//Hides all charatcers
		HideAllCharacters( );


		//Initialize characters
		CharacterInitialization( );

		//Updates the cash and stars at the header
		topBar.Initialization( );


		//Update the prices of characters in the scene
		UpdatePrices( );


		//Checks for every character that whether it is locked or unlocked
		CheckForLocks( );

        CheckForAdButton( );
	}

	void Start( )
	{
		// This is assigned in Start, which runs after the first OnEnable. GoToPreviousScreen
		// therefore needs Start to have run, or this field is still null.
		characterSelectionScreen = this.gameObject;
	}


	void HideAllCharacters( )
	{
		//Hides all the guns in the game
		foreach( GameObject go in guns )
		{
			go.SetActive( false );
		}

		foreach( GameObject go in gunsInfo )
		{
			go.SetActive( false );
		}
	}


	//Initialize Characters
	void CharacterInitialization( )
	{
		//get the current character
		currentCharacterIndex = PlayerPrefsManager.GetCurrentlySelectedPlayer( );


		//Sets character's stats with repect to its index
		SetCharacterStats( currentCharacterIndex );

		//Sets the current character
		guns[currentCharacterIndex].SetActive( true );
		
		// for gun informations
		gunsInfo[currentCharacterIndex].SetActive( true );
	}



	//Updates prices of characters
	void UpdatePrices( )
	{
		// With four guns, charactersPrices needs at least four entries or this throws.
		gunPriceText.text = charactersPrices[currentCharacterIndex].ToString( );
	}
    
    void Update()
    {
        // The ads manager raises this flag and this screen polls it every frame. Clearing it
        // before granting the reward means each raised flag pays out only once.
        if(AdsManager.instance != null && AdsManager.instance.playerSelectionReward)
        {
            AdsManager.instance.playerSelectionReward = false;
            GoogleRewardPlayer();
        }
    }
	//Go to the next character
	public void NextCharacter( )
	{
		//Plays the button audio
		buttonAudioSource.Play( );


		//Hide the currently seletcted character
		guns[currentCharacterIndex].SetActive( false );
		// for gun information
		gunsInfo[currentCharacterIndex].SetActive( false );


		//And show the next character
		//if current index is not greater than length of guns
		if( currentCharacterIndex < ( guns.Length - 1 ) )
		{
			// The index stops at the last gun rather than wrapping, so Next on the last gun shows
			// the same gun again.
			currentCharacterIndex++;
		}
		guns[currentCharacterIndex].SetActive( true );
		// for gun information
		gunsInfo[currentCharacterIndex].SetActive( true );
		//Sets character's stats with repect to its index
		SetCharacterStats( currentCharacterIndex );

		//Checks that character locked or not
		CheckForLocks( );

		//Updates the price of character
		gunPriceText.text = charactersPrices[currentCharacterIndex].ToString( );

		// update the tips
		tips.ShowTip();
	}

	//Go to the previous character
	public void PreviousCharacter( )
	{
		//Plays the button audio
		buttonAudioSource.Play( );


		//Hide the currently seletcted character
		guns[currentCharacterIndex].SetActive( false );
		// for gun information
		gunsInfo[currentCharacterIndex].SetActive( false );


		//And show the previous character
		if( currentCharacterIndex > 0 )
		{
			// The index stops at zero in the same way.
			currentCharacterIndex--;
		}
		guns[currentCharacterIndex].SetActive( true );
		// for gun information
		gunsInfo[currentCharacterIndex].SetActive( true );

		//Sets character's stats with repect to its index
		SetCharacterStats( currentCharacterIndex );

		//Checks that character locked or not
		CheckForLocks( );


		//Updates the price of character
		gunPriceText.text = charactersPrices[currentCharacterIndex].ToString( );

		// update the tips
		tips.ShowTip();
	}


	//When the character is selected from the current character circular buttons
	public void SelectCharacterByIndex( int i )
	{
		//Plays the button audio
		buttonAudioSource.Play( );


		//Sets new current index
		guns[currentCharacterIndex].SetActive( false );
		// for gun information
		gunsInfo[currentCharacterIndex].SetActive( false );
		// The index is not range checked, so i must be valid for guns, gunsInfo and
		// charactersPrices.
		currentCharacterIndex = i;


		//Shows the new selected object
		guns[currentCharacterIndex].SetActive( true );
		// for gun information
		gunsInfo[currentCharacterIndex].SetActive( true );

		//Sets character's stats with repect to its index
		SetCharacterStats( currentCharacterIndex );

		//Checks that character locked or not
		CheckForLocks( );


		//Updates the price of character
		gunPriceText.text = charactersPrices[currentCharacterIndex].ToString( );

		// update the tips
		tips.ShowTip();
		
	}

	public void UnLockAllCharacters( )
	{
		// Every gun index is marked as purchased (3), and CheckForLocks then refreshes the current
		// gun.
		for( int i = 0; i < guns.Length; i++ )
		{
			//Purchased things are indicated by 3
			PlayerPrefsManager.SetUnlockPlayer( i, 3 );
		}

		//Checks that character locked or not
		CheckForLocks( );

		//Updates the price of character
		gunPriceText.text = charactersPrices[currentCharacterIndex].ToString( );
	}

	//Checks if the character is locked
	public void CheckForLocks( )
	{
		//If player is already unlocked
		if( PlayerPrefsManager.GetUnlockPlayer( currentCharacterIndex ) == 3 )
		{
			//Hide lock image
			lockImageOfChar.SetActive( false );


			//Hide price tag and purchase button, make select button active to select player
			purchaseCharacterButton.SetActive( false );
			// The price tag is the parent object of the price text, so hiding the parent hides the
			// whole tag.
			gunPriceText.transform.parent.gameObject.SetActive( false );
			selectCharacterButton.SetActive( true );
		}
		else
		{
			//Show Lock image
			lockImageOfChar.SetActive( true );


			//Show price tag and purchase button, make select button inactive
			purchaseCharacterButton.SetActive( true );
			gunPriceText.transform.parent.gameObject.SetActive( true );
			selectCharacterButton.SetActive( false );
		}
	}

	//Sets up the stats of character
	public void SetCharacterStats( int gunID )
	{
		//Sets the Fill Amount with respect to the character selected
		if( gunID == 0 )
		{
			// Only IDs 0 to 4 set the bars, rising from 0.5 to 0.9 in steps of 0.1. Any other ID
			// leaves the bars at the previous gun's values.
			damageImg.fillAmount = 0.5f;
			accuracyImg.fillAmount = 0.5f;
			stabilityImg.fillAmount = 0.5f;
			fireRateImg.fillAmount = 0.5f;
			rangeImg.fillAmount = 0.5f;
			ammoImg.fillAmount = 0.5f;
		}
		else if( gunID == 1 )
		{
			damageImg.fillAmount = 0.6f;
			accuracyImg.fillAmount = 0.6f;
			stabilityImg.fillAmount = 0.6f;
			fireRateImg.fillAmount = 0.6f;
			rangeImg.fillAmount = 0.6f;
			ammoImg.fillAmount = 0.6f;
		}
		else if( gunID == 2 )
		{
			damageImg.fillAmount = 0.7f;
			accuracyImg.fillAmount = 0.7f;
			stabilityImg.fillAmount = 0.7f;
			fireRateImg.fillAmount = 0.7f;
			rangeImg.fillAmount = 0.7f;
			ammoImg.fillAmount = 0.7f;
		}
		else if( gunID == 3 )
		{
			damageImg.fillAmount = 0.8f;
			accuracyImg.fillAmount = 0.8f;
			stabilityImg.fillAmount = 0.8f;
			fireRateImg.fillAmount = 0.8f;
			rangeImg.fillAmount = 0.8f;
			ammoImg.fillAmount = 0.8f;
		}
		else if( gunID == 4 )
		{
			damageImg.fillAmount = 0.9f;
			accuracyImg.fillAmount = 0.9f;
			stabilityImg.fillAmount = 0.9f;
			fireRateImg.fillAmount = 0.9f;
			rangeImg.fillAmount = 0.9f;
			ammoImg.fillAmount = 0.9f;
		}
	}


	//Select Character
	public void SelectCharacter( )
	{
		//Changes Current Players's index
		buttonAudioSource.Play( );

		// Only this call saves the chosen gun. Browsing with Next, Previous or the index buttons
		// does not change the saved choice.
		PlayerPrefsManager.SetCurrentlySelectedPlayer( currentCharacterIndex );
        
		GoToPreviousScreen( );
	}

	//Buy gun
	public void BuyCharacter( )
	{
		//Plays button audio
		buttonAudioSource.Play( );

		//If player cash is enough for purchase
		if( charactersPrices[currentCharacterIndex] <= PlayerPrefsManager.GetCash( ) )
		{
			//unlock Player at this index
			PlayerPrefsManager.SetUnlockPlayer( currentCharacterIndex, 3 );


			//Deduct the cash from player right away
			PlayerPrefsManager.DeductCash( charactersPrices[currentCharacterIndex] );


			//Checks For Locks
			CheckForLocks( );


			//Updates Cash and Star at the top bar too
			topBar.Initialization( );
		}
		else
		{
			//otherwise open need cash dialog
			needCashDialoge.SetActive( true );


			//Vibrate the device
			Handheld.Vibrate( );
		}
	}


	//Get free coins reward
	public void GetFreeCoins( )
	{
		//Plays button audio
		buttonAudioSource.Play( );

        // Unity Ads is tried first, then the AdMob rewarded video. If neither is loaded, the
        // player only sees a no-video message.
        if(Advertisement.IsReady())
		{
			//showcase rewarded video
			AdsManager.instance.ShowUnityRewardedVideoForCharacterSelectCoins( );
		}
        else if (AdsManager.instance.rewardBasedVideo.IsLoaded())
        {
			AdsManager.instance.ShowAdmobRewardBasedVideo( 4 );

        }
		else
		{
			//No rewarded ad | reward player manually
			NoCharacterSelectionReward( );
		}
	}

	//Gives the coin reward and update top bar too
	private void GoogleRewardPlayer( )
	{
		//coins on gift button
		PlayerPrefsManager.SetCash( 100 );

		//Then hide we don't need cash dialog
		needCashDialoge.SetActive( false );


		//Informs the player of success
		infoDialoge.ShowInformation("You received coins");

		//Updates the cash and star count on the top bar
		topBar.Initialization( );
	}


	//Yes Give gift not for unity ad
	public void YesCharacterSelectionReward( )
	{
		//coins on gift button
		PlayerPrefsManager.SetCash( 100 );

		//Then hide we don't need cash dialog
		needCashDialoge.SetActive( false );

		//Informs the player of success
		infoDialoge.ShowInformation("You received coins");

		//Updates the cash and star count on the top bar
		topBar.Initialization( );
	}


	//No Reward: hide dialog and inform player that no ad is available
	public void NoCharacterSelectionReward( )
	{
		//Hide need cash dialog
		needCashDialoge.SetActive( false );

		//Inform the player  the No REward Ad found, Try again later
		infoDialoge.ShowInformation("No video found! Try again later.");
	}



	//yes unlock all characters
	public void YesUnlockAllCharacters( )
	{
		// The flag is saved before CheckForAdButton runs, so that check reads it and hides the
		// unlock-all button.
		PlayerPrefsManager.SetUnlockAllCharacters( 3 );

		UnLockAllCharacters( );

		CheckForAdButton( );

		// inform player
		infoDialoge.ShowInformation("Congratulation! You unlocked characters", unockAllPanel);
	}



	public void YesNoAdsPurchased( )
	{
		// The flag is saved before CheckForAdButton runs, so the no-ads button is hidden in the
		// same call.
		PlayerPrefsManager.SetAdsPurchased( 3 );


		CheckForAdButton( );

        infoDialoge.ShowInformation("Congratulation! You removed ads", noAdsPanel);
	}

    /// <summary>
    /// On a failed purchase nothing is saved. The buttons are rebuilt from the stored flags only.
    /// </summary>
    public void InappFailedAdsButton( )
    {
        CheckForAdButton( );
        infoDialoge.ShowInformation("Sorry! In App failed", noAdsPanel);
    }
    public void InappFailedCharacterButton( )
    {
        CheckForAdButton( );
        infoDialoge.ShowInformation("Sorry! In App failed", unockAllPanel);
    }


	void CheckForAdButton( )
	{
		// Both purchase buttons are shown only when this flag equals 3. Each one is then hidden
		// once its own purchase flag is 3.
		if( PlayerPrefsManager.GetHaveIAP( ) == 3 )
		{
			//Shows/hide ad buton

			//Checks if ads purchased
			if( PlayerPrefsManager.GetAdsPurchased( ) == 3 )
			{
				noAdButton.SetActive( false );
			}
			else
			{
				noAdButton.SetActive( true );
			}

			//Checks if all characters unlocked
			if( PlayerPrefsManager.GetUnlockAllCharacters( ) == 3 )
			{
				unlockAllCharButton.SetActive( false );
			}
			else
			{
				unlockAllCharButton.SetActive( true );
			}

		}
		else
		{
			//Hides both the button
			noAdButton.SetActive( false );
			unlockAllCharButton.SetActive( false );
		}
	}


	//Takes my refernce and use it on back button
	public void TakeMyReference( GameObject reference )
	{
		previousScreen = reference;
	}

	//Go back to previous sreen
	public void GoToPreviousScreen( )
	{
		characterSelectionScreen.SetActive( false );
		// previousScreen stays null until TakeMyReference has been called, so the opener of this
		// screen must pass itself in first.
		previousScreen.SetActive( true );
	}


	//ADS ON BATCK BUTTON
	// Rotates ad networks on each back press, as level selection does, on this screen's own counter.
	public void AdsOnBackButton( )
	{
		LevelSelect.ShowAdInTurn( ref adsCounter );
	}
}
