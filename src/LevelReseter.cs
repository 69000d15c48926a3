/*
 * Re-initializes level-selection paging when the selected map differs from the one recorded when
 * this object was last disabled. The static value is shared by all instances and starts at 0.
 */
using UnityEngine;

public class LevelReseter : MonoBehaviour {

public static int mapCheckerStatic;

public LevelSelect levelSel;
	void OnEnable(){

		if (PlayerPrefsManager.GetMap() != mapCheckerStatic) {

			levelSel.InitializeLevels ();

		}

	}

	void OnDisable(){
		mapCheckerStatic = PlayerPrefsManager.GetMap ();
	}
}
