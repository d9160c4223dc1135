using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Survives scene loads but destroys its own object once the active scene is anything other than
/// the startup or loading scene.
/// </summary>
public class Accord: MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this);
    }


    // Update is called once per frame
    void Update()
    {
        bool Cek_prosses = false;

        string activeSceneName = SceneManager.GetActiveScene().name;
        switch (activeSceneName)
        {
            case "EmptyStart":
            case "LoadingScene":
                Cek_prosses = false;
                break;
            default:
                Cek_prosses = true;
                break;
        }

        // Checked every frame, so removal happens on the first frame of any other scene.
        if (Cek_prosses)
        {
            Destroy(this.gameObject);
        }

    }
}
