using System;
using System.IO;
using UnityEngine;

// Drives the game as the host does: a launch of MainScene, then typed commands; returns what was printed.
public static class Play
{
    public static string Launch(bool firstRun = true)
    {
        Engine.Reset();
        if (firstRun)
            PlayerPrefs.DeleteAll();
        return Capture(Host.Start);
    }

    public static string Do(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (string command in commands)
                Host.Run(command);
        });
    }

    // The last printed screen.
    public static string Screen(string output)
    {
        return output.Substring(output.LastIndexOf("== "));
    }

    // A launch with the levels before it unlocked, then through the menu, map, customization and
    // loading screens into GamePlay on that level.
    public static string Level(int level)
    {
        PlayerPrefs.DeleteAll();
        for (int i = 2; i <= level; i++)
            PlayerPrefs.SetInt("Level" + i + "_isLocked", 0);
        Launch(false);
        return Do("wait 0.3", "OnPlayButtonClicked", "wait 0.2", "OnPlayButtonClicked", "OnPlayButtonClicked", "wait 0.6");
    }

    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
