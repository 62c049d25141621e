// Stand-in game server: the area.playerHandler routes, i.e. halls, desks and private rooms
// (routes.md section 3) and the table (table.md). The desk and its hand live in TableDesk.cs.
using System.Text.Json.Nodes;

namespace GameServer;

public static class TableRoutes
{
    static readonly Dictionary<int, int> Stakes = new() { [1] = 100, [4] = 100, [5] = 200, [6] = 500, [7] = 1000, [8] = 2000, [9] = 5000, [10] = 100 };
    static int deskSeq;

    static int Int(JsonObject b, string k, int def = 0) =>
        b[k] is JsonValue v ? (v.TryGetValue(out int i) ? i : v.TryGetValue(out string s) && int.TryParse(s, out i) ? i : def) : def;
    static string Str(JsonObject b, string k) => b[k] is JsonValue v ? v.ToString().Trim() : "";
    static JsonObject Code(int code, string info) => new() { ["code"] = code, ["info"] = info };

    public static void Register(Server server)
    {
        var state = server.State;
        var r = server.Routes;
        // GAMESERVER_TABLE_DELAY_MS shortens the robots' pace for hand-driven tests.
        if (int.TryParse(Environment.GetEnvironmentVariable("GAMESERVER_TABLE_DELAY_MS"), out int ms))
            (Desk.Delay, Desk.BankerDelay) = (TimeSpan.FromMilliseconds(ms), TimeSpan.FromMilliseconds(5 * ms));

        r["area.playerHandler.whetherEntry"] = (s, b) =>
        {
            var p = server.PlayerOf(s, b);
            var d = p?.Desk;
            if (d == null || d.SeatOf(p) < 0) return Code(200, "");
            return new JsonObject
            {
                ["code"] = 100, ["info"] = d.Phase == Phase.Playing ? "您有一局牌还没有打完，是否返回牌桌？" : "您已在牌桌中，是否返回牌桌？",
                ["hallId"] = d.Hall, ["model"] = d.Model, ["deskNum"] = d.Num
            };
        };

        r["area.playerHandler.changeArea"] = (s, b) =>
        {
            var p = server.PlayerOf(s, b);
            if (p == null) return Code(500, "请先登录");
            int hid = Int(b, "targetHid");
            int flag = p.AreaId == hid ? 100 : 200;
            p.AreaId = hid;
            return new JsonObject { ["code"] = 200, ["changeFlag"] = flag };
        };

        r["area.playerHandler.entryArea"] = (s, b) =>
            server.PlayerOf(s, b) == null ? Code(500, "请先登录") : new JsonObject { ["code"] = 200 };

        r["area.playerHandler.entryDesk"] = (s, b) =>
        {
            var p = server.PlayerOf(s, b);
            if (p == null) return Code(500, "请先登录");
            int hall = Int(b, "hallId"), model = Int(b, "model");
            string num = Str(b, "deskNum");
            var d = p.Desk;
            if (d != null)
            {
                // Back to the desk the player sits at (a hand on there wins over the request).
                if (d.Phase == Phase.Playing || (d.Hall == hall && (model != 3 || d.Num == num)))
                {
                    var seat = d.Seats[d.SeatOf(p)];
                    seat.Left = false;
                    if (d.Phase == Phase.Playing) seat.NeedSnapshot = true;
                    return Entered(d);
                }
                d.Unseat(p);
            }
            if (!Stakes.ContainsKey(hall)) return Code(500, "大厅不存在");
            if (model == 3)
            {
                d = state.Desks.FirstOrDefault(x => x.Model == 3 && x.Num == num);
                if (d == null) return Code(500, "房间不存在");
                if (!d.SeatHuman(p)) return Code(500, "房间已满");
                return Entered(d);
            }
            if (hall != 1) d = state.Desks.FirstOrDefault(x => x.Hall == hall && x.Model == 2 && x.Phase == Phase.Waiting && x.Seats.Any(t => t.P.Robot));
            d ??= NewDesk(state, hall, hall == 1 ? 1 : 2, "00000");
            d.SeatHuman(p);
            return Entered(d);
        };

        r["area.playerHandler.searchRoom"] = (s, b) =>
        {
            string num = Str(b, "deskNum");
            var d = state.Desks.FirstOrDefault(x => x.Model == 3 && x.Num == num);
            if (d == null) return Code(300, "房间" + num + "不存在");
            return new JsonObject { ["code"] = 200, ["deskNum"] = d.Num, ["hallId"] = d.Hall, ["info"] = "找到房间" + d.Num + "，是否进入？" };
        };

        r["area.playerHandler.openRoom"] = (s, b) =>
        {
            var p = server.PlayerOf(s, b);
            if (p == null) return Code(300, "请先登录");
            int hall = Int(b, "hallId");
            if (hall < 6 || hall > 9) return Code(300, "该大厅不能开房");
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            if (p.RoomOpenDay != today) { p.RoomOpenDay = today; p.RoomOpens = 0; }
            if (p.RoomOpens >= 3)
            {
                if (Int(b, "type") != 2) return Code(400, "今天3次免费开房已用完，再开房需要支付1000豆，是否继续？");
                if (p.DouNum < 1000) return Code(300, "您的豆豆不足1000，不能开房");
                p.DouNum -= 1000;
            }
            p.RoomOpens++;
            string num;
            do num = state.Random.Next(10000, 100000).ToString();
            while (state.Desks.Any(x => x.Num == num));
            var room = NewDesk(state, hall, 3, num);
            (room.Opener, room.Opened) = (p, DateTime.Now);
            return new JsonObject { ["code"] = 200, ["deskNum"] = num, ["hallId"] = hall, ["info"] = "开房成功，房间号：" + num };
        };

        r["area.playerHandler.getPlayerInfo"] = (s, b) =>
        {
            var p = state.Find(Int(b, "playerId"));
            if (p == null) return Code(500, "玩家不存在");
            return new JsonObject
            {
                ["code"] = 200,
                ["playerInfo"] = new JsonObject { ["level"] = Math.Clamp(p.Level, 1, 14), ["loss"] = p.Fight.Loss, ["draw"] = p.Fight.Draw, ["win"] = p.Fight.Win },
                ["active"] = Desk.Ints(p.Titles()),
                ["gift"] = Desk.Ints(Enumerable.Range(2, 4).Select(g => state.GiftsGot(p, g)))
            };
        };

        r["area.playerHandler.readyOK"] = (s, b) =>
        {
            var (p, d, seat) = Seated(server, s, b);
            if (d == null) return Code(500, "您不在牌桌中");
            if (d.Phase != Phase.Playing) seat.Ready = true;
            seat.Session = s;
            d.DealIfReady();
            return new JsonObject { ["code"] = 200 };
        };

        r["area.playerHandler.againPlay"] = (s, b) =>
        {
            var (p, d, seat) = Seated(server, s, b);
            if (d == null) return Code(500, "牌桌已解散，请重新进入");
            if (d.Phase == Phase.Playing) seat.NeedSnapshot = true;
            seat.Again = true;
            seat.LastMyActId = 0;
            d.MaybeReset();
            return new JsonObject { ["code"] = 200, ["info"] = "" };
        };

        r["area.playerHandler.exitDesk"] = (s, b) =>
        {
            var (p, d, seat) = Seated(server, s, b);
            if (d != null)
            {
                if (d.Phase == Phase.Playing) seat.Left = true;
                else { d.Unseat(p); d.MaybeReset(); }
                // A private room closes once its last human has left, a hand on or not.
                if (d.Model == 3 && d.Seats.All(t => !t.Human || t.Left)) foreach (var t in d.Seats.Where(t => t.Human).ToList()) d.Unseat(t.P);
            }
            return new JsonObject { ["code"] = 200 };
        };

        r["area.playerHandler.getAction"] = (s, b) =>
        {
            var (p, d, seat) = Seated(server, s, b);
            if (d == null) return Code(500, "您不在牌桌中");
            int v = d.SeatOf(p), id = Int(b, "actionId"), action = Int(b, "action");
            seat.Left = false;
            seat.LastPoll = DateTime.UtcNow;
            if (id == 0 && d.Phase == Phase.Over) { seat.Again = true; d.MaybeReset(); } // the result screen is gone
            var prompt = d.Prompt();
            if (action != 0 && prompt.Seat == v && prompt.Len == Int(b, "actionLen"))
                d.Act(v, action, Int(b, "cardId"));
            d.Advance();
            var none = new JsonObject { ["code"] = 200, ["curActId"] = -1, ["nextActId"] = id };
            if (id == 0)
            {
                bool snap = d.Phase == Phase.Playing && (seat.NeedSnapshot || seat.Session != s);
                seat.NeedSnapshot = false;
                seat.Session = s;
                return snap ? d.Snapshot(v, 0) : d.Step0(v);
            }
            if (d.Phase == Phase.Waiting) return none;
            if (id == 1) { d.DealServed ??= DateTime.UtcNow; return d.Step1(v); }
            if (id >= 2 && id < 9999 && id - 2 < d.Moves.Count) return d.MoveJson(id - 2, v);
            if (id == 9999 && d.Phase == Phase.Over) return d.Result(v);
            return none;
        };

        r["area.playerHandler.getOtherAction"] = (s, b) =>
        {
            int next = Int(b, "otherActId");
            var none = new JsonObject { ["code"] = 200, ["curOtherActId"] = -1, ["nextOtherActId"] = next };
            var (p, d, seat) = Seated(server, s, b);
            if (d == null) return none;
            int v = d.SeatOf(p), my = Int(b, "myActId"), type = Int(b, "otherType"), act = Int(b, "otherAct");
            if (my > seat.LastMyActId && (type == 2 || type == 3) && act > 0) d.Chat.Add((v, type, act));
            seat.LastMyActId = my;
            if (next < 0 || next >= d.Chat.Count) return none;
            var c = d.Chat[next];
            return new JsonObject
            {
                ["code"] = 200, ["curOtherActId"] = next, ["nextOtherActId"] = next + 1,
                ["actor"] = Desk.Rel(c.Actor, v), ["type"] = c.Type, ["action"] = c.Action
            };
        };
    }

    static (Player, Desk, Seat) Seated(Server server, Session s, JsonObject b)
    {
        var p = server.PlayerOf(s, b);
        var d = p?.Desk;
        int i = d?.SeatOf(p) ?? -1;
        return i < 0 ? (p, null, null) : (p, d, d.Seats[i]);
    }

    static Desk NewDesk(State state, int hall, int model, string num)
    {
        var d = new Desk { State = state, Hall = hall, Model = model, Stake = Stakes[hall], Num = num };
        d.Id = model == 3 ? num : (++deskSeq).ToString("D4");
        d.Reset();
        d.FillRobots();
        state.Desks.Add(d);
        return d;
    }

    static JsonObject Entered(Desk d)
    {
        var o = Code(200, "进入牌桌");
        if (d.Hall == 10) o["signInfo"] = "比赛进行中，以积分排名，祝您好运！";
        return o;
    }
}
