/*
 * Keeps its object alive across scene loads, but destroys it in the first frame that any scene
 * other than EmptyStart or LoadingScene is active.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class Accord: MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this);
    }


    // Update is called once per frame
    void Update()
    {
        bool destroyOwnObject = false;

        string activeSceneName = SceneManager.GetActiveScene().name;
        switch (activeSceneName)
        {
            case "EmptyStart":
            case "LoadingScene":
                destroyOwnObject = false;
                break;
            default:
                destroyOwnObject = true;
                break;
        }

        if (destroyOwnObject)
        {
            // Destroys the whole game object, not only this component.
            Destroy(this.gameObject);
        }

    }
}
