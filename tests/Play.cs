using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the example joins it: a fresh engine, a new save in its own data folder, the
// example's scenes built from the given maps (else the example's own), and its command runner. The
// log and what the commands print go to one text.
public class Play
{
    public readonly string dataDir = Directory.CreateTempSubdirectory("save").FullName;
    readonly string levelsDir;
    readonly StringWriter output = new StringWriter();
    readonly Commands commands;
    int read;

    public Play(params string[] maps)
    {
        levelsDir = Path.Combine(AppContext.BaseDirectory, "levels");
        if (maps.Length > 0)
        {
            levelsDir = Directory.CreateTempSubdirectory("levels").FullName;
            for (int i = 0; i < maps.Length; i++)
                File.WriteAllText(Path.Combine(levelsDir, i + ".txt"), maps[i]);
        }
        Console.SetOut(output);
        commands = new Commands(output);
        Boot();
    }

    void Boot()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        Host.Reset();
        UnityEngine.Random.InitState(1);
        Scenes.Register(levelsDir);
    }

    // The menu as the example opens it: the build's first scene, then the menu.
    public Play Menu()
    {
        SceneManager.LoadScene("EmptyStart");
        Host.Frame();
        SceneManager.LoadScene("MainMenu");
        Host.Frames(150);
        return this;
    }

    public Play Level(int n)
    {
        SceneManager.LoadScene("Level" + n);
        return this;
    }

    // The app ends as on a device and starts again on the same data folder.
    public Play Relaunch()
    {
        Host.Quit();
        Boot();
        return Menu();
    }

    // Runs the commands; returns what was printed since the last call.
    public string Run(params string[] lines)
    {
        foreach (string line in lines)
            commands.Run(line);
        string all = output.ToString();
        string text = all.Substring(read);
        read = all.Length;
        return text;
    }

    public string Show() { return Run("show"); }

    public static GameSave Save { get { return LevelGameManager.GetInstance().GetSave(); } }

    public static Character Fox { get { return UnityEngine.Object.FindObjectOfType<Character>(); } }

    public static Gameplay Gameplay { get { return UnityEngine.Object.FindObjectOfType<Gameplay>(); } }
}
