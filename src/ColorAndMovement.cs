/*
 * ChangePosition only logs the given object's name followed by "Change Position".
 */
using UnityEngine;

public class ColorAndMovement : MonoBehaviour 
{

    void OnEnable()
    {
       
    }

	public void ChangePosition(GameObject g)
    {
        Debug.Log(g.name + "Change Position");
    }
}
