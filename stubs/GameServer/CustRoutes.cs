// Stand-in game server: area.custHandler.* routes (lobby: profile, sign-in, tasks, shop, lottery...).
using System.Text.Json.Nodes;

namespace GameServer;

/// <summary>
/// Registers the area.custHandler routes in server.Routes. Most go through On, which looks up the
/// player for the session and body and answers code 500 when there is none; getOnLine, getRanks and
/// initProp are registered directly and need no player. Handlers read and change the player and the
/// shared State in place, and they return JSON with code 200 on success or 300 or 500 with an info
/// text otherwise. Int and Str give 0 or "" for a missing or wrongly typed key. Sign-in gives 10
/// points per streak day, capped at 70, and every seventh straight day adds a draw. The prize type
/// is rolled by the weights in State.Prizes.
/// </summary>
public static class CustRoutes
{
    /// <summary>Registers a route that needs the player the request concerns.</summary>
    public static void On(Server server, string route, Func<Player, JsonObject, JsonObject> handler) =>
        server.Routes[route] = (s, b) => server.PlayerOf(s, b) is Player p ? handler(p, b) : Msg(500, "请先登录");

    public static JsonObject Msg(int code, string info) => new() { ["code"] = code, ["info"] = info };
    public static int Int(JsonObject b, string key) => b[key] is JsonValue v && v.TryGetValue(out int i) ? i : 0;
    public static string Str(JsonObject b, string key) => b[key] is JsonValue v && v.TryGetValue(out string s) ? s : "";

