/*
 * Switches a menu between a level panel and three episode panels, and keeps the first episode
 * panel pulled toward one of two anchor rects. check drives both parts: Clicked flips it along
 * with the panels, and Update reads it every frame to choose the anchor.
 */
using UnityEngine;

public class LevelOnOff : MonoBehaviour {

	public float currentTime;
	public float normalizedValue;

	public RectTransform[] Episodes;

	public GameObject [] level;

	public RectTransform episode1Temp;
	public RectTransform T;

	public bool check;
	public bool updateCheck;
	public float speed;
	public float TimeOfTravel = 5;

	void Start () {

	}

	void Update () {

		if(check){
			// Lerps from the anchor toward the current position by normalizedValue: at 0 the panel
			// snaps to episode1Temp, and at 1 it stays where it is.
			Episodes[0].anchoredPosition= Vector3.Lerp(episode1Temp.anchoredPosition, Episodes[0].anchoredPosition, normalizedValue);
		}

		if(!check ){

			// With check false, T is the anchor instead.
			Episodes[0].anchoredPosition= Vector3.Lerp(T.anchoredPosition, Episodes[0].anchoredPosition, normalizedValue);

		}
	}
	void LerpObject()
	{
		if(currentTime <= TimeOfTravel) {
			currentTime += Time.deltaTime;
			// normalizedValue grows with elapsed time, e.g. 2.5 s of a 5 s TimeOfTravel gives 0.5.
			normalizedValue = currentTime / TimeOfTravel;
			Episodes[0].anchoredPosition=Vector3.Lerp(Episodes[0].anchoredPosition,episode1Temp.anchoredPosition, normalizedValue);

		}

	}

	void BackLerpObject()
	{
		if(currentTime <= TimeOfTravel) {
			currentTime += Time.deltaTime;
			normalizedValue = currentTime / TimeOfTravel;
			Episodes[0].anchoredPosition=Vector3.Lerp(Episodes[0].anchoredPosition,episode1Temp.anchoredPosition, normalizedValue);

		}

	}

	public void Clicked (){

		// check true means the level panel is showing; the click swaps to all three episodes, and
		// the next Update anchors to T.
		if (check) {

			level[0].gameObject.SetActive (false);
			Episodes [0].gameObject.SetActive (true);
			Episodes [1].gameObject.SetActive (true);
			Episodes [2].gameObject.SetActive (true);



			check = false;
		} 
		else if(!check){
			level[0].gameObject.SetActive (true);
			Episodes [0].gameObject.SetActive (true);
			Episodes [1].gameObject.SetActive (false);
			Episodes [2].gameObject.SetActive (false);
			check = true;



		}

	}

}
