/*
 * Every frame, turns this object so that its forward axis points at target.
 */
using UnityEngine;

public class CutSceneCamLook : MonoBehaviour 
{
    public Transform target;

    void Update()
    {
        transform.LookAt (target);
    }
}
