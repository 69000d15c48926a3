/*
 * Once enabled, drains a radial image from full to empty over five seconds of scaled time, then
 * raises the static Radial event. Stop hides the radial and refills it.
 */
using UnityEngine;

public class LeveFailWaitRadial : MonoBehaviour {

	public UnityEngine.UI.Image radial;
	bool stop;

	public delegate void WaitRadial();
	public static event WaitRadial Radial;

	void OnEnable () {
		stop = false;
		radial.gameObject.SetActive(true);
		radial.fillAmount = 1;
	}

	void Update () {
		if(stop) return;
		if(radial.fillAmount==0) return;
		radial.fillAmount -= Time.deltaTime/5;
		if(radial.fillAmount==0) Radial();
	}

	public void Stop() {
		stop = true;
		radial.gameObject.SetActive(false);
		radial.fillAmount = 1;
	}
}
