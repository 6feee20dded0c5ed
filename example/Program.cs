using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part. Registers the scenes, loads the title, then takes the
/// commands one a line from standard input or from the file named as the first argument.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Scenes.Register();
        SceneManager.LoadScene("title");
        // The title shows for a frame before the first command, so its Start has run.
        EngineHost.Step();

        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            bool go_on;
            try
            {
                go_on = Commands.Run(line, Console.Out);
            }
            catch (Exception e)
            {
                Exception inner = e.InnerException ?? e;
                Console.WriteLine("error: " + inner.GetType().Name + ": " + inner.Message);
                go_on = true;
            }
            if (!go_on)
            {
                break;
            }
        }
        EngineHost.Quit();
    }
}
