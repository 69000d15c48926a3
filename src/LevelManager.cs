/*
 * Picks the player spawner for the saved level and hands this level's settings to the shared
 * GameStateManager once, at Start. Without a cut scene, the cut scene objects are hidden first;
 * with one, they stay active until CutSceneCompleted is called.
 */
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add a GameStateManager to this object when one is absent.
/// </summary>
[RequireComponent(typeof(GameStateManager))]
public class LevelManager : MonoBehaviour {

	[Header("Time Property")]
	public bool useTime =true;
	public float seconds=59;
	public float minutes;
	public int skipTime=4;

	[Header("Objective")]
	public string objective;

	[Header("Cut Scene Setting")]
	public bool haveCutScene;
	public bool mustWatchCutScene;
	public GameObject cutScenePath;
	public GameObject cutSceneCam;

	[Header("Reward Of Player")]
	public int onLevelCompleteCash;

	int spawnerIndex;

	[Header("MiniMap")]
	public bool useMinimap;

	[Header("Player Attributes")]
	public GameObject[] playerSpawners;

	/// <summary>
	/// spawnerIndex wraps the saved level index into the spawner range, e.g. index 7 with 3
	/// spawners gives 1. When the map is neither 1 nor 2, spawnerIndex stays 0.
	/// </summary>
	void Start(){

		if(PlayerPrefsManager.GetMap()==1){

			spawnerIndex=PlayerPrefsManager.GetCurrentLevelOfStoryOne();
			while (spawnerIndex >= playerSpawners.Length) {
				spawnerIndex = spawnerIndex - playerSpawners.Length;
			}

		}
		else if(PlayerPrefsManager.GetMap()==2){

			spawnerIndex=PlayerPrefsManager.GetCurrentLevelOfStoryTwo();
			while (spawnerIndex >= playerSpawners.Length) {
				spawnerIndex = spawnerIndex - playerSpawners.Length;
			}

		}

		// Only the cut scene call passes mustWatchCutScene and skipTime; the other branch uses the
		// shorter overload.
		if (haveCutScene) {

			GameStateManager.instance.SetCurrentLevelObjective (onLevelCompleteCash,useTime,seconds,minutes,objective,
				mustWatchCutScene,skipTime,useMinimap,GetComponent<LevelManager>(),
				playerSpawners[spawnerIndex].GetComponent<SpawnController>());
		
		}

		else {
			// Hides the cut scene path and camera before the objective is set, so play starts
			// without them.
			CutSceneCompleted ();

			GameStateManager.instance.SetCurrentLevelObjective (onLevelCompleteCash, useTime, seconds, minutes, objective,
				useMinimap, GetComponent<LevelManager>(),
				playerSpawners[spawnerIndex].GetComponent<SpawnController>());
		}

	}

		/// <summary>
		/// Public so whatever ends the cut scene can hide both objects. Both fields must be
		/// assigned even when haveCutScene is false, because Start calls this method then.
		/// </summary>
		public void CutSceneCompleted(){

		cutScenePath.SetActive (false);
		cutSceneCam.SetActive (false);

	}

}
