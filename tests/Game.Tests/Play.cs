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

    // A new game until the first character has arrived (70 s rest, 10 s torchlight).
    public static void FirstTurn()
    {
        NewGame();
        Do("wait 82");
    }

    // Talks to the character through every line until it waits or leaves.
    public static void Talk(int lines)
    {
        Do("go TalkSpot", "look Character", "press Interaction", "wait 5");
        for (int i = 1; i < lines; i++) Do("press Interaction", "wait 5");
        Do("press Interaction", "wait 1");
    }

    // A new game whose rest after turn (turns - 1) has just begun, with events left to play.
    public static void AtTurn(int turns)
    {
        NewGame();
        var list = NarrativeManager.Instance.currentList;
        while (list.Count <= turns) list.AddRange(list.ToArray());
        GameManager.Instance.turnsDone = turns - 1;
        GameManager.Instance.DoEndRestPhase();
        Do("wait 11");
        GameManager.Instance.DoEndTurnPhase();
        Do("wait 1");
    }

    public static void ToStars() { Do("go SkySpot", "look Sky", "press Interaction", "wait 2"); }

    // Looks at each star in turn and presses Interaction on it.
    public static void Link(params string[] stars)
    {
        foreach (string star in stars) Do("look " + star, "press Interaction");
    }

    public static void BackAway() { Do("axis Vertical movement -1", "wait 1", "axis Vertical movement 0"); }
}

static class FieldSetter
{
    // Sets a private field, as the inspector would.
    public static T Set<T>(this T target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
        return target;
    }
}
