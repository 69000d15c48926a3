/*
 * Shows a name prompt: the message is typed out first, the input field and OK button appear later,
 * and OK saves a non-empty name. Initialization reruns on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameManager : MonoBehaviour {
public GameObject namePanel;
public TextTyper nameText;
public GameObject nameInput;
public GameObject okButton;
public GameObject placeholderText;
public GameObject required;

	string playerName;

public AudioSource buttonAudioSource;

void OnEnable(){

	Initialization ();

}

public void Initialization (){

	nameText.gameObject.SetActive (true);
	nameText.GetComponent<Text> ().text = string.Empty;
	// The placeholder shows the saved name, so the previous name stays visible as a hint.
	placeholderText.GetComponent<Text> ().text = PlayerPrefsManager.GetPlayerName ();
	nameInput.SetActive (false);
	okButton.SetActive (false);
	required.SetActive (false);
	// Invoke finds these methods by their string names, so renaming either method breaks the
	// sequence. The 2 s delay gives the typed prompt time to finish before input appears.
	Invoke ("EnterNameMethod",0.1f);
	Invoke ("ActiveButtons", 2);
}

void EnterNameMethod(){
	nameText.StartTexting ("Enter your name......!");
}

void ActiveButtons(){
	nameInput.SetActive (true);
	okButton.SetActive (true);
}

public void SetName(){
	buttonAudioSource.Play();

	// Empty input vibrates and shows the required note, and the panel stays open.
	if (nameInput.GetComponent<InputField> ().text == string.Empty) {

		Handheld.Vibrate ();

		required.SetActive (true);

	} else {

		playerName = nameInput.GetComponent<InputField> ().text;

		PlayerPrefsManager.SetPlayerName (playerName);
		// 3 is the value MainMenu.InitializeName checks to skip the dialog.
		PlayerPrefsManager.SetIsPlayerNameSet (3);

		namePanel.SetActive (false);
		required.SetActive (false);
	}

}

}
