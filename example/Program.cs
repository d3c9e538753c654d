// The engine's part, as a console program: loads the menu, relays the player's commands from
// standard input and prints what the player would see after each. The end of the input, or quit,
// quits the game as the phone's normal quit does.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
Engine.Load(0);
Engine.Play(0.1f);
Console.Write(Player.Show());
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Console.WriteLine("> " + line);
    Player.Run(line);
    Console.Write(Player.Show());
}
if (!Application.hasQuit)
    Application.Quit();
