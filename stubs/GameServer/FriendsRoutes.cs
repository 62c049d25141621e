// Stand-in game server: area.friendsHandler.* routes (friends, chat, gifts).
using System.Text.Json.Nodes;
using static GameServer.CustRoutes;

namespace GameServer;

/// <summary>
/// Friend, chat and gift routes over the shared State. A friendship is one-way, an id in the
/// player's Friends list; chats and gifts are appended records, and reading a chat only sets its
/// Read flag. Adding past FriendLimit needs type 1 and costs one prop 1. Gifts are props 2 to 5,
/// moved from sender to receiver. Tasks 23, 24 and 25 are set to status 1 when still 0.
/// </summary>
public static class FriendsRoutes
{
    public static void Register(Server server)
    {
        var st = server.State;
        const string R = "area.friendsHandler.";

        JsonObject Row(Player me, Player x) => new()
        {
            ["roleId"] = x.RoleId, ["friendId"] = x.Id, ["nickname"] = x.Nickname, ["level"] = Math.Clamp(x.Level, 1, 14),
            ["status"] = me.Friends.Contains(x.Id) ? 1 : 0, ["infoNum"] = st.Chats.Count(c => c.To == me.Id && c.From == x.Id && !c.Read)
        };

        On(server, R + "getChatAll", (p, b) => new JsonObject { ["code"] = 200 });

        On(server, R + "getMyFriends", (p, b) =>
        {
            var arr = new JsonArray();
            foreach (var x in p.Friends.Select(st.Find).Where(x => x != null)) arr.Add(Row(p, x));
            return new JsonObject { ["code"] = arr.Count > 0 ? 200 : 300, ["myFriends"] = arr };
        });

        On(server, R + "waitFriends", (p, b) =>
        {
            var arr = new JsonArray();
            var senders = st.Chats.Where(c => c.To == p.Id && !p.Friends.Contains(c.From)).Select(c => c.From).Distinct();
            foreach (var x in senders.Select(st.Find).Where(x => x != null)) arr.Add(Row(p, x));
            return new JsonObject { ["code"] = arr.Count > 0 ? 200 : 300, ["waitFriends"] = arr };
        });

        On(server, R + "seachFriend", (p, b) =>
        {
            string nick = Str(b, "nickname").Trim();
            var arr = new JsonArray();
            if (nick != "")
                foreach (var x in st.Players.Where(x => x != p && !x.Robot && x.Nickname.Contains(nick)).Take(20))
                    arr.Add(Row(p, x));
            if (arr.Count == 0) return Msg(500, "没有找到该玩家");
            return new JsonObject { ["code"] = 200, ["rs"] = arr };
        });

        On(server, R + "addFriends", (p, b) =>
        {
            var f = st.Find(Int(b, "friendId"));
            if (f == null || f == p) return Msg(500, "不能添加该玩家");
            if (p.Friends.Contains(f.Id)) return Msg(500, "已经是好友了");
            if (p.Friends.Count >= State.FriendLimit)
            {
                if (Int(b, "type") != 1) return Msg(300, $"好友已达{State.FriendLimit}个上限，是否使用1个洋芋粑继续添加？");
                if (p.Prop(1) < 1) return Msg(500, "您没有洋芋粑，请先到商城购买");
                p.AddProp(1, -1);
            }
            p.Friends.Add(f.Id);
            if (p.Friends.Count >= 20 && p.Tasks.GetValueOrDefault(23) == 0) p.Tasks[23] = 1;
            return Msg(200, "添加好友成功");
        });

        On(server, R + "deleteFriend", (p, b) =>
        {
            int id = Int(b, "friendId");
            if (id == State.ServiceId) return Msg(500, "客服不能删除");
            if (!p.Friends.Remove(id)) return Msg(500, "该玩家不是您的好友");
            return Msg(200, "删除好友成功");
        });

        On(server, R + "getGivenAllChat", (p, b) =>
        {
            int f = Int(b, "friendId");
            var arr = new JsonArray();
            foreach (var c in st.Chats.Where(c => (c.From == p.Id && c.To == f) || (c.From == f && c.To == p.Id)))
                arr.Add(new JsonObject { ["content"] = c.Content, ["sendTime"] = c.SendTime, ["sender"] = c.From });
            return new JsonObject { ["code"] = 200, ["chats"] = arr };
        });

        On(server, R + "sentMessage", (p, b) =>
        {
            var to = st.Find(Int(b, "recipients"));
            string content = Str(b, "content");
            if (to == null || content.Trim() == "") return Msg(500, "发送失败");
            st.Chats.Add(new ChatMessage { From = p.Id, To = to.Id, Content = content, SendTime = State.Now });
            return new JsonObject { ["code"] = 200 };
        });

        On(server, R + "updateChatStatus", (p, b) =>
        {
            int f = Int(b, "friendId");
            foreach (var c in st.Chats.Where(c => c.To == p.Id && c.From == f)) c.Read = true;
            return new JsonObject { ["code"] = 200 };
        });

        On(server, R + "getGift", (p, b) =>
        {
            var arr = new JsonArray();
            for (int id = 2; id <= 5; id++)
                if (p.Prop(id) > 0) arr.Add(new JsonObject { ["id"] = id, ["cnt"] = p.Prop(id) });
            return new JsonObject { ["code"] = arr.Count > 0 ? 200 : 300, ["propData"] = arr };
        });

        On(server, R + "sendGift", (p, b) =>
        {
            var to = st.Find(Int(b, "friendId"));
            int gift = Int(b, "propId");
            if (to == null || to == p) return Msg(500, "赠送对象不存在");
            if (gift < 2 || gift > 5) return Msg(500, "该道具不能赠送");
            if (p.Prop(gift) < 1) return Msg(500, "礼物数量不足，请先到商城购买");
            p.AddProp(gift, -1);
            to.AddProp(gift, 1);
            st.Gifts.Add(new GiftRecord { From = p.Id, To = to.Id, GiftId = gift, SendTime = State.Now });
            if (p.Tasks.GetValueOrDefault(24) == 0) p.Tasks[24] = 1;
            if (to.Tasks.GetValueOrDefault(25) == 0) to.Tasks[25] = 1;
            return Msg(200, $"成功赠送给{to.Nickname}");
        });

        On(server, R + "updateFrinds", (p, b) =>
        {
            foreach (var c in st.ChatsTo(p, true)) c.Read = true;
            return new JsonObject { ["code"] = 200 };
        });

        On(server, R + "updateStranger", (p, b) =>
        {
            foreach (var c in st.ChatsTo(p, false)) c.Read = true;
            return new JsonObject { ["code"] = 200 };
        });
    }
}
