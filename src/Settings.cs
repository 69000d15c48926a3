/*
 * Mirrors saved audio, color, resolution and quality settings onto toggles, and writes toggle
 * changes back to saved prefs. Sound and music are switched by activating or deactivating the
 * GameObjects that hold their audio sources.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Settings : MonoBehaviour {


public Toggle AmbientSound;
public Toggle AmbientMusic;
public Toggle amplifyColor;

public Toggle lowQualityToggle;
public Toggle midQualityToggle;
public Toggle highQualityToggle;
public Toggle lowResToggle;
public Toggle medResToggle;
public Toggle highResToggle;

public AudioSource buttonAudioSource;
public AudioSource bgMusicAudioSource;

void OnEnable(){

	Initialization ();

}

public void Initialization (){

	// A stored 3 means on and any other value means off, for all three switches.
	if (PlayerPrefsManager.GetAmbientSound () == 3) {
		AmbientSound.isOn = true;
	} else {
		AmbientSound.isOn = false;
	}

		if (PlayerPrefsManager.GetAmbientColor () == 3) {
			amplifyColor.isOn = true;
		} else {
			amplifyColor.isOn = false;
		}

		if (PlayerPrefsManager.GetAmbientMusic () == 3) {
			AmbientMusic.isOn = true;
		} else {
			AmbientMusic.isOn = false;
		}

	// Only 506, 720 and 1080 select a toggle; any other value leaves the toggles as they are.
	if (PlayerPrefsManager.GetResolution () == 506) {
		lowResToggle.isOn = true;
	} else if (PlayerPrefsManager.GetResolution () == 720) {
			medResToggle.isOn = true;
		} else if (PlayerPrefsManager.GetResolution () == 1080) {
			highResToggle.isOn = true;
			}
	// Quality toggles match levels 0, 3 and 5; other levels select none.
	if (PlayerPrefsManager.GetQuality () == 0) {
		lowQualityToggle.isOn = true;
	} else if (PlayerPrefsManager.GetQuality () == 3) {
		midQualityToggle.isOn = true;
	} else if (PlayerPrefsManager.GetQuality () == 5) {
		highQualityToggle.isOn = true;
	
	}
		// Runs after the toggles are set, so the audio objects follow the saved state.
		TurnSound ();
		TurnMusic ();

}


public void Set_AmbientSound()
{
	if (AmbientSound.isOn) {
		PlayerPrefsManager.SetAmbientSound (3);
	} else {
		PlayerPrefsManager.SetAmbientSound (0);
	}
	TurnSound ();

	// Played after TurnSound, so turning sound off gives no click, because the source's object is
	// already inactive.
	buttonAudioSource.Play();

}

public void Set_AmbientMusic()
{
	if (AmbientMusic.isOn) {
		PlayerPrefsManager.SetAmbientMusic (3);
	} else {
		PlayerPrefsManager.SetAmbientMusic (0);
	}

	TurnMusic ();

	buttonAudioSource.Play();

}

public void Set_AmplifyColor(){
	if (amplifyColor.isOn) {
		PlayerPrefsManager.SetAmbientColor (3);
	} else {
		PlayerPrefsManager.SetAmbientColor (0);
	}

	buttonAudioSource.Play();


}

public void SetQualityLevel(int id){
	buttonAudioSource.Play();
	PlayerPrefsManager.SetQuality (id);
	// Applies the level immediately, with false skipping expensive changes.
	QualitySettings.SetQualityLevel (id, false);

}

public void SetResolution(int id){
	buttonAudioSource.Play();

	// Only stores the choice; nothing here changes the screen resolution.
	PlayerPrefsManager.SetResolution (id);

}


void TurnMusic(){

	bgMusicAudioSource.gameObject.SetActive (AmbientMusic.isOn);

}

void TurnSound(){

	buttonAudioSource.gameObject.SetActive (AmbientSound.isOn);

}

}
