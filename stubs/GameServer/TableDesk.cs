// Stand-in game server: one mahjong desk (four seats, robots filling the empty ones) and the
// hand played at it, kept as a list of moves in absolute seats 0..3 and rendered per viewer
// (table.md). Not a rules engine: robots draw, discard and win; humans get what their tiles allow.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Player
{
    /// <summary>Desk the player sits at (humans and robots), null when none.</summary>
    [System.Text.Json.Serialization.JsonIgnore] public Desk Desk;
    /// <summary>Hall (area) the player is in, from changeArea.</summary>
    [System.Text.Json.Serialization.JsonIgnore] public int AreaId;
    /// <summary>Private rooms opened on OpenDay (yyyy-MM-dd).</summary>
    public int RoomOpens { get; set; }
    public string RoomOpenDay { get; set; } = "";
}

public partial class State
{
    [System.Text.Json.Serialization.JsonIgnore] public List<Desk> Desks = new();

    partial void CountInHall(int hallId, ref int count) => count = Desks.Where(d => d.Hall == hallId).Sum(d => d.Seats.Count(s => s.Human));
    partial void RoomOpen(int hallId, string deskNum, ref bool open) => open = Desks.Any(d => d.Model == 3 && d.Hall == hallId && d.Num == deskNum);
}

public class Seat
{
    public Player P;
    public bool Ready, Left, NeedSnapshot, Again;
    public Session Session;
    public int LastMyActId;
    public DateTime LastPoll;
    public List<int> Hand = new(), Dealt = new(), Out = new(), Peng = new(), Gang = new(), DarkGang = new(), TurnGang = new(), NoGang = new();
    public bool Human => P != null && !P.Robot;
    /// <summary>Left the desk, or its client stopped polling.</summary>
    public bool Away(DateTime now) => Left || now - LastPoll >= TimeSpan.FromSeconds(10);
}

public class Move
{
    public int Actor, Action, Card, CardNum, NextActor, PreActor, PreAction;
    public List<int> Next = new();
    public bool End;
}

public enum Phase { Waiting, Playing, Over }

public class Desk
{
    public static TimeSpan Delay = TimeSpan.FromSeconds(1);        // between automatic moves
    public static TimeSpan BankerDelay = TimeSpan.FromSeconds(5);  // robot dealer's first discard
    public static TimeSpan HumanTimeout = TimeSpan.FromSeconds(30); // the server plays for a human who left

    public State State;
    public int Hall, Model, Stake;
    public string Num, Id;
    public Player Opener;   // a private room's
    public DateTime Opened;
    public Seat[] Seats = { new(), new(), new(), new() };
    public Phase Phase;
    public List<int> Wall = new();
    public List<Move> Moves = new();
    public int Banker = -1, LianZhuang = 1, DrawnCard;
    public DateTime LastStep;
    public DateTime? DealServed;
    public List<(int Actor, int Type, int Action)> Chat = new();
    // The discard being claimed and the claimers still to be asked (hu first).
    public int ClaimTile, ClaimFrom;
    public Queue<(int Seat, List<int> Acts)> Claims = new();
    // Result of the hand (Phase.Over).
    public int OverType, Winner = -1, WinFlag, FanJi;
    public int[] Dou = new int[4], Points = new int[4];
    public List<int>[] Reveal = new List<int>[4];

    static readonly string[] RobotNames = { "阿福", "小翠", "大壮", "老刘", "二妹", "胖虎", "阿珍", "石头", "小龙", "老周", "阿花", "铁蛋" };

    public int SeatOf(Player p) => Array.FindIndex(Seats, s => s.P == p);
    public static int Rel(int abs, int viewer) => ((abs - viewer + 4) % 4) + 1;

    // ---- seats ----

    public void FillRobots()
    {
        foreach (var s in Seats.Where(s => s.P == null))
        {
            var r = State.Players.FirstOrDefault(p => p.Robot && p.Desk == null);
            if (r == null)
            {
                int n = State.Players.Count(p => p.Robot);
                r = State.Register("robot#" + (n + 1), Guid.NewGuid().ToString("N"));
                r.Robot = true;
                r.Nickname = RobotNames[n % RobotNames.Length] + (n >= RobotNames.Length ? (n / RobotNames.Length).ToString() : "");
                r.RoleId = 1 + State.Random.Next(4);
            }
            if (r.DouNum < 1000) r.DouNum = 50000;
            r.Desk = this;
            s.P = r; s.Ready = true;
        }
    }

