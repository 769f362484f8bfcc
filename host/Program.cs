// Starts the game as the engine would: MainScene first, then one command a line until the input ends.
// A file named as the argument keeps the saved progress (PlayerPrefs) from one run to the next.
using UnityEngine;

if (args.Length > 0)
    PlayerPrefs.UseFile(args[0]);
Host.Start();
string line;
while (!Engine.quit && (line = System.Console.ReadLine()) != null)
    Host.Run(line);
if (!Engine.quit)
    Application.Quit();
