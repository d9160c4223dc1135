using UnityEngine;
using MonsterLove.Collections;
using System.Collections.Generic;

/// <summary>
/// One pool per prefab. Pooled objects live under this object, so they go with the scene.
/// </summary>
public class PoolManager : Singleton<PoolManager>
{
    private Dictionary<GameObject, ObjectPool<GameObject>> prefabLookup = new Dictionary<GameObject, ObjectPool<GameObject>>();
    private Dictionary<GameObject, GameObject> instanceLookup = new Dictionary<GameObject, GameObject>();

    public static void WarmPool(GameObject prefab, int size)
    {
        Instance.Warm(prefab, size);
    }

    public static GameObject SpawnObject(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return Instance.Spawn(prefab, position, rotation);
    }

    public static void ReleaseObject(GameObject clone)
    {
        Instance.Release(clone);
    }

    private void Warm(GameObject prefab, int size)
    {
        // A prefab that already has a pool keeps it.
        if (prefabLookup.ContainsKey(prefab))
            return;
        prefabLookup[prefab] = new ObjectPool<GameObject>(() => InstantiatePrefab(prefab), size);
    }

    private GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        // A prefab nobody warmed gets a pool that grows as it is used.
        Warm(prefab, 0);
        var clone = prefabLookup[prefab].GetItem();
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        clone.SetActive(true);
        return clone;
    }

    private void Release(GameObject clone)
    {
        GameObject prefab;
        if (instanceLookup.TryGetValue(clone, out prefab))
        {
            clone.SetActive(false);
            prefabLookup[prefab].ReleaseItem(clone);
        }
        else
        {
            Debug.LogWarning("No pool contains " + clone.name);
        }
    }

    private GameObject InstantiatePrefab(GameObject prefab)
    {
        var clone = Instantiate(prefab);
        clone.SetActive(false);
        clone.transform.SetParent(transform);
        instanceLookup[clone] = prefab;
        return clone;
    }
}
