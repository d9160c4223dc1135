using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

// dotnet run --project example -- [LEVELS_DIR] < SESSION
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "levels"));
        // The build's first scene, one frame of it, then the menu as its loading step.
        SceneManager.LoadScene("EmptyStart");
        Host.Frame();
        SceneManager.LoadScene("MainMenu");

        var commands = new Commands(Console.Out);
        string line;
        while (!Host.HasQuit && (line = Console.ReadLine()) != null)
            commands.Run(line);
        Host.Quit();
    }
}
