// Stand-in for the Unity engine: Application (a player build; data folder from GAME_DATA_DIR).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;

        // The env var GAME_DATA_DIR, else "save" under the current directory; it exists, as on a device.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static void Quit()
        {
            Host.HasQuit = true;
            Debug.Log("Application.Quit");
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }
}
