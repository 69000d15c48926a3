/*
 * Makes a UI graphic flicker each time the object is enabled. OnEnable picks a random start delay
 * and flicker length, each between 0 and 0.5 seconds, resets the graphic to defaultState and
 * starts FlickerCoroutine. The coroutine plays the optional clip at the world origin, flips the
 * graphic once, flickers it, and leaves it visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Blink : MonoBehaviour
{
	public UnityEngine.UI.MaskableGraphic imageToToggle;
	public float BeforeStart;
	public float interval = 1;
	public bool defaultState = true;
	public AudioClip clip;

	void OnEnable()
	{
		BeforeStart = Random.Range(0,0.5f);
		interval = Random.Range(0,0.5f);
		imageToToggle.enabled = defaultState;
		
		StartCoroutine (FlickerCoroutine (BeforeStart));
	}

	public IEnumerator FlickerCoroutine(float delayBeforeStart)
	{
		yield return new WaitForSeconds(delayBeforeStart);

		if (clip) 
		{
			AudioSource.PlayClipAtPoint (clip,Vector3.zero);
		}

		imageToToggle.enabled = !imageToToggle.enabled;

		if (imageToToggle)
		{
			var t = 0.0f;

			// The graphic is on while sin(Time.time * speed) is positive, and speed rises from 15
			// to 35 as t goes from 0 to 1, eased by MathUtilities.Coserp. Because t grows by half
			// of deltaTime, the flicker lasts about twice interval in seconds.
			while (t < interval)
			{
				var speed = Mathf.Lerp(15, 35, MathUtilities.Coserp(0, 1, t));
				var y = Mathf.Sin(Time.time * speed);
				imageToToggle.enabled = y > 0;
				t += Time.deltaTime / 2;
				yield return null;
			}

			imageToToggle.enabled = true;
		}
	}
}
