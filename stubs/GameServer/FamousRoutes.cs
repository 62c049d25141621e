// Stand-in game server: area.famousHandler.* routes (famous players and their weekly wage).
using System.Text.Json.Nodes;
using static GameServer.CustRoutes;

namespace GameServer;

/// <summary>
/// Lists the famous players and whether their wage is claimed, and pays each one wage once: beans
/// and a prop award.
/// </summary>
public static class FamousRoutes
{
    public static void Register(Server server)
    {
        var st = server.State;
        const string R = "area.famousHandler.";

        // No playerId: isSelf comes from the session's player.
        server.Routes[R + "getFamousArr"] = (s, b) =>
        {
            var me = server.PlayerOf(s, b);
            var arr = new JsonArray();
            foreach (var f in st.FamousPlayers)
                if (st.Find(f.PlayerId) is Player x)
                    arr.Add(new JsonObject
                    {
                        ["playerId"] = x.Id, ["roleId"] = x.RoleId, ["nickname"] = x.Nickname, ["level"] = Math.Clamp(x.Level, 1, 14),
                        ["status"] = f.Claimed ? 1 : 0, ["isSelf"] = x == me ? 1 : 0
                    });
            return new JsonObject { ["code"] = 200, ["famousData"] = arr };
        };

        On(server, R + "wage", (p, b) =>
        {
            var f = st.FamousPlayers.FirstOrDefault(x => x.PlayerId == p.Id);
            if (f == null) return Msg(500, "您不是名人，不能领取工资");
            if (f.Claimed) return Msg(500, "工资已领取");
            f.Claimed = true;
            p.DouNum += f.Dou;
            p.AddProp(f.AwardId, f.AwardNum);
            return new JsonObject { ["code"] = 200, ["douNum"] = f.Dou, ["awardId"] = f.AwardId, ["awardNum"] = f.AwardNum };
        });
    }
}
