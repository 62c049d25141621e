// Stand-in game server's start: dotnet run --project stubs/GameServer [-- --seed N] [--quiet]
using GameServer;

int? seed = null;
int i = Array.IndexOf(args, "--seed");
if (i >= 0 && i + 1 < args.Length) seed = int.Parse(args[i + 1]);
Server.Log = !args.Contains("--quiet");
var server = new Server(3015, null, seed);
server.Start();
Console.WriteLine("game server stand-in on 127.0.0.1:3015");
Thread.Sleep(Timeout.Infinite);