    /// <summary>Seats a human in place of a robot (during a hand, with its tiles, from the snapshot); false when the desk holds no robot.</summary>
    public bool SeatHuman(Player p)
    {
        var s = Seats.FirstOrDefault(x => x.P == null) ?? Seats.FirstOrDefault(x => x.P.Robot);
        if (s == null) return false;
        if (s.P != null) s.P.Desk = null;
        s.P = p; s.Ready = false; s.Left = false; s.LastMyActId = 0; s.Session = null; s.NeedSnapshot = Phase == Phase.Playing;
        p.Desk = this;
        return true;
    }

    public void Unseat(Player p)
    {
        int i = SeatOf(p);
        if (i >= 0) { Seats[i] = new Seat(); FillRobots(); }
        p.Desk = null;
        if (!Seats.Any(s => s.Human))
        {
            foreach (var s in Seats) if (s.P != null) s.P.Desk = null;
            State.Desks.Remove(this);
            if (Opener != null) State.AddOpenRecord(Opener, Opened, DateTime.Now);
        }
    }

    // ---- hand life cycle ----

    /// <summary>Back to the waiting room for a fresh hand, once every human has left the result
    /// (againPlay, a reload, or gone); humans who left during the hand lose their seat.</summary>
    public void MaybeReset()
    {
        if (Phase != Phase.Over) return;
        var now = DateTime.UtcNow;
        if (!Seats.All(s => !s.Human || s.Again || s.Away(now))) return;
        Reset();
        foreach (var s in Seats.Where(s => s.Human && s.Left).ToList()) Unseat(s.P);
        DealIfReady();
    }

    public void Reset()
    {
        Phase = Phase.Waiting;
        Moves.Clear(); Wall.Clear(); Claims.Clear(); Chat.Clear();
        Winner = -1; DealServed = null;
        foreach (var s in Seats)
        {
            s.Hand.Clear(); s.Dealt.Clear(); s.Out.Clear(); s.Peng.Clear(); s.Gang.Clear();
            s.DarkGang.Clear(); s.TurnGang.Clear(); s.NoGang.Clear();
            if (s.P != null && s.P.Robot) s.Ready = true;
            s.NeedSnapshot = false; s.Again = false;
        }
    }

    public void DealIfReady()
    {
        if (Phase != Phase.Waiting || Seats.Any(s => s.P == null || !s.Ready)) return;
        Phase = Phase.Playing;
        if (Banker < 0) Banker = State.Random.Next(4);
        for (int suit = 1; suit <= 3; suit++)
            for (int rank = 1; rank <= 9; rank++)
                for (int k = 0; k < 4; k++) Wall.Add(suit * 10 + rank);
        for (int i = Wall.Count - 1; i > 0; i--) { int j = State.Random.Next(i + 1); (Wall[i], Wall[j]) = (Wall[j], Wall[i]); }
        for (int k = 0; k < 4; k++)
        {
            var s = Seats[(Banker + k) % 4];
            s.Hand.AddRange(Wall.Take(k == 0 ? 14 : 13));
            Wall.RemoveRange(0, k == 0 ? 14 : 13);
            s.Hand.Sort();
            s.Dealt.AddRange(s.Hand);
        }
        DrawnCard = Seats[Banker].Hand[^1];
        Chat.Clear();
        LastStep = DateTime.UtcNow;
    }

    void AddMove(int actor, int action, int card, int nextActor, List<int> next, int preActor = -1, int preAction = -1)
    {
        var last = Moves.Count > 0 ? Moves[^1] : null;
        Moves.Add(new Move
        {
            Actor = actor, Action = action, Card = card, CardNum = Wall.Count, NextActor = nextActor, Next = next,
            PreActor = preActor >= 0 ? preActor : last?.Actor ?? Banker, PreAction = preAction >= 0 ? preAction : last?.Action ?? 0
        });
        LastStep = DateTime.UtcNow;
    }

    /// <summary>Who must act next, with what, and the actionLen an answer must echo.</summary>
    public (int Seat, List<int> Acts, int Len) Prompt()
    {
        if (Phase != Phase.Playing) return (-1, new(), -1);
        if (Moves.Count == 0) return (Banker, new() { 2 }, 0);
        var m = Moves[^1];
        return (m.NextActor, m.Next, Moves.Count);
    }

