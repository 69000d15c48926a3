using UnityEngine;

/// <summary>
/// Removes its object time seconds after it starts.
/// </summary>
public class DestroyObjects : MonoBehaviour 
{
    public float time = 1;

    void Start()
    {
        Destroy(gameObject, time);
    }
}
