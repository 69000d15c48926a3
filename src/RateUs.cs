/*
 * Rating prompt that opens on its like screen. Rating saves a flag, opens this app's store page
 * and closes the prompt.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {


	public GameObject likeScreen;
	public GameObject rateScreen;

	void OnEnable(){
			likeScreen.SetActive(true);
			rateScreen.SetActive(false);
	}

	public void RateUsButton()
	{
		SetRatePref();
		Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);
		this.gameObject.SetActive(false);
	}

	public void SetRatePref()
	{
		// Stores 3 as the rated flag.
		PlayerPrefsManager.SetRateGame(3);
	}
}
