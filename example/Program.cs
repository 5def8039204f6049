// Starts the game headless on the engine stand-in and plays it from commands, one a line, until
// the input ends or the game quits. `--editor` builds the level editor's scene instead.
using System;
using System.Linq;
using UnityEngine;

Host.Start(args.Contains("--editor"));
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) Host.Command(line);