    public static void Register(Server server)
    {
        var st = server.State;
        const string R = "area.custHandler.";

        // Heartbeat ({}) and the unused top-up form: both read douNum at most.
        On(server, R + "recharge", (p, b) =>
        {
            p.LastSeen = DateTime.Now;
            return new JsonObject { ["code"] = 200, ["douNum"] = p.DouNum };
        });

        On(server, R + "getPlayerInfo", (p, b) =>
        {
            p.LastSeen = DateTime.Now;
            var notices = new JsonArray();
            foreach (var n in st.OutNotices)
                notices.Add(new JsonObject
                {
                    ["type"] = n.Type, ["leftButtonText"] = n.LeftButtonText, ["leftButtonLink"] = n.LeftButtonLink,
                    ["rightButtonText"] = n.RightButtonText, ["rightButtonLink"] = n.RightButtonLink, ["content"] = n.Content
                });
            return new JsonObject
            {
                ["code"] = 200, ["onlinePer"] = st.Online, ["isQiandao"] = p.SignedToday ? 1 : 0, ["notice"] = st.Notice,
                ["noReadInfo"] = st.HintsOf(p).Count, ["isOpenMatch"] = st.Match.Open, ["isMatchQD"] = p.AppliedToday,
                ["noticVersion"] = st.NoticeVersion, ["outNotice"] = notices,
                ["player"] = new JsonObject
                {
                    ["username"] = p.Username, ["password"] = p.Password, ["nickname"] = p.Nickname, ["roleId"] = p.RoleId,
                    ["douNum"] = p.DouNum, ["score"] = p.Score, ["level"] = p.Level
                }
            };
        });

        On(server, R + "updatePlayer", (p, b) =>
        {
            string nick = Str(b, "nickname").Trim(), pass = Str(b, "password");
            if (nick == "" || nick.Length > 6) return Msg(300, "昵称须为1到6个字");
            if (pass == "") return Msg(300, "密码不能为空");
            if (st.Players.Any(x => x != p && x.Nickname == nick)) return Msg(300, "该昵称已被使用");
            p.Nickname = nick;
            p.Password = pass;
            return Msg(200, "修改成功");
        });

        On(server, R + "initSign", (p, b) =>
        {
            bool streak = p.SignedToday || p.SignedYesterday;
            int cont = streak ? p.ContSignTimes : 0;
            return new JsonObject
            {
                ["code"] = 200, ["contSignTimes"] = cont, ["totalSignTimes"] = p.TotalSignTimes,
                ["todayScore"] = p.SignedToday ? SignScore(cont) : 0, ["isSign"] = p.SignedToday ? 1 : 0,
                ["isOpenDraw"] = cont >= 7 && p.DrawCount > 0 ? 1 : 0,
                ["info"] = p.SignedToday ? $"今日已签到，已连续签到{cont}天" : $"已连续签到{cont}天，今日还未签到"
            };
        });

        On(server, R + "updateSign", (p, b) =>
        {
            if (p.SignedToday) return Msg(500, "今日已签到");
            p.ContSignTimes = p.SignedYesterday ? p.ContSignTimes + 1 : 1;
            p.TotalSignTimes++;
            p.LastSign = State.Today;
            int score = SignScore(p.ContSignTimes);
            p.Score += score;
            p.UseScore += score;
            if (p.ContSignTimes % 7 == 0) p.DrawCount++;
            return new JsonObject { ["code"] = 200, ["todayScore"] = score, ["info"] = $"签到成功，获得{score}积分" };
        });

        server.Routes[R + "getOnLine"] = (s, b) =>
        {
            var r = new JsonObject { ["code"] = 200 };
            for (int i = 1; i <= 6; i++)
            {
                r["online" + i] = st.InHall(i + 3);
                r["beiShu" + i] = st.HallInfos.FirstOrDefault(h => h.Id == i + 3)?.Multiple ?? 1;
            }
            return r;
        };

        On(server, R + "getRoomInfo", (p, b) =>
        {
            var r = new JsonObject { ["code"] = st.IsRoomOpen(Int(b, "hallId"), Str(b, "deskNum")) ? 200 : 300 };
            for (int h = 6; h <= 9; h++) r["hallName" + h] = st.HallInfos.FirstOrDefault(x => x.Id == h)?.Name ?? "";
            return r;
        });

        On(server, R + "getTask", (p, b) =>
        {
            var arr = new JsonArray();
            for (int id = 1; id <= 38; id++) arr.Add(new JsonObject { ["id"] = id, ["status"] = p.Tasks.GetValueOrDefault(id) });
            return new JsonObject { ["code"] = 200, ["taskArr"] = arr };
        });

        On(server, R + "receiveTask", (p, b) =>
        {
            int id = Int(b, "taskId");
            if (id < 1 || id > 38 || p.Tasks.GetValueOrDefault(id) != 1) return Msg(500, "任务未完成或已领取");
            int score = State.TaskRewards[id - 1, 0], dou = State.TaskRewards[id - 1, 1];
            p.Tasks[id] = 2;
            p.Score += score;
            p.UseScore += score;
            p.DouNum += dou;
            p.AddProp(7, 1);   // one 折耳根
            return new JsonObject { ["code"] = 200, ["score"] = score, ["douNum"] = dou, ["zheErgen"] = 1, ["task"] = id };
        });

        On(server, R + "getAchieve", (p, b) =>
        {
            var arr = new JsonArray();
            foreach (var id in p.Titles()) arr.Add(new JsonObject { ["id"] = id });
            return new JsonObject { ["code"] = 200, ["achieveArr"] = arr };
        });

        On(server, R + "updateHonour", (p, b) =>
        {
            int id = Int(b, "honourId");
            if (p.Tasks.GetValueOrDefault(id) != 2) return Msg(500, "尚未获得该称号");
            p.Honour = id;
            return Msg(200, "称号设置成功");
        });

        On(server, R + "geProp", (p, b) =>
        {
            var arr = new JsonArray();
            foreach (var kv in p.Props.Where(x => x.Key >= 1 && x.Key <= 8 && x.Value > 0).OrderBy(x => x.Key))
                arr.Add(new JsonObject { ["id"] = kv.Key, ["cnt"] = kv.Value });
            return new JsonObject { ["code"] = 200, ["propItems"] = arr };
        });

        // No playerId: a ranking of everybody.
        server.Routes[R + "getRanks"] = (s, b) =>
        {
            int type = Int(b, "type");
            Func<Player, int> key = type switch
            {
                1 => x => x.Fight.RemainDealer,
                2 => x => x.Fight.Win + x.Fight.Loss + x.Fight.Draw,
                3 => x => st.Gifts.Count(g => g.To == x.Id),
                4 => x => x.DouNum,
                5 => x => x.Fight.Profit,
                15 => x => x.Fight.UsedDou,
                _ => null
            };
            if (key == null) return Msg(500, "没有该排行榜");
            var arr = new JsonArray();
            foreach (var x in st.Ranked.OrderByDescending(key).Take(50))
                arr.Add(new JsonObject { ["roleId"] = x.RoleId, ["nickname"] = x.Nickname, ["level"] = x.Level, ["score"] = key(x) });
            return new JsonObject { ["code"] = 200, ["rankArr"] = arr };
        };

        On(server, R + "getFight", (p, b) =>
        {
            int Got(int gift) => st.GiftsGot(p, gift);
            var f = p.Fight;
            return new JsonObject
            {
                ["code"] = 200, ["maotai"] = Got(2), ["rose"] = Got(3), ["beefPowder"] = Got(4), ["maojian"] = Got(5),
                ["player"] = new JsonObject
                {
                    ["roleId"] = p.RoleId, ["douNum"] = p.DouNum, ["score"] = p.Score, ["useScore"] = p.UseScore, ["silver"] = p.Silver,
                    ["level"] = Math.Clamp(p.Level, 1, 14), ["win"] = f.Win, ["loss"] = f.Loss, ["draw"] = f.Draw,
                    ["remainDealer"] = f.RemainDealer, ["zimo"] = f.Zimo, ["hupai"] = f.Hupai, ["fangpao"] = f.Fangpao,
                    ["nickname"] = p.Nickname, ["vipTime"] = p.VipTime, ["username"] = p.Username
                }
            };
        });

        On(server, R + "getSendGift", (p, b) =>
        {
            int gift = Int(b, "giftId");
            var arr = new JsonArray();
            foreach (var g in st.Gifts.Where(g => g.To == p.Id && g.GiftId == gift && g.GiftId >= 1 && g.GiftId <= 8))
                arr.Add(new JsonObject { ["senderName"] = st.Find(g.From)?.Nickname ?? "", ["sendTime"] = g.SendTime, ["giftId"] = g.GiftId });
            return new JsonObject { ["code"] = 200, ["recgifts"] = arr };
        });

        On(server, R + "buyPhoneFees", (p, b) =>
        {
            int type = Int(b, "goodsType");
            if (type < 1 || type > 5) return Msg(500, "没有该商品");
            int yuan = State.PhoneFeeYuan[type - 1], price = State.PhoneFeePrice(yuan);
            if (p.UseScore < price) return Msg(300, "积分不足");
            p.UseScore -= price;
            return new JsonObject { ["code"] = 200, ["info"] = $"兑换成功，{yuan}元话费将在3个工作日内充值到您的手机", ["score"] = p.UseScore };
        });

        On(server, R + "getPlayerScore", (p, b) =>
        {
            var r = new JsonObject { ["code"] = 200, ["userScore"] = p.UseScore };
            foreach (var yuan in new[] { 5, 10, 30, 50, 100 }) r["change" + yuan] = State.PhoneFeePrice(yuan);
            return r;
        });

        On(server, R + "giveIdeas", (p, b) =>
        {
            string text = Str(b, "ideas").Trim();
            if (text == "") return Msg(500, "意见不能为空");
            st.Ideas.Add(new[] { p.Id.ToString(), Str(b, "qq"), text });
            return Msg(200, "感谢您的意见");
        });

        On(server, R + "buyProp", (p, b) =>
        {
            int id = Int(b, "propId");
            if (id < 1 || id > 8) return Msg(500, "没有该道具");
            int price = State.PropPrices[id - 1];
            if (p.DouNum < price) return Msg(500, "豆豆不足，购买失败");
            p.DouNum -= price;
            p.Fight.UsedDou += price;
            p.AddProp(id, 1);
            return Msg(200, "购买成功");
        });

        server.Routes[R + "initProp"] = (s, b) =>
        {
            var arr = new JsonArray();
            for (int id = 1; id <= 8; id++) arr.Add(new JsonObject { ["id"] = id, ["value"] = State.PropPrices[id - 1] });
            return new JsonObject { ["code"] = 200, ["propData"] = arr };
        };

        On(server, R + "exchangeScore", (p, b) =>
        {
            int type = Int(b, "exchangeType");
            if (type < 1 || type > 4) return Msg(500, "没有该兑换");
            int cost = State.RechargeDou[type - 1], score = State.ExchangeScores[type - 1];
            if (p.DouNum < cost) return Msg(500, "豆豆不足，兑换失败");
            p.DouNum -= cost;
            p.Fight.UsedDou += cost;
            p.Score += score;
            p.UseScore += score;
            return new JsonObject
            {
                ["code"] = 200, ["info"] = $"兑换成功，获得{score}积分", ["gold"] = p.DouNum, ["score"] = p.Score, ["useScore"] = p.UseScore
            };
        });

        On(server, R + "getOpenRecord", (p, b) =>
        {
            var arr = new JsonArray();
            foreach (var remark in p.OpenRecords.Where(r => r.Length >= 40)) arr.Add(new JsonObject { ["remark"] = remark });
            return new JsonObject { ["code"] = 200, ["openRecords"] = arr };
        });

        On(server, R + "getHint", (p, b) =>
        {
            var arr = new JsonArray();
            foreach (var h in st.HintsOf(p)) arr.Add(new JsonObject { ["type"] = h.Type, ["content"] = h.Content });
            return new JsonObject { ["code"] = 200, ["downUrl"] = st.DownUrl, ["callUrl"] = st.CallUrl, ["hintArr"] = arr };
        });

        On(server, R + "getTaskPrize", (p, b) =>
        {
            var h = p.Hints.FirstOrDefault(x => x.Type == 10 + Int(b, "prizeType"));
            if (h == null) return Msg(500, "没有可领取的奖励");
            p.Hints.Remove(h);
            p.DouNum += h.Dou;
            return Msg(200, $"领取成功，获得{h.Dou}豆豆");
        });

        On(server, R + "getPlayerMessage", (p, b) =>
        {
            var r = new JsonObject
            {
                ["code"] = 200, ["inviteCode"] = (100000 + p.Id).ToString(), ["zhouRank"] = st.MatchRank(p, 1),
                ["isEnterYue"] = IsEnterYue(st, p), ["drawCount"] = p.DrawCount, ["url"] = st.ShareUrl,
                ["outNotice"] = st.EventNotice, ["prizeContent"] = st.PrizeContent
            };
            foreach (var yuan in new[] { 10, 30, 50, 100 }) r["change" + yuan] = State.PhoneFeePrice(yuan);
            var invites = new JsonArray();
            foreach (var x in st.Ranked.Where(x => x.Invites.Count > 0).OrderByDescending(x => x.Invites.Count).Take(3))
                invites.Add(new JsonObject { ["nickname"] = x.Nickname, ["cnt"] = x.Invites.Count });
            r["inviteRank"] = invites;
            var match = new JsonArray();
            var rows = st.MatchRows(1);
            for (int i = 0; i < rows.Count && i < 10; i++) match.Add($"第{i + 1}名 {rows[i].Nickname} {rows[i].MatchScores[1]}分");
            r["matchRank"] = match;
            return r;
        });

        On(server, R + "newCanPrize", (p, b) => CanDraw(p, Int(b, "drawType")) ?? Msg(200,
            Int(b, "drawType") == 2 ? $"本次抽奖将消耗{State.DrawPrice}积分" : $"您还有{p.DrawCount}次免费抽奖机会"));

        On(server, R + "newGetPrize", (p, b) =>
        {
            int drawType = Int(b, "drawType");
            var refused = CanDraw(p, drawType);
            if (refused != null) return refused;
            if (drawType == 2) p.UseScore -= State.DrawPrice;
            else p.DrawCount--;
            int roll = st.Random.Next(State.Prizes.Sum(x => x.Weight)), type = 1;
            while (roll >= State.Prizes[type - 1].Weight) roll -= State.Prizes[type++ - 1].Weight;
            var prize = State.Prizes[type - 1];
            p.DouNum += prize.Dou;
            return new JsonObject { ["code"] = 200, ["type"] = type, ["info"] = "恭喜您获得" + prize.Name };
        });

        On(server, R + "inviteChange", (p, b) =>
        {
            var unused = p.Invites.Where(x => x.Status == 1).Take(3).ToList();
            if (unused.Count < 3) return Msg(500, "您邀请的好友不足3人，无法领取");
            foreach (var x in unused) x.Status = 2;
            p.DouNum += State.InviteDou;
            return new JsonObject { ["code"] = 200, ["inviteDou"] = State.InviteDou };
        });

        On(server, R + "getInviteRecord", (p, b) =>
        {
            var arr = new JsonArray();
            foreach (var x in p.Invites) arr.Add(new JsonObject { ["inviteeNick"] = x.InviteeNick, ["status"] = x.Status });
            return new JsonObject { ["code"] = 200, ["inviteRecords"] = arr };
        });
    }

    static int SignScore(int cont) => 10 * Math.Clamp(cont, 1, 7);

    /// <summary>Qualified for the monthly final: top 10 of this month's match ranking.</summary>
    public static bool IsEnterYue(State st, Player p) { int r = st.MatchRank(p, 2); return r > 0 && r <= 10; }

    /// <summary>null when p may draw: drawType 0 and 1 use a free draw (300 when none is left, whose
    /// Yes retries with 2), 2 is the paid draw, for points.</summary>
    static JsonObject CanDraw(Player p, int drawType)
    {
        if (drawType == 2) return p.UseScore < State.DrawPrice ? Msg(500, $"积分不足，抽奖需要{State.DrawPrice}积分") : null;
        return p.DrawCount <= 0 ? Msg(300, $"今日免费抽奖次数已用完，是否花费{State.DrawPrice}积分抽奖？") : null;
    }
}
