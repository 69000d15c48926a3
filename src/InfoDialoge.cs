/*
 * Shows a one-line message in a dialog and remembers which other panels to close when it is
 * dismissed. The GameObject overload stores one panel and the list overload stores a copy of
 * several. HideDialoges closes the dialog and those panels, then forgets them so the next message
 * starts clean.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InfoDialoge : MonoBehaviour {

	public Text infoText;
	public GameObject infoDialogeMenu;
	[SerializeField]
	private GameObject extraDialogeToHide;
	[SerializeField]
	private List<GameObject> extraDialogesToHide;

	public void ShowInformation(string msg) {
		infoText.text = msg;
		infoDialogeMenu.SetActive(true);
	}

	public void ShowInformation(string msg , GameObject extraObj) {
		infoText.text = msg;
		infoDialogeMenu.SetActive(true);
		extraDialogeToHide = extraObj;
	}

	public void ShowInformation(string msg , List<GameObject> extraObjs) {
		infoText.text = msg;
		infoDialogeMenu.SetActive(true);
		// A copy, so clearing it on close leaves the caller's list as it was.
		extraDialogesToHide = new List<GameObject>(extraObjs);
	}

	/// <summary>
	/// The plain ShowInformation keeps earlier targets, so those panels still close on the next
	/// dismissal.
	/// </summary>
	public void HideDialoges() {
		infoDialogeMenu.SetActive(false);
		//Hide common dialoge
		if(extraDialogeToHide!=null) {
			extraDialogeToHide.SetActive(false);
		}
		//Hide Array of dialoge
		if(extraDialogesToHide.Count>0) {
			foreach(GameObject go in extraDialogesToHide) {
				go.SetActive(false);
			}
		}
		extraDialogeToHide = null;
		extraDialogesToHide.Clear();
	}
}
