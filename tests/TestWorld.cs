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
}
