// Stand-in game server: the in-memory state, seeded from seed.json.
using System.Text.Json;
using System.Text.Json.Serialization;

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

    // Lobby side (custHandler, friendsHandler, payHandler, matchHandler, famousHandler).
    public int UseScore { get; set; }
    public int Silver { get; set; }
    public string VipTime { get; set; } = "2000-01-01 00:00:00";
    public FightRecord Fight { get; set; } = new();
    public Dictionary<int, int> Props { get; set; } = new();      // prop id 1..8 -> count
    public List<int> Friends { get; set; } = new();
    public List<HintMessage> Hints { get; set; } = new();
    public Dictionary<int, int> Tasks { get; set; } = new();      // task id 1..38 -> 0 running, 1 done, 2 claimed
    public int Honour { get; set; }
    public string LastSign { get; set; } = "";
    public int ContSignTimes { get; set; }
    public int TotalSignTimes { get; set; }
    public int DrawCount { get; set; }
    public List<InviteRecord> Invites { get; set; } = new();
    public string ApplyDate { get; set; } = "";
    public int MatchTimes { get; set; }
    public Dictionary<int, int> MatchScores { get; set; } = new(); // rankType 1..8 -> score
    public Dictionary<int, int> MatchGames { get; set; } = new();  // rankType 1..8 -> games
    public List<string> OpenRecords { get; set; } = new();
    [JsonIgnore] public DateTime LastSeen;

    public int Prop(int id) => Props.GetValueOrDefault(id);
    public void AddProp(int id, int n) => Props[id] = Prop(id) + n;
    public bool SignedToday => LastSign == State.Today;
    public bool SignedYesterday => LastSign == DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
    public bool AppliedToday => ApplyDate == State.Today;
    /// <summary>Title (honour) ids: the tasks whose prize was claimed.</summary>
    public IEnumerable<int> Titles() => Tasks.Where(t => t.Value == 2).Select(t => t.Key).Order();
}

public class FightRecord
{
    public int Win { get; set; }
    public int Loss { get; set; }
    public int Draw { get; set; }
    public int RemainDealer { get; set; }
    public int Zimo { get; set; }
    public int Hupai { get; set; }
    public int Fangpao { get; set; }
    public int Profit { get; set; }
    public int UsedDou { get; set; }
}

public class HintMessage
{
    public int Type { get; set; }
    public string Content { get; set; } = "";
    public int Dou { get; set; }   // beans a type 11/12 task prize gives
}

public class InviteRecord
{
    public string InviteeNick { get; set; } = "";
    public int Status { get; set; } = 1;   // 1 unused, 2 used
}

public class ChatMessage
{
    public int From { get; set; }
    public int To { get; set; }
    public string Content { get; set; } = "";
    public string SendTime { get; set; } = "";
    public bool Read { get; set; }
}

public class GiftRecord
{
    public int From { get; set; }
    public int To { get; set; }
    public int GiftId { get; set; }
    public string SendTime { get; set; } = "";
}

public class TradeOrder
{
    public string TradeNo { get; set; } = "";
    public int PlayerId { get; set; }
    public int Amount { get; set; }   // RMB
    public bool Paid { get; set; }
}

public class FamousPlayer
{
    public int PlayerId { get; set; }
    public int Dou { get; set; }
    public int AwardId { get; set; }
    public int AwardNum { get; set; }
    public bool Claimed { get; set; }
}

public class HallInfo
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public int Multiple { get; set; } = 1;
}

public class NoticeInfo
{
    public int Type { get; set; }
    public string LeftButtonText { get; set; } = "";
    public string LeftButtonLink { get; set; } = "";
    public string RightButtonText { get; set; } = "";
    public string RightButtonLink { get; set; } = "";
    public string Content { get; set; } = "";
}

public class MatchInfo
{
    public bool Open { get; set; }
    public string Title { get; set; } = "";
    public string Rule { get; set; } = "";
    public string Reward { get; set; } = "";
}

public partial class State
{
    public List<Player> Players { get; set; } = new();
    [JsonIgnore] public Random Random = new();

    // Lobby side.
    public string Notice { get; set; } = "";
    public int NoticeVersion { get; set; }
    public List<NoticeInfo> OutNotices { get; set; } = new();
    public string EventNotice { get; set; } = "";
    public string PrizeContent { get; set; } = "";
    public string DownUrl { get; set; } = "";
    public string CallUrl { get; set; } = "";
    public string ShareUrl { get; set; } = "";
    public List<HallInfo> HallInfos { get; set; } = new();
    public MatchInfo Match { get; set; } = new();
    public List<FamousPlayer> FamousPlayers { get; set; } = new();
    public List<ChatMessage> Chats { get; set; } = new();
    public List<GiftRecord> Gifts { get; set; } = new();
    public List<TradeOrder> Trades { get; set; } = new();
    public List<string[]> Ideas { get; set; } = new();   // playerId, qq, text
    public int NextTrade { get; set; } = 1;

