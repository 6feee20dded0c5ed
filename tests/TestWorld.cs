using System.IO;
using UnityEngine;

// A fresh engine world for each test, with its own save folder.
static class TestWorld
{
    public static void Reset()
    {
        EngineHost.Reset();
        string path = Path.Combine(Path.GetTempPath(), "gametests", Path.GetRandomFileName());
        Directory.CreateDirectory(path);
        Application.persistentDataPath = path;
    }

    // The program started again on the same save folder.
    public static void Restart()
    {
        string path = Application.persistentDataPath;
        EngineHost.Reset();
        Application.persistentDataPath = path;
    }
}
