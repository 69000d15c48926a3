/*
 * Each time it is enabled, the bullet hands itself to ObjectPool to be pooled after destroyTime
 * seconds, or at once on any collision; SetWhoFires only stores the shooter.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{

    public Transform whoFires;
    public float destroyTime = .2f;

    void OnEnable()
    {
        ObjectPool.instance.PoolObject (gameObject, destroyTime);
    }

    public void SetWhoFires(Transform t)
    {
        whoFires = t;
    }

    void OnCollisionEnter(Collision other)
    {
        ObjectPool.instance.PoolObject (gameObject);
    }
		
    
}