    public const int ServiceId = 1, FriendLimit = 10, DrawPrice = 100, InviteDou = 10000;
    public static readonly int[] PropPrices = { 5000, 8888, 8888, 6666, 6666, 50000, 1000, 20000 };  // prop 1..8
    public static readonly int[] RechargeRmb = { 6, 18, 30, 88 };                                    // type 1..4
    public static readonly int[] RechargeDou = { 60000, 200000, 360000, 1080000 };
    public static readonly int[] ExchangeScores = { 600, 1800, 3000, 8800 };                          // for RechargeDou beans
    public static readonly int[] PhoneFeeYuan = { 10, 30, 50, 100, 5 };                               // goodsType 1..5
    public static int PhoneFeePrice(int yuan) => yuan * 100;
    // Task rewards {points, beans}, task 1..38, as the client's task table shows them.
    public static readonly int[,] TaskRewards = {
        {10, 1000}, {5, 100}, {10, 10}, {30, 10}, {5, 10}, {5, 10}, {5, 10}, {10, 20}, {10, 20}, {10, 20},
        {30, 200}, {30, 200}, {30, 200}, {30, 300}, {30, 300}, {30, 300}, {100, 1000}, {100, 1000}, {100, 1000}, {10, 20},
        {10, 20}, {50, 500}, {30, 300}, {5, 10}, {5, 10}, {30, 300}, {30, 300}, {30, 300}, {30, 300}, {30, 300},
        {30, 300}, {30, 300}, {30, 300}, {30, 300}, {100, 1000}, {88, 10000}, {888, 20000}, {8888, 30000} };
    // Lottery prizes, type 1..6: name, beans, weight.
    public static readonly (string Name, int Dou, int Weight)[] Prizes = {
        ("500元大礼包", 0, 1), ("300元大礼包", 0, 2), ("100元大礼包", 0, 5), ("50元大礼包", 0, 12), ("2000豆", 2000, 30), ("500豆", 500, 50) };

    public static string Today => DateTime.Today.ToString("yyyy-MM-dd");
    public static string Now => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

    public static State Load(string file) =>
        File.Exists(file) ? JsonSerializer.Deserialize<State>(File.ReadAllText(file)) : new State();

    public Player Find(int id) => Players.FirstOrDefault(p => p.Id == id);
    public int GiftsGot(Player p, int gift) => Gifts.Count(g => g.To == p.Id && g.GiftId == gift);

    public Player Register(string username, string password)
    {
        var p = new Player { Id = Players.Count == 0 ? 1 : Players.Max(x => x.Id) + 1, Username = username, Password = password, Nickname = username.Length > 6 ? username[..6] : username };
        p.Friends.Add(ServiceId);
        p.Tasks[1] = 2;
        p.DrawCount = 1;
        Players.Add(p);
        return p;
    }

    /// <summary>Real players (no robots, no service account), for rankings.</summary>
    public IEnumerable<Player> Ranked => Players.Where(p => !p.Robot && p.Id != ServiceId);

    public int Online => Players.Count(p => (DateTime.Now - p.LastSeen).TotalSeconds < 10);

    /// <summary>Players in a hall: the table side may implement this (partial); otherwise 0.</summary>
    partial void CountInHall(int hallId, ref int count);
    public int InHall(int hallId) { int n = 0; CountInHall(hallId, ref n); return n; }

    /// <summary>Whether private room deskNum of hall hallId is open: the table side may implement this.</summary>
    partial void RoomOpen(int hallId, string deskNum, ref bool open);
    public bool IsRoomOpen(int hallId, string deskNum) { bool open = false; RoomOpen(hallId, deskNum, ref open); return open; }

    /// <summary>Records a private room for getOpenRecord, when the room closes.</summary>
    public static void AddOpenRecord(Player p, DateTime from, DateTime to) =>
        p.OpenRecords.Add($"从{from:yyyy-MM-dd HH:mm:ss}至{to:yyyy-MM-dd HH:mm:ss}");

    public List<ChatMessage> ChatsTo(Player p, bool friends) =>
        Chats.Where(c => c.To == p.Id && !c.Read && p.Friends.Contains(c.From) == friends).ToList();

    /// <summary>Stored hints plus one for unread friend (5) and stranger (6) messages.</summary>
    public List<HintMessage> HintsOf(Player p)
    {
        var list = new List<HintMessage>(p.Hints);
        int f = ChatsTo(p, true).Count, s = ChatsTo(p, false).Count;
        if (f > 0) list.Add(new HintMessage { Type = 5, Content = $"您有{f}条好友消息未读" });
        if (s > 0) list.Add(new HintMessage { Type = 6, Content = $"您有{s}条陌生人消息未读" });
        return list;
    }

    /// <summary>1-based place of p in match ranking rankType, 0 when unranked.</summary>
    public int MatchRank(Player p, int rankType)
    {
        var rows = MatchRows(rankType);
        return rows.IndexOf(p) + 1;
    }

    public List<Player> MatchRows(int rankType) =>
        Ranked.Where(x => x.MatchScores.GetValueOrDefault(rankType) > 0)
              .OrderByDescending(x => x.MatchScores.GetValueOrDefault(rankType)).Take(99).ToList();
}
