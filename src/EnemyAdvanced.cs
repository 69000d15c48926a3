using UnityEngine;

/// <summary>
/// An enemy: the attributes of its difficulty and the player and camera that it targets.
/// </summary>
public class EnemyAdvanced : MonoBehaviour
{
    public float health;
    public float fireInterval;
    public float damage;
    public float aimSpread;
    public float reactionTime;
    public float sightRange;
    public float attackRange;
    public float chaseRange;
    public float bulletSpeed;

    public GameObject player { get; private set; }
    public GameObject playerCamera { get; private set; }

    /// <summary>
    /// Takes the values of one difficulty row of EnemyManager, in its order.
    /// </summary>
    public void SetAttributes(float health, float fireInterval, float damage, float aimSpread, float reactionTime,
        float sightRange, float attackRange, float chaseRange, float bulletSpeed)
    {
        this.health = health;
        this.fireInterval = fireInterval;
        this.damage = damage;
        this.aimSpread = aimSpread;
        this.reactionTime = reactionTime;
        this.sightRange = sightRange;
        this.attackRange = attackRange;
        this.chaseRange = chaseRange;
        this.bulletSpeed = bulletSpeed;
    }

    public void Initialize(GameObject p, GameObject cam)
    {
        player = p;
        playerCamera = cam;
        FacePlayer face = GetComponent<FacePlayer>();
        if (face != null)
        {
            face.SetMainCam(p.transform);
        }
    }

    public void DeIntialize()
    {
        player = null;
        playerCamera = null;
        FacePlayer face = GetComponent<FacePlayer>();
        if (face != null)
        {
            face.SetMainCam(null);
        }
    }
}
