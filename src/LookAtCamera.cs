/*
 * Turns this object toward objectToLook on every physics step.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    public Transform objectToLook;

    void FixedUpdate()
    {
        transform.LookAt(objectToLook);
    }
}