    /// <summary>One automatic move (a draw, a robot's turn, an idle human's timeout) if it is due.</summary>
    public void Advance()
    {
        var (seat, acts, _) = Prompt();
        if (seat < 0) return;
        var now = DateTime.UtcNow;
        if (now - LastStep < Delay) return;
        var s = Seats[seat];
        if (acts.Count == 1 && acts[0] == 1) { Draw(seat); return; }
        if (s.Human)
        {
            // A client that still polls plays for itself (its own 16 s countdown); one that left is played for.
            if (now - LastStep >= HumanTimeout && s.Away(now)) Act(seat, acts.Contains(9) ? 9 : acts.Contains(2) ? 2 : 8,
                s.Hand.Contains(DrawnCard) ? DrawnCard : s.Hand.Max());
            return;
        }
        if (Moves.Count == 0 && (DealServed == null || now - DealServed < BankerDelay)) return;
        if (acts.Contains(9)) { Act(seat, 9, 0); return; }
        Act(seat, 2, TableRules.ChooseDiscard(s.Hand));
    }

    void Draw(int seat)
    {
        var s = Seats[seat];
        int tile = Wall[0];
        Wall.RemoveAt(0);
        s.Hand.Add(tile);
        DrawnCard = tile;
        var acts = new List<int>();
        if (TableRules.IsWin(s.Hand)) acts.Add(9);
        if (s.Human)
        {
            if (Wall.Count > 0)
            {
                if (s.Hand.Count(t => t == tile) == 4) acts.Add(5);
                if (s.Peng.Contains(tile)) acts.Add(6);
                if (s.Hand.Distinct().Any(t => t != tile && s.Hand.Count(x => x == t) == 4)) acts.Add(10);
            }
            if (acts.Count > 0) acts.Add(8);
        }
        acts.Add(2);
        AddMove(seat, 1, tile, seat, acts);
    }

    /// <summary>Applies a move of the seat that holds the prompt; false if it does not fit.</summary>
    public bool Act(int seat, int action, int cardId)
    {
        var (pseat, acts, _) = Prompt();
        if (seat != pseat || !acts.Contains(action)) return false;
        var s = Seats[seat];
        bool claim = !acts.Contains(2);
        int tile = claim ? ClaimTile : DrawnCard;
        switch (action)
        {
            case 2:
                if (!s.Hand.Remove(cardId)) return false;
                Discard(seat, cardId);
                return true;
            case 3:
                if (s.Hand.Count(t => t == tile) < 2) return false;
                s.Hand.Remove(tile); s.Hand.Remove(tile); s.Peng.Add(tile);
                Seats[ClaimFrom].Out.RemoveAt(Seats[ClaimFrom].Out.Count - 1);
                Claims.Clear();
                AddMove(seat, 3, tile, seat, new() { 2 }, ClaimFrom, 2);
                return true;
            case 4:
                if (s.Hand.Count(t => t == tile) < 3) return false;
                for (int i = 0; i < 3; i++) s.Hand.Remove(tile);
                s.Gang.Add(tile);
                Seats[ClaimFrom].Out.RemoveAt(Seats[ClaimFrom].Out.Count - 1);
                Claims.Clear();
                AddMove(seat, 4, tile, seat, new() { 1 }, ClaimFrom, 2);
                return true;
            case 5:
                if (s.Hand.Count(t => t == tile) < 4) return false;
                s.Hand.RemoveAll(t => t == tile); s.DarkGang.Add(tile);
                AddMove(seat, 5, tile, seat, new() { 1 });
                return true;
            case 6:
                if (!s.Peng.Contains(tile) || !s.Hand.Remove(tile)) return false;
                s.Peng.Remove(tile); s.TurnGang.Add(tile);
                AddMove(seat, 6, tile, seat, new() { 1 });
                return true;
            case 10:
                if (s.Hand.Count(t => t == cardId) < 4) cardId = s.Hand.FirstOrDefault(t => s.Hand.Count(x => x == t) == 4);
                if (cardId == 0) return false;
                s.Hand.RemoveAll(t => t == cardId); s.NoGang.Add(cardId);
                AddMove(seat, 10, cardId, seat, new() { 1 });
                return true;
            case 9:
                if (claim)
                {
                    Seats[ClaimFrom].Out.RemoveAt(Seats[ClaimFrom].Out.Count - 1);
                    AddMove(seat, 9, tile, -1, new(), ClaimFrom, 2);
                }
                else AddMove(seat, 9, tile, -1, new());
                End(seat, !claim, tile, claim ? ClaimFrom : -1);
                return true;
            case 8:
                if (!claim) { AddMove(seat, 8, tile, seat, new() { 2 }); return true; }
                PassDiscard(seat, 8, ClaimFrom, 2);
                return true;
        }
        return false;
    }

