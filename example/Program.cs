// The start program: does the engine player's part. It starts at the first scene (the
// GameManager's) and runs the commands typed on standard input, one a line.
using System;
using UnityEngine;

Scenes.Register();
Engine.Start(Scenes.First);
string line;
while ((line = Console.ReadLine()) != null && Commands.Run(line)) { }
