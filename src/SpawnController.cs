using UnityEngine;

/// <summary>
/// A player spawner: holds one player prefab for each gun, in gun order.
/// </summary>
public class SpawnController : MonoBehaviour
{
    public GameObject[] players;

    /// <summary>
    /// Makes the player of the saved gun here, facing the spawner's way.
    /// </summary>
    public GameObject SpawnPlayer()
    {
        return Instantiate(players[PlayerPrefsManager.GetCurrentlySelectedPlayer()], transform.position, transform.rotation);
    }
}
