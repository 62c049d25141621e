// Stand-in for the game's Pomelo server (gate, connector and area routes on one port), not the
// real server: plain TCP, one JSON object a line, {"id":N,"route":"r","body":{...}} in and
// {"id":N,"body":{...}} out. State lives in memory, seeded from seed.json.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using static GameServer.CustRoutes;

namespace GameServer;

public partial class Session
{
    public Player Player;
}

public class Server
{
    public readonly Dictionary<string, Func<Session, JsonObject, JsonObject>> Routes = new();
    public readonly State State;
    public readonly int Port;
    public readonly object Lock = new();
    TcpListener listener;

    public Server(int port = 3015, string seedFile = null, int? seed = null)
    {
        Port = port;
        State = State.Load(seedFile ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
        State.Random = seed.HasValue ? new Random(seed.Value) : new Random();
        Routes["gate.gateHandler.queryEntry"] = (s, b) => new JsonObject
        {
            ["code"] = 200, ["host"] = "127.0.0.1", ["port"] = Port, ["sid"] = "connector-1",
            ["info"] = "手机号码涉及到领奖时的身份认证，请务必填写准确"
        };
        Routes["connector.entryHandler.login"] = Login;
        // Other route groups add themselves here.
        foreach (var register in Registrations) register(this);
    }

    /// <summary>Each route file adds its routes through one of these.</summary>
    public static readonly List<Action<Server>> Registrations = new() { CustRoutes.Register, FriendsRoutes.Register, PayRoutes.Register, MatchRoutes.Register, FamousRoutes.Register, HallRoutes.Register, TableRoutes.Register };

    JsonObject Login(Session s, JsonObject b)
    {
        string username = (string)b["username"] ?? "", password = (string)b["password"] ?? "";
        var p = State.Players.FirstOrDefault(x => x.Username == username);
        if (username == "") return Msg(500, "用户名不能为空");
        if (p == null) p = State.Register(username, password);
        else if (p.Password != password) return Msg(500, "用户名或密码错误");
        s.Player = p;
        return new JsonObject
        {
            ["code"] = 200, ["username"] = p.Username, ["password"] = p.Password, ["nickname"] = p.Nickname,
            ["level"] = p.Level, ["roleId"] = p.RoleId, ["douNum"] = p.DouNum, ["playerId"] = p.Id
        };
    }

    /// <summary>The player a request is about: its playerId, else the connection's logged-in player.</summary>
    public Player PlayerOf(Session s, JsonObject body)
    {
        int id = Int(body, "playerId");
        return id != 0 ? State.Find(id) ?? s.Player : s.Player;
    }

    public void Start()
    {
        listener = new TcpListener(IPAddress.Loopback, Port);
        listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        listener.Start();
        new Thread(() =>
        {
            try { while (true) { var c = listener.AcceptTcpClient(); new Thread(() => Serve(c)) { IsBackground = true }.Start(); } }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
    }

    public void Stop() => listener?.Stop();

    void Serve(TcpClient client)
    {
        var session = new Session();
        using var stream = client.GetStream();
        using var reader = new StreamReader(stream, new UTF8Encoding(false));
        var writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
        try
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Trim() == "") continue;
                var msg = JsonNode.Parse(line).AsObject();
                string route = (string)msg["route"];
                var body = msg["body"] as JsonObject ?? new JsonObject();
                JsonObject reply;
                lock (Lock)
                {
                    try
                    {
                        reply = Routes.TryGetValue(route, out var handler)
                            ? handler(session, body)
                            : Msg(500, "unknown route " + route);
                    }
                    catch (Exception e) { reply = Msg(500, e.Message); }
                }
                if (Log) Console.WriteLine($"{route} {body.ToJsonString()} -> {reply.ToJsonString()}");
                writer.WriteLine(new JsonObject { ["id"] = msg["id"]?.DeepClone(), ["body"] = reply }.ToJsonString());
            }
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        client.Close();
    }

    public static bool Log;
}
