/*
 * Lazily creates one T per type from a Resources prefab named after T, parented under a persistent
 * GameManagers object.
 */
using UnityEngine;

public class BaseGameManager<T> : MonoBehaviour where T : BaseGameManager<T>
{
    private static T s_instance;

    public static T GetInstance()
    {
        if (s_instance == null)
        {
            var prefab = Resources.Load(typeof(T).Name) as GameObject;
            if (prefab == null || prefab.GetComponent<T>() == null)
            {
                Debug.LogError("Prefab for game manager " + typeof(T).Name + " is not found");
                // Returns null, so the next call retries the load.
                return s_instance;
            }

            var go = GameObject.Find("GameManagers");
            if (go == null)
            {
                go = new GameObject("GameManagers");
                // Only a newly created root is marked persistent here.
                DontDestroyOnLoad(go);
            }

            var instance = Instantiate(prefab);
            instance.transform.parent = go.transform;
            s_instance = instance.GetComponent<T>();
        }

        return s_instance;
    }
}
