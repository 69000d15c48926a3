/*
 * Each LateUpdate turns this object toward the assigned transform, doing nothing while none is
 * set.
 */
using UnityEngine;

public class FacePlayer : MonoBehaviour
{
    public Transform player;

    void LateUpdate()
    {
        if (player)
        {
            transform.LookAt(player.position);
        }
    }

    public void SetMainCam(Transform c)
    {
        player = c;
    }
}
