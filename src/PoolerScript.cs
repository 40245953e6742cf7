using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a pool of projectiles so the towers reuse them instead of making new ones.
/// </summary>
public class PoolerScript : MonoBehaviour
{
    public static PoolerScript currentPool;
    public GameObject pooledObject;
    public int pooledAmount;
    List<GameObject> pooledObjects = new List<GameObject>();

    void Awake()
    {
        currentPool = this;
    }

    void Start()
    {
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    /// <summary>
    /// an inactive projectile, or null when all of them are flying
    /// </summary>
    public GameObject GetPooledObject()
    {
        foreach (GameObject obj in pooledObjects)
        {
            if (!obj.activeInHierarchy)
            {
                return obj;
            }
        }
        return null;
    }
}