    void Discard(int seat, int tile)
    {
        Seats[seat].Out.Add(tile);
        ClaimTile = tile; ClaimFrom = seat;
        Claims.Clear();
        var hu = new List<(int, List<int>)>();
        var melds = new List<(int, List<int>)>();
        for (int k = 1; k <= 3; k++)
        {
            int o = (seat + k) % 4;
            var s = Seats[o];
            int n = s.Hand.Count(t => t == tile);
            var acts = new List<int>();
            if (TableRules.IsWin(s.Hand.Append(tile).ToList())) acts.Add(9);
            if (s.Human)
            {
                if (n >= 2) acts.Add(3);
                if (n >= 3 && Wall.Count > 0) acts.Add(4);
                if (acts.Count > 0) acts.Add(8);
            }
            if (acts.Count == 0) continue;
            (acts[0] == 9 ? hu : melds).Add((o, acts));
        }
        foreach (var c in hu.Concat(melds)) Claims.Enqueue(c);
        PassDiscard(seat, 2);
    }

    /// <summary>Records the move that leaves the discard open: it goes to the next claimer, else
    /// (the wall empty) the hand is drawn, else the seat after the discarder draws.</summary>
    void PassDiscard(int actor, int action, int preActor = -1, int preAction = -1)
    {
        if (Claims.Count > 0) { var c = Claims.Dequeue(); AddMove(actor, action, ClaimTile, c.Seat, c.Acts, preActor, preAction); }
        else if (Wall.Count == 0) { AddMove(actor, action, ClaimTile, -1, new(), preActor, preAction); End(-1, false, 0, -1); }
        else AddMove(actor, action, ClaimTile, (ClaimFrom + 1) % 4, new() { 1 }, preActor, preAction);
    }

    /// <summary>Ends the hand: a win (self-drawn or on loser's discard) or, with winner -1, a drawn game.</summary>
    void End(int winner, bool selfDraw, int tile, int loser)
    {
        Moves[^1].End = true;
        Phase = Phase.Over;
        foreach (var s in Seats.Where(s => s.Human)) s.Ready = s.Again = false;
        Winner = winner;
        FanJi = Wall.Count > 0 ? Wall[0] : 0; // the chicken flip: the next tile of the wall
        Dou = new int[4];
        Points = new int[4];
        OverType = winner < 0 ? 1 : selfDraw ? 2 : 3;
        WinFlag = winner < 0 ? 0 : selfDraw ? 11 : 21;
        for (int i = 0; i < 4; i++)
        {
            Reveal[i] = Seats[i].Hand.OrderBy(t => t).ToList();
            if (i == winner && selfDraw) Reveal[i].Remove(tile);
        }
        if (winner >= 0)
        {
            for (int i = 0; i < 4; i++)
                if (i != winner && (selfDraw || i == loser)) { Dou[i] -= Stake; Dou[winner] += Stake; }
        }
        for (int i = 0; i < 4; i++)
        {
            var p = Seats[i].P;
            var f = p.Fight;
            Points[i] = Dou[i] / Math.Max(1, Stake);
            if (Model == 1) Dou[i] = 0; // robot games (hall 1) move points only: "人机对战不计豆豆，只计积分"
            p.DouNum += Dou[i];
            p.Score += Points[i];
            f.Profit += Dou[i];
            if (winner < 0) f.Draw++; else if (i != winner) f.Loss++;
            else { f.Win++; if (selfDraw) f.Zimo++; else f.Hupai++; if (i == Banker) f.RemainDealer++; }
            if (i == loser) f.Fangpao++;
        }
        LianZhuang = winner < 0 || winner == Banker ? LianZhuang + 1 : 1;
        if (winner >= 0) Banker = winner;
    }

    // ---- rendering for a viewer (absolute seat v) ----

