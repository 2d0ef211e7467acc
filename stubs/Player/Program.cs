// Stand-in for the engine's player: builds the two scenes, loads the main menu and runs frames at 30
// per second of game time, driven by commands typed on standard input (see Commands).
using System;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        Debug.Output = new RepeatFilter(Console.Out);
        Scenes.Register();
        EngineHost.LoadScene(0);
        EngineHost.Step(Commands.FrameTime);
        Console.WriteLine("Main menu loaded. Type commands (wait S, press ACTION, look NAME, click NAME, show NAME, quit ...).");
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
            if (!Commands.Execute(line)) break;
        Debug.Output.Flush();
        Console.WriteLine("Bye.");
        return 0;
    }
}

// Prints a line once however often the game logs it frame after frame, then how many times it came.
public class RepeatFilter : System.IO.TextWriter
{
    readonly System.IO.TextWriter m_out;
    string m_last;
    int m_repeats;
    public RepeatFilter(System.IO.TextWriter output) { m_out = output; }
    public override System.Text.Encoding Encoding { get { return m_out.Encoding; } }
    public override void WriteLine(string value)
    {
        if (value == m_last) { m_repeats++; return; }
        Flush();
        m_out.WriteLine(value);
        m_last = value;
    }
    public override void Flush()
    {
        if (m_repeats > 0) m_out.WriteLine("  (repeated " + m_repeats + " more times)");
        m_repeats = 0;
        m_out.Flush();
    }
}
