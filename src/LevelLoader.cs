/*
 * Activates at most one level object for the current story map, chosen from saved progress or from
 * a fixed test number. Awake shows the shared environment and hides every level before Start picks
 * one, so a level left enabled in the scene stays hidden unless it is the one chosen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour {

    private int levelToLoad;

    public GameObject environment;

    public GameObject[] levels;
    public bool testingGame;
    public int levelNumber;

    void Awake(){
        environment.SetActive(true);
        HideAllLevels();
    }

    void Start(){
        // testingGame takes levelNumber as 1-based, so 1 selects levels[0].
        if(testingGame){
            levels[levelNumber-1].SetActive(true);
        }
        else if(PlayerPrefsManager.GetMap()==1){

            levelToLoad = PlayerPrefsManager.GetCurrentLevelOfStoryOne();
            // Saved indices 0 to 4 select their own entry, and 5 or more select the last entry,
            // e.g. a saved 7 with six levels gives levels[5].
            if (levelToLoad < 5) {
                levels[levelToLoad].SetActive (true);
            } else {

                levels[levels.Length - 1].SetActive (true);
            }

        }else if(PlayerPrefsManager.GetMap()==2){

            levelToLoad = PlayerPrefsManager.GetCurrentLevelOfStoryTwo();
            if (levelToLoad < 5){
                levels[levelToLoad].SetActive (true);
            } else {

                levels[levels.Length - 1].SetActive (true);
            }

        }

    }

    void HideAllLevels(){

        foreach (var level in levels) {
            level.SetActive (false);
        }

    }

}
