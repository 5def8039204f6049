// Starts the game headless on the engine stand-in and plays it from commands, one a line, until
// the input ends or the game quits. `--editor` builds the level editor's scene instead, and
// `--screen WIDTHxHEIGHT` sets the screen's size (1920x1080 if not given).
using System;
using System.Linq;
using UnityEngine;

int screen = Array.IndexOf(args, "--screen");
if (screen >= 0)
{
    Screen.width = int.Parse(args[screen + 1].Split('x')[0]);
    Screen.height = int.Parse(args[screen + 1].Split('x')[1]);
}
Host.Start(args.Contains("--editor"));
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) Host.Command(line);
