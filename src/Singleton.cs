/*
 * Gives each subclass one scene-wide instance, found or created on demand through a static
 * property.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour
    where T : Singleton<T> {

    private static T instance;
    public static T Instance {
        get {
            // Runs on first access, or once the cached object has been destroyed, and searches the
            // scene for components of type T.
            if (instance == null) {
                var computedInstances = FindObjectsOfType(typeof(T)) as T[];
                if (computedInstances.Length > 0) {
                    if (computedInstances.Length == 1) {
                        instance = computedInstances[0];
                        instance.gameObject.name = typeof(T).Name; 
                        return instance;
                    }
                    else {
                        // With two or more copies, every copy's GameObject is destroyed and
                        // control falls through to create a fresh one.
                        Debug.LogError("Class " + typeof(T).Name + " exists multiple times in violation of singleton pattern. Destroying all copies");
                        foreach (T compInstance in computedInstances) {
                            Destroy(compInstance.gameObject);
                        } 
                    }
                }
                var go = new GameObject(typeof(T).Name, typeof(T));
                instance = go.GetComponent<T>();
            }
            return instance;
        }
        set {
            instance = value;
        }
    }
}