    public JsonObject SeatJson(int abs)
    {
        var s = Seats[abs];
        var p = s.P;
        return new JsonObject
        {
            ["playerId"] = p?.Id ?? 0, ["roleId"] = p?.RoleId ?? 0, ["nickname"] = p?.Nickname ?? "",
            ["isReady"] = p != null && (s.Ready || Phase == Phase.Playing) ? 1 : 0, ["isLeave"] = s.Left ? 1 : 0,
            ["douNum"] = p?.DouNum ?? 0, ["honour"] = 0
        };
    }

    void AddSeats(JsonObject o, int v, string key)
    {
        for (int r = 1; r <= 4; r++) o[key + r] = SeatJson((v + r - 1) % 4);
    }

    /// <summary>The desk's fields of the waiting room, also sent in a snapshot.</summary>
    void AddDesk(JsonObject o)
    {
        o["deskId"] = Id; o["hallId"] = Hall.ToString(); o["daTing"] = Hall;
        o["deskNums"] = State.Desks.Count(d => d.Hall == Hall); o["updateUrl"] = "http://127.0.0.1/mj.apk"; o["deDou"] = Stake;
    }

    public JsonObject Step0(int v)
    {
        var o = new JsonObject { ["code"] = 200, ["curActId"] = 0, ["nextActId"] = Phase == Phase.Playing ? 1 : 0 };
        AddDesk(o);
        o["otherActId"] = Chat.Count; o["serCost"] = 0;
        AddSeats(o, v, "seat");
        return o;
    }

    public JsonObject Step1(int v)
    {
        var o = new JsonObject
        {
            ["code"] = 200, ["curActId"] = 1, ["nextActId"] = 2, ["nextActor"] = Rel(Banker, v), ["banker"] = Rel(Banker, v),
            ["lianZhuang"] = LianZhuang, ["mycards"] = Ints(Seats[v].Dealt)
        };
        AddSeats(o, v, "seat");
        return o;
    }

    List<int> NextFor(Move m, int v)
    {
        if (m.NextActor == v) return m.Next;
        if (m.NextActor < 0) return new();
        if (m.Next.Contains(2)) return new() { 2 };
        if (m.Next.Count == 1 && m.Next[0] == 1) return new() { 1 };
        return new();
    }

    public JsonObject MoveJson(int i, int v)
    {
        var m = Moves[i];
        return new JsonObject
        {
            ["code"] = 200, ["curActId"] = i + 2, ["nextActId"] = m.End ? 9999 : i + 3, ["actionLen"] = i + 1,
            ["actor"] = Rel(m.Actor, v), ["action"] = m.Action, ["cardId"] = m.Action == 1 && m.Actor != v ? 0 : m.Card,
            ["cardNum"] = m.CardNum, ["nextActor"] = m.NextActor < 0 ? 0 : Rel(m.NextActor, v), ["nextActions"] = Ints(NextFor(m, v)),
            ["preActor"] = Rel(m.PreActor, v), ["preAction"] = m.PreAction, ["isChicken"] = 0
        };
    }

    public JsonObject Result(int v)
    {
        var o = new JsonObject
        {
            ["code"] = 200, ["curActId"] = 9999, ["nextActId"] = 10000, ["overType"] = OverType, ["fanJi"] = FanJi,
            ["chickenCard"] = FanJi == 0 ? 0 : FanJi % 10 == 9 ? FanJi - 8 : FanJi + 1, // the tile after the flipped one
            ["huType"] = Winner < 0 ? new JsonArray() : new JsonArray(new JsonObject { ["seat"] = Rel(Winner, v), ["type"] = WinFlag })
        };
        for (int r = 1; r <= 4; r++) o["standCards" + r] = Ints(Reveal[(v + r - 1) % 4]);
        var info = new JsonArray();
        for (int i = 0; i < 4; i++)
        {
            var p = Seats[i].P;
            int pts = Points[i];
            info.Add(new JsonObject
            {
                ["playerId"] = p.Id, ["nickname"] = p.Nickname, ["roleId"] = p.RoleId,
                ["hu"] = i == Winner ? 1 : pts < 0 ? -1 : 0, ["fang"] = 0, ["ji"] = 0, ["gang"] = 0, ["zhuang"] = 0,
                ["dou"] = Dou[i], ["score"] = pts, ["flag"] = i == Winner ? WinFlag : 0, ["total"] = pts,
                ["canyu"] = 1, ["yingli"] = Math.Max(0, pts), ["jiNum"] = 0, ["beishu"] = 1
            });
        }
        o["overInfo"] = info;
        return o;
    }

