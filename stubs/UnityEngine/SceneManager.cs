// Stand-in for the Unity engine: SceneManager and Scene (scenes are built by the host's registered code).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // From a script: at the end of the frame. From the host outside a frame: at once.
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
