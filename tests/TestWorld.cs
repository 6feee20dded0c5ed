using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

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

    // The start into the field for a player who has seen the opening: the title's button, then
    // the loading scene into main.
    public static GameManager StartField()
    {
        Reset();
        PlayerPrefs.SetInt("return_user", 1);
        return EnterField();
    }

    // The program quit and started again into the field, on the same save.
    public static GameManager RestartField()
    {
        EngineHost.Quit();
        Restart();
        return EnterField();
    }

    static GameManager EnterField()
    {
        Scenes.Register();
        SceneManager.LoadScene("title");
        EngineHost.Step();
        Commands.Press("TitleManager.GoToMain", null);
        EngineHost.Run(5);
        return GameManager.instance;
    }
}
