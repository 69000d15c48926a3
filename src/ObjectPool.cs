/*
 * Keeps reusable copies of a set of prefabs so objects can be taken and returned instead of
 * created and destroyed. Start fills one list per prefab, parked inactive under a container
 * object. GetObjectForType looks a prefab up by name and hands out the first pooled copy or, if
 * allowed, a new one. PoolObject takes objects back, either at once or after a delay. Copies are
 * matched to prefabs by name, so a taken object must keep its prefab's name to be returned.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ObjectPool : MonoBehaviour
{
    public static ObjectPool instance;

    public int defaultBufferAmount = 3;

    public GameObject[] objectPrefabs;
    /// <summary>
    /// One list per prefab, at the same index as objectPrefabs; it is built in Start, so taking or
    /// returning objects needs Start to have run first.
    /// </summary>
    public List<GameObject>[] pooledObjects;

    public int[] amountToBuffer;

    protected GameObject containerObject;


    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        containerObject = new GameObject("ObjectPool");

        pooledObjects = new List<GameObject>[objectPrefabs.Length];

        int x = 0;

        foreach (GameObject obj in objectPrefabs)
        {
            pooledObjects[x] = new List<GameObject>();

            int bufferAmount;

            // With four prefabs, amountToBuffer {5, 2} and the default of 3, the buffers hold 5,
            // 2, 3 and 3 copies.
            if (x < amountToBuffer.Length)
                bufferAmount = amountToBuffer[x];
            else
                bufferAmount = defaultBufferAmount;

            for (int n = 0; n < bufferAmount; n++)
            {
                GameObject newObj = Instantiate(obj);
                // Instantiate names copies with a "(Clone)" suffix; restoring the prefab name is
                // what lets PoolObject match them.
                newObj.name = obj.name;
                PoolObject(newObj);
            }

            x++;
        }
    }

    /// <summary>
    /// Finds the first prefab named objectType and returns the front pooled copy, unparented and
    /// activated. When that list is empty it returns a fresh unpooled copy unless onlyPooled is
    /// true. An empty list with onlyPooled set, or an unknown name, gives null.
    /// </summary>
    public GameObject GetObjectForType(string objectType, bool onlyPooled)
    {
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            GameObject prefab = objectPrefabs[i];

            if (prefab.name == objectType)
            {
                if (pooledObjects[i].Count > 0)
                {
                    GameObject pooledObject = pooledObjects[i][0];

                    pooledObjects[i].RemoveAt(0);

                    pooledObject.transform.parent = null;
                    pooledObject.SetActive(true);

                    return pooledObject;
                }
                else if (!onlyPooled)
                {
                    GameObject newObj = Instantiate(objectPrefabs[i]);
                    // Named as its prefab, as the buffered copies are, so PoolObject can take it back.
                    newObj.name = objectPrefabs[i].name;
                    return newObj;
                }
                break;
            }
        }
        return null;
    }

    /// <summary>
    /// Same lookup, also moving the object to pos; a pooled copy keeps its last rotation while a
    /// new one takes the prefab's rotation.
    /// </summary>
    public GameObject GetObjectForType(string objectType, bool onlyPooled, Vector3 pos)
    {
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            GameObject prefab = objectPrefabs[i];

            if (prefab.name == objectType)
            {
                if (pooledObjects[i].Count > 0)
                {
                    GameObject pooledObject = pooledObjects[i][0];

                    pooledObjects[i].RemoveAt(0);

                    pooledObject.transform.parent = null;
                    pooledObject.transform.position = pos;

                    pooledObject.SetActive(true);

                    return pooledObject;
                }
                else if (!onlyPooled)
                {
                    GameObject newObj = Instantiate(objectPrefabs[i], pos, objectPrefabs[i].transform.rotation);
                    newObj.name = objectPrefabs[i].name;
                    return newObj;
                }
                break;
            }
        }
        return null;
    }

    /// <summary>
    /// Same lookup, applying both pos and rotation to pooled and new copies.
    /// </summary>
    public GameObject GetObjectForType(string objectType, bool onlyPooled, Vector3 pos, Quaternion rotation)
    {
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            GameObject prefab = objectPrefabs[i];

            if (prefab.name == objectType)
            {
                if (pooledObjects[i].Count > 0)
                {
                    GameObject pooledObject = pooledObjects[i][0];

                    pooledObjects[i].RemoveAt(0);

                    pooledObject.transform.parent = null;
                    pooledObject.transform.position = pos;
                    pooledObject.transform.rotation = rotation;

                    pooledObject.SetActive(true);

                    return pooledObject;
                }
                else if (!onlyPooled)
                {
                    GameObject newObj = Instantiate(objectPrefabs[i], pos, rotation);
                    newObj.name = objectPrefabs[i].name;
                    return newObj;
                }
                break;
            }
        }
        return null;
    }

    /// <summary>
    /// Same lookup, copying position and rotation from the given transform.
    /// </summary>
    public GameObject GetObjectForType(string objectType, bool onlyPooled, Transform pos)
    {
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            GameObject prefab = objectPrefabs[i];

            if (prefab.name == objectType)
            {
                if (pooledObjects[i].Count > 0)
                {
                    GameObject pooledObject = pooledObjects[i][0];

                    pooledObjects[i].RemoveAt(0);

                    pooledObject.transform.parent = null;
                    pooledObject.transform.position = pos.position;
                    pooledObject.transform.rotation = pos.rotation;

                    pooledObject.SetActive(true);

                    return pooledObject;
                }
                else if (!onlyPooled)
                {
                    GameObject newObj = Instantiate(objectPrefabs[i], pos.position, pos.rotation);
                    newObj.name = objectPrefabs[i].name;
                    return newObj;
                }
                break;
            }
        }
        return null;
    }

    /// <summary>
    /// Parks the object inactive under the container at the end of its prefab's list, so it is
    /// handed out after earlier copies. An object whose name matches no prefab is left untouched.
    /// </summary>
    public void PoolObject(GameObject obj)
    {
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            if (objectPrefabs[i].name == obj.name)
            {
                obj.SetActive(false);

                obj.transform.parent = containerObject.transform;

                pooledObjects[i].Add(obj);

                return;
            }
        }
    }

    /// <summary>
    /// Delays the return with a coroutine on the pool, which stops if the pool's object is disabled
    /// or destroyed before the time runs out.
    /// </summary>
    public void PoolObject(GameObject obj, float time)
    {
        StartCoroutine(PoolObjectWait(obj, time));
    }

    IEnumerator PoolObjectWait(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);

        // After the wait, the object is parked the same way for each prefab whose name it matches.
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            if (objectPrefabs[i].name == obj.name)
            {
                obj.SetActive(false);
                obj.transform.parent = containerObject.transform;
                pooledObjects[i].Add(obj);
            }
        }
    }
}
