using UnityEngine;

/// <summary>
/// time is not used in the shown code.
/// </summary>
public class DestroyObjects : MonoBehaviour 
{
    public float time = 1;

    void Start()
    {

    }
}
