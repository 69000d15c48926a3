/*
 * Fills the top bar's name and cash from PlayerPrefsManager each time the bar is enabled;
 * Initialization can be called again to refresh them.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class TopBarScript : MonoBehaviour 
{
    public Text nameText;
    public Text cashText;
    public Image levelBar;

    void OnEnable()
    {      
        Initialization();
    }

    public void Initialization()
    {     
        cashText.text = PlayerPrefsManager.GetCash().ToString();
        nameText.text =  PlayerPrefsManager.GetPlayerName();

        SetLevelBar();
    }


    void SetLevelBar()
    {
		// PlayerPrefs.GetInt returns 0 when CarID is unset, which gives 1. CarID 4 gives 5/100*10
		// = 0.5.
		float temp = (PlayerPrefs.GetInt ("CarID") + 1);

		temp =temp/100 * 10;
    }

   
}
