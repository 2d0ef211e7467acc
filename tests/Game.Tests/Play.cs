using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

// Starts the player as the program does, on a fresh engine and save folder, and feeds it commands.
static class Play
{
    public static string Start()
    {
        string dir = TestEngine.Reset();
        Restart();
        return dir;
    }

    // A new run of the program on the same save folder.
    public static void Restart()
    {
        string dir = Application.persistentDataPath;
        EngineHost.Reset();
        Application.persistentDataPath = dir;
        Scenes.Register();
        EngineHost.LoadScene(0);
        EngineHost.Step(Commands.FrameTime);
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Commands.Execute(c);
    }

    public static string Show(string name) { return Commands.Show(Commands.Find(name)); }
    public static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }
    public static string SavePath { get { return Path.Combine(Application.persistentDataPath, "SaveData.es3"); } }

    // From the menu into a new game, past the load and the first frames.
    public static void NewGame()
    {
        Start();
        Do("click New Game", "wait 3");
    }
}
