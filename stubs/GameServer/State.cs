// Stand-in game server: the in-memory state, seeded from seed.json.
using System.Text.Json;

namespace GameServer;

public partial class Player
{
    public int Id { get; set; }
    public string Username { get; set; } = "";
    public string Password { get; set; } = "";
    public string Nickname { get; set; } = "";
    public int Level { get; set; } = 1;
    public int RoleId { get; set; } = 1;
    public int DouNum { get; set; } = 50000;
    public int Score { get; set; }
    public bool Robot { get; set; }
}

public partial class State
{
    public List<Player> Players { get; set; } = new();
    [System.Text.Json.Serialization.JsonIgnore] public Random Random = new();

    public static State Load(string file) =>
        File.Exists(file) ? JsonSerializer.Deserialize<State>(File.ReadAllText(file)) : new State();

    public Player Find(int id) => Players.FirstOrDefault(p => p.Id == id);

    public Player Register(string username, string password)
    {
        var p = new Player { Id = Players.Count == 0 ? 1 : Players.Max(x => x.Id) + 1, Username = username, Password = password, Nickname = username.Length > 6 ? username[..6] : username };
        Players.Add(p);
        return p;
    }
}
