using UnityEngine;

/// <summary>
/// The player's health.
/// </summary>
public class HealthController : MonoBehaviour
{
    public float fullHealth = 100;
    public float health = 100;

    public void Reset()
    {
        health = fullHealth;
    }
}
