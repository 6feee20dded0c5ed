using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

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

    // The start into the field for a player who has seen the opening, whose save holds these
    // keys (int, float or string values): the title's button, then the loading scene into main.
    public static GameManager StartField(params (string key, object value)[] save)
    {
        return StartField(() =>
        {
            foreach (var (key, value) in save)
            {
                if (value is int)
                {
                    PlayerPrefs.SetInt(key, (int)value);
                }
                else if (value is float)
                {
                    PlayerPrefs.SetFloat(key, (float)value);
                }
                else
                {
                    PlayerPrefs.SetString(key, (string)value);
                }
            }
        });
    }

    // The same, with a save that save() writes.
    public static GameManager StartField(Action save)
    {
        Reset();
        PlayerPrefs.SetInt("return_user", 1);
        save();
        return EnterField();
    }

    // The program quit and started again into the field, on the same save.
    public static GameManager RestartField()
    {
        EngineHost.Quit();
        Restart();
        return EnterField();
    }

    // Taps until the player's monster is another one (the dash to the next is under way).
    public static void KillOne(GameManager gm)
    {
        Monster mob = gm.player.mob;
        for (int i = 0; i < 200 && gm.player.mob == mob; i++)
        {
            Commands.Tap("Attack");
            EngineHost.Run(0.1f);
        }
        Assert.NotSame(mob, gm.player.mob);
    }

    // Runs until the player stands in battle with the next monster.
    public static void WaitForBattle(GameManager gm)
    {
        for (int i = 0; i < 100 && gm.player.ps != player_state.battle; i++)
        {
            EngineHost.Run(0.1f);
        }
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