    /// <summary>Code 100: the hand so far, for a viewer coming back to the desk (table.md 2.5).</summary>
    public JsonObject Snapshot(int v, int curActId)
    {
        var o = new JsonObject { ["code"] = 100, ["curActId"] = curActId, ["nextActId"] = Moves.Count + 2, ["actionLen"] = Moves.Count };
        AddDesk(o);
        o["banker"] = Rel(Banker, v); o["lianZhuang"] = LianZhuang; o["chhickenActor"] = 0; o["dutyChicken"] = 0;
        o["otherActId"] = Chat.Count;
        if (Moves.Count == 0)
        {
            o["actor"] = Rel(Banker, v); o["action"] = 1; o["cardId"] = Banker == v ? DrawnCard : 0;
            o["cardNum"] = Wall.Count; o["nextActor"] = Rel(Banker, v); o["nextActions"] = Ints(new List<int> { 2 });
        }
        else
        {
            var m = MoveJson(Moves.Count - 1, v);
            foreach (var k in new[] { "actor", "action", "cardId", "cardNum", "nextActor", "nextActions" }) o[k] = m[k].DeepClone();
        }
        AddSeats(o, v, "user");
        var last = Moves.Count > 0 ? Moves[^1] : null;
        bool justDrew = last == null ? Banker == v : last.Actor == v && last.Action == 1;
        for (int r = 1; r <= 4; r++)
        {
            var s = Seats[(v + r - 1) % 4];
            var so = new JsonObject
            {
                ["baoTing"] = false, ["outCards"] = Ints(s.Out), ["pengCards"] = Ints(s.Peng),
                ["gangCards"] = new JsonArray(s.Gang.Select(g => (JsonNode)new JsonObject { ["cardId"] = g }).ToArray()),
                ["darkGangCards"] = Ints(s.DarkGang), ["turnGangCars"] = Ints(s.TurnGang), ["noGangCards"] = Ints(s.NoGang)
            };
            if (r == 1)
            {
                var hand = s.Hand.OrderBy(t => t).ToList();
                if (justDrew && hand.Remove(DrawnCard)) hand.Add(DrawnCard);
                so["standCards"] = Ints(hand);
            }
            else so["cardsNum"] = s.Hand.Count;
            o["seat" + r] = so;
        }
        return o;
    }

    public static JsonArray Ints(IEnumerable<int> xs) => new(xs.Select(x => (JsonNode)JsonValue.Create(x)).ToArray());
}

/// <summary>Stand-in game server: the few tile rules the desk needs.</summary>
public static class TableRules
{
    /// <summary>Four sets and a pair (melds already set aside), or seven pairs.</summary>
    public static bool IsWin(List<int> tiles)
    {
        if (tiles.Count % 3 != 2) return false;
        var c = new int[41];
        foreach (var t in tiles) c[t]++;
        if (tiles.Count == 14 && c.All(n => n % 2 == 0)) return true;
        for (int i = 11; i < 40; i++)
        {
            if (c[i] < 2) continue;
            c[i] -= 2;
            bool ok = Sets(c);
            c[i] += 2;
            if (ok) return true;
        }
        return false;
    }

    static bool Sets(int[] c)
    {
        int i = Array.FindIndex(c, n => n > 0);
        if (i < 0) return true;
        if (c[i] >= 3)
        {
            c[i] -= 3; bool ok = Sets(c); c[i] += 3;
            if (ok) return true;
        }
        if (i % 10 <= 7 && c[i + 1] > 0 && c[i + 2] > 0)
        {
            c[i]--; c[i + 1]--; c[i + 2]--;
            bool ok = Sets(c);
            c[i]++; c[i + 1]++; c[i + 2]++;
            if (ok) return true;
        }
        return false;
    }

    /// <summary>A robot's discard: the tile with the fewest copies and neighbours.</summary>
    public static int ChooseDiscard(List<int> hand)
    {
        bool Has(int t, int d) => (t + d) / 10 == t / 10 && (t + d) % 10 != 0 && hand.Contains(t + d);
        return hand.Distinct().OrderBy(t =>
            3 * (hand.Count(x => x == t) - 1) + (Has(t, -1) ? 2 : 0) + (Has(t, 1) ? 2 : 0) + (Has(t, -2) ? 1 : 0) + (Has(t, 2) ? 1 : 0))
            .ThenBy(t => t).First();
    }
}
