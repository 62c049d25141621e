// Stand-in game server: area.payHandler.* routes (recharge orders; no real payment: a known
// trade number counts as paid the first time getRecgInfo asks for it).
using System.Text.Json.Nodes;
using static GameServer.CustRoutes;

namespace GameServer;

public static class PayRoutes
{
    public static void Register(Server server)
    {
        var st = server.State;
        const string R = "area.payHandler.";

        On(server, R + "getOutTradeNo", (p, b) =>
        {
            int type = Int(b, "type");
            if (type < 1 || type > 4) return Msg(500, "没有该充值类型");
            var t = new TradeOrder { TradeNo = $"{DateTime.Now:yyyyMMddHHmmss}{st.NextTrade++:D4}", PlayerId = p.Id, Amount = State.RechargeRmb[type - 1] };
            st.Trades.Add(t);
            return new JsonObject { ["code"] = 200, ["out_trade_no"] = t.TradeNo, ["callUrl"] = st.CallUrl };
        });

        On(server, R + "getRecgInfo", (p, b) =>
        {
            string no = Str(b, "outTradeNo");
            var t = st.Trades.FirstOrDefault(x => x.TradeNo == no);
            if (t == null) return Msg(500, "订单不存在");
            if (t.Paid) return Msg(500, "订单已处理");
            t.Paid = true;
            int add = State.RechargeDou[Array.IndexOf(State.RechargeRmb, t.Amount)];
            var owner = st.Find(t.PlayerId) ?? p;
            owner.DouNum += add;
            foreach (var x in st.Players) x.Hints.RemoveAll(h => h.Type == 8 && EntrustNo(h) == t.TradeNo);
            return new JsonObject { ["code"] = 200, ["douNum"] = p.DouNum, ["addDouNum"] = add };
        });

        On(server, R + "addEntrust", (p, b) =>
        {
            string account = Str(b, "fiduciary").Trim();
            if (account == "") return Msg(500, "请输入委托人账号");
            var f = st.Players.FirstOrDefault(x => x.Username == account);
            if (f == null || f == p) return Msg(500, "委托人账号不存在");
            var t = st.Trades.FirstOrDefault(x => x.TradeNo == Str(b, "tradeNo") && x.PlayerId == p.Id && !x.Paid);
            if (t == null) return Msg(500, "订单不存在");
            f.Hints.Add(new HintMessage { Type = 8, Content = $"{p.Nickname}委托您代付{t.Amount}元@{t.TradeNo}&{t.Amount}" });
            return Msg(200, "委托已发送，请等待对方支付");
        });

        On(server, R + "updateEntrust", (p, b) =>
        {
            string no = Str(b, "tradeNo");
            if (p.Hints.RemoveAll(h => h.Type == 8 && EntrustNo(h) == no) == 0) return Msg(500, "没有该委托");
            return new JsonObject { ["code"] = 200 };
        });
    }

    /// <summary>The trade number of a type-8 hint "text@tradeNo&amount".</summary>
    static string EntrustNo(HintMessage h) => h.Content.Split('@').ElementAtOrDefault(1)?.Split('&')[0];
}
