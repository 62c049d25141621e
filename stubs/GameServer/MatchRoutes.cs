// Stand-in game server: area.matchHandler.* routes (the daily match: sign-up and rankings).
using System.Text.Json.Nodes;
using static GameServer.CustRoutes;

namespace GameServer;

public static class MatchRoutes
{
    public static void Register(Server server)
    {
        var st = server.State;
        const string R = "area.matchHandler.";

        On(server, R + "initMatch", (p, b) => new JsonObject
        {
            ["code"] = 200, ["zhouRank"] = st.MatchRank(p, 1), ["jiRank"] = st.MatchRank(p, 3), ["yearRank"] = st.MatchRank(p, 4),
            ["isApply"] = p.AppliedToday ? 1 : 0, ["matchTimes"] = p.MatchTimes, ["onlineNum"] = st.Online,
            ["matchScore"] = p.MatchScores.GetValueOrDefault(1), ["matchTitle"] = st.Match.Title,
            ["isEnterYue"] = IsEnterYue(st, p), ["isMatch"] = p.MatchTimes == 0
        });

        // The client may send it twice (sureRegister, then the confirm button): a second sign-up
        // the same day is answered like the first.
        On(server, R + "applyMatch", (p, b) =>
        {
            if (!st.Match.Open) return Msg(500, "比赛暂未开放");
            string info = p.AppliedToday ? "您今日已报名" : "报名成功";
            if (!p.AppliedToday) { p.ApplyDate = State.Today; p.MatchTimes++; }
            return new JsonObject { ["code"] = 200, ["info"] = info, ["isApply"] = 1 };
        });

        On(server, R + "getRank", (p, b) =>
        {
            int type = Int(b, "rankType");
            var arr = new JsonArray();
            foreach (var x in st.MatchRows(type))
                arr.Add(new JsonObject
                {
                    ["roleId"] = x.RoleId, ["nickname"] = x.Nickname, ["level"] = x.Level,
                    ["score"] = x.MatchScores[type], ["jiNum"] = x.MatchGames.GetValueOrDefault(type)
                });
            return new JsonObject { ["code"] = 200, ["rankArr"] = arr };
        });

        server.Routes[R + "getMatchRule"] = (s, b) =>
            new JsonObject { ["code"] = 200, ["matchRule"] = st.Match.Rule, ["matchReward"] = st.Match.Reward };
    }
}
