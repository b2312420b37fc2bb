// Plays the game on the console: one command a line, then one line of what the screen shows.
using System;
using UnityEngine;

Console.WriteLine("commands: " + string.Join(", ", Scene.commands));
Scene.Build();
Console.WriteLine(Scene.Describe());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
	Console.WriteLine(Scene.Command(line.Trim()) ? Scene.Describe() : "unknown command: " + line);
// End of input quits the game as the back button does.
if (!Engine.quit) Scene.Command("back");
