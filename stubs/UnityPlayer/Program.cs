// Unity player stand-in's start: dotnet run --project stubs/UnityPlayer [-- SCENE]
// Reads typed commands from standard input while the game runs.
using UnityPlayer;

var player = new Player(args.Length > 0 ? args[0] : "Sc0001");
new Thread(() =>
{
    string line;
    while ((line = Console.ReadLine()) != null) player.Commands.Enqueue(line);
    player.InputEnded = true;
}) { IsBackground = true }.Start();
player.RunToEnd();
UnityEngine.Engine.Shutdown();
