// The game as a user runs it: the player stand-in on the engine stand-in, against the game
// server stand-in started in-process on the gate port. One scene run at a time.
using GameServer;
using Lantatix.Utils;
using UnityEngine;
using UnityPlayer;
using Player = UnityPlayer.Player;

namespace Lantatix.Tests;

public class Game : IDisposable
{
    static readonly object Gate = new();
    static Server server;
    public static readonly string DataDir = Path.Combine(Path.GetTempPath(), "lantatix-tests-" + Environment.ProcessId);
    public readonly List<string> Output = new();
    public Player Player;
    public Server Server => server;

    /// <summary>Starts the game at a scene with fresh saved data and a fresh server.</summary>
    public Game(string scene = "Sc0001", bool freshData = true)
    {
        Monitor.Enter(Gate);
        Environment.SetEnvironmentVariable("LANTATIX_DATA", DataDir);
        if (freshData && Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
        PlayerPrefs.Reload();
        server?.Stop();
        server = new Server(3015, null, 1);
        server.Start();
        PomeloClientUtils.pclient?.Dispose();
        PomeloClientUtils.pclient = null;
        PomeloClientUtils.isConnected = PomeloClientUtils.isLJ = false;
        Debuger.EnableLog = true;
        Action<string> write = s => { lock (Output) Output.Add(s); };
        Debug.Output = write;
        AndroidJavaObject.Output = write;
        AndroidJavaObject.AlipayAnswer = "no";
        Player.Output = write;
        Player = new Player(scene);
    }

    /// <summary>Runs typed commands as a user types them; `wait N` lets the game run.</summary>
    public Game Do(params string[] commands)
    {
        foreach (var c in commands)
        {
            Player.Do(c);
            Player.Run(c.StartsWith("wait") ? double.Parse(c.Split(' ')[1], System.Globalization.CultureInfo.InvariantCulture) : 0.1);
        }
        return this;
    }

    /// <summary>Lets the game run until the condition holds; false when the time runs out.</summary>
    public bool RunUntil(Func<bool> condition, double seconds = 15)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < end)
        {
            lock (Engine.Sync) if (condition()) return true;
            Player.Run(0.1);
        }
        lock (Engine.Sync) return condition();
    }

    public bool Printed(string text) { lock (Output) return Output.Any(l => l != null && l.Contains(text)); }
    public bool InScene(string scene) => RunUntil(() => Application.loadedLevelName == scene);
    public static string Text(string path) => GameObject.Find(path).GetComponent<UILabel>().text;

    /// <summary>Signs in on Sc0002 as a user does and waits for the lobby.</summary>
    public Game Login(string username = "tester", string password = "pw")
    {
        if (Application.loadedLevelName != "Sc0002") { Application.LoadLevel("Sc0002"); InScene("Sc0002"); }
        RunUntil(() => PomeloClientUtils.isConnected && PomeloClientUtils.pclient != null && PomeloClientUtils.pclient.isConnected());
        Do("type inputUsername " + username, "type inputPassword " + password, "send onLogin");
        if (!InScene("Sc0003")) throw new Exception("no lobby after login:\n" + string.Join("\n", Output.TakeLast(20)));
        RunUntil(() => false, 1);
        return this;
    }

    public void Dispose()
    {
        Engine.Shutdown();
        Monitor.Exit(Gate);
    }
}
