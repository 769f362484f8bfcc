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
