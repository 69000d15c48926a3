/*
 * Unity component whose method hides its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageImage : MonoBehaviour {


	public void ActiveFalse()
	{
		// Hidden objects stop rendering and receiving Update calls.
		this.gameObject.SetActive (false);
	}

}
