// Starts the game as the engine would: MainScene first, then one command a line until the input ends.
using UnityEngine;

Host.Start();
string line;
while (!Engine.quit && (line = System.Console.ReadLine()) != null)
    Host.Run(line);
if (!Engine.quit)
    Application.Quit();
