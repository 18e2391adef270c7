// The start: builds the game's scenes, opens the one named (Home by default) and reads the
// player's commands from standard input, one a line.
using System;

Scenes.Register();
UnityEngine.Engine.Open(args.Length > 0 ? args[0] : "Home");
string line;
while ((line = Console.ReadLine()) != null)
{
    Host.Execute(line);
}
