using System;
using System.IO;
using UnityEngine;

// Resets the engine stand-in before a test: no objects, time at zero, a fresh save folder.
static class TestEngine
{
    public static string Reset()
    {
        EngineHost.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Application.persistentDataPath = dir;
        return dir;
    }
}
