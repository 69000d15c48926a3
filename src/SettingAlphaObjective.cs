/*
 * Resets the image's color to c every time this object is enabled.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingAlphaObjective : MonoBehaviour {

 public Image img ;
public Color c;

void OnEnable(){

	img.color= c;

}



}
