/*
 * Drives the friends, messages and famous-player screens from the lobby and checks each action
 * against both the rendered screen and the in-process server's State. Screen checks go through
 * Shows, which searches the `show` dump for an object path and its text, so rows are named by
 * their object names (FriendItem2, "index#type") rather than found by position. OpenFriends and
 * OpenMessages bring a signed-in player to the screen under test. OpenMessages runs its setup on
 * the server between login and opening the screen, so seeded hints and chats are in the screen's
 * first fetch.
 */
using GameServer;
using Lantatix.Sc0003;
using Lantatix.Sc0006;
using Lantatix.Sc0361;
using UnityEngine;
using Xunit;
using GamePlayer = GameServer.Player;

namespace Lantatix.Tests;

/// <summary>Friends (Sc0006), messages (Sc0008) and famous players (Sc0007), opened from the lobby.</summary>
public class FriendsTests
{
    /// <summary>Whether the screen, as `show` prints it, has that line part.</summary>
    static bool Shows(string part) => UnityPlayer.Player.Show().Contains(part);

    /// <summary>
    /// Holds only while the popup is active and its text matches exactly.
    /// </summary>
    static bool Window(string text) => GameObject.Find("PanelWindow").activeSelf && Game.Text("tipMsg") == text;

    /// <summary>
    /// Reads the checkbox component's own state rather than the object's visibility.
    /// </summary>
    static bool Checked(string box) => GameObject.Find(box).GetComponent<UICheckbox>().isChecked;

    /// <summary>
    /// Looks up the server's record, by default for the player the tests sign in as.
    /// </summary>
    static GamePlayer Me(Game game, string username = "zhangsan") => game.Server.State.Players.First(p => p.Username == username);

    static Game OpenFriends()
    {
        var game = new Game("Sc0002");
        game.Login("zhangsan", "123456");
        game.Do("send onFriend");
        Assert.True(game.InScene("Sc0006"));
        // Waits until the third friend row is filled, so callers start with the friends list
        // loaded.
        Assert.True(game.RunUntil(() => Shows("GoGrid1/FriendItem2/UILabel0: \"王五\"")));
        return game;
    }

    [Fact]
    public void FriendsChatStrangersAndGifts()
    {
        using var game = OpenFriends();
        // Row 0 is the service account; row 1's second label shows 1.
        Assert.True(Shows("GoGrid1/FriendItem0/UILabel0: \"客服\"") && Shows("GoGrid1/FriendItem1/UILabel1: \"1\""));
        Assert.True(Checked("Checkbox1") && !Checked("Checkbox2"));

        // The button's number is the friend's id, so this chat goes to player 3, which the server
        // record below confirms.
        game.Do("send OnLtFriend Button_lt3");
        Assert.True(game.RunUntil(() => Shows("GoGridLt/Mymsg1/UILabel0: \"张三，来打一局？\"")));
        game.Do("type Label_lt 马上到", "send OnSendMsg");
        Assert.True(game.RunUntil(() => Shows("GoGridLt/Mymsg3/UILabel0: \"马上到\"")));
        // The server stored the sent line from this player (id 2) to player 3.
        Assert.Contains(game.Server.State.Chats, c => c.From == 2 && c.To == 3 && c.Content == "马上到");
        game.Do("send OnExitChat");
        // Leaving the chat marks every message from 3 to this player as read on the server.
        Assert.True(game.RunUntil(() => game.Server.State.Chats.Where(c => c.From == 3 && c.To == 2).All(c => c.Read)));

        game.Do("send OnMenuWaitFriend");
        Assert.True(game.RunUntil(() => Shows("GoGrid2/FriendItem0/UILabel0: \"小美\"")));

        game.Do("send OnMenuFriend");
        Assert.True(game.RunUntil(() => Shows("GoGrid1/FriendItem1/UILabel0: \"李四\"")));
        // The gift list for player 3 shows this player's stock of 3 of that prop.
        game.Do("send OnPutFriend Button_put3");
        Assert.True(game.RunUntil(() => Shows("GiftList/Button_pg2/UILabel0: \"3\"")));
        game.Do("send OnSureSendGift Button_pg2");
        Assert.True(game.RunUntil(() => Game.Text("tipMsgPut") == "成功赠送给李四" && Shows("Button_pg2/UILabel0: \"2\"")));
        // The gift moved one prop 2 from the sender to the receiver: 3 became 2, and the receiver
        // now holds 1.
        Assert.Equal(2, Me(game).Prop(2));
        Assert.Equal(1, Me(game, "lisi").Prop(2));
        // The success tip clears itself within 4 seconds.
        Assert.True(game.RunUntil(() => Game.Text("tipMsgPut") == "", 4));

        game.Do("send OnGoHome");
        Assert.True(game.InScene("Sc0003"));
    }

    [Fact]
    public void SearchAddAndDeleteFriends()
    {
        using var game = OpenFriends();
        // Search matches part of a name.
        game.Do("type Input_search 小", "send OnSreach");
        Assert.True(game.RunUntil(() => Shows("GoGrid3/FriendItem0/UILabel0: \"小美\"")));
        game.Do("click GoGrid3/FriendItem0/Button_add5");
        Assert.True(game.RunUntil(() => Window("添加好友成功")));
        // The add shows up in the server's friend ids at once.
        Assert.Contains(5, Me(game).Friends);

        game.Do("send onClosePanelWindow", "send OnMenuFriend");
        Assert.True(game.RunUntil(() => Shows("GoGrid1/FriendItem3/UILabel0: \"小美\"")));
        // Deletes player 4, whose row shows 王五.
        game.Do("send OnDelFriend Button_del4");
        // Nothing is deleted until ButtonSure confirms.
        Assert.True(game.RunUntil(() => Window("是否删除该好友？")));
        game.Do("click ButtonSure");
        Assert.True(game.RunUntil(() => Window("删除好友成功")));
        Assert.DoesNotContain(4, Me(game).Friends);
        // The later rows move up: 小美 goes from row 3 to row 2.
        Assert.True(game.RunUntil(() => Shows("GoGrid1/FriendItem2/UILabel0: \"小美\"") && !Shows("王五")));

        game.Do("key escape");
        Assert.True(game.InScene("Sc0003"));
    }

    [Fact]
    public void SearchingAddingAndDeletingKeepTheirRules()
    {
        using var game = OpenFriends();
        // An empty search is refused without a server round trip, so the popup is checked without
        // waiting.
        game.Do("send OnSreach");
        Assert.True(Window("请输入要搜索的玩家！"));
        game.Do("send onClosePanelWindow", "type Input_search 没这人", "send OnSreach");
        Assert.True(game.RunUntil(() => Window("没有搜索到！")));

        game.Do("send onClosePanelWindow", "send OnDelFriend Button_del1");
        // The service account can't be deleted and stays in the server's friend list.
        Assert.True(Window("不能删除客服"));
        Assert.Contains(State.ServiceId, Me(game).Friends);

        // Past the friend limit the server asks first; the confirm resends with the prop.
        var me = Me(game);
        // Registers new players straight into server state and adds them until the friend list
        // reaches FriendLimit.
        for (int i = 0; me.Friends.Count < State.FriendLimit; i++) me.Friends.Add(game.Server.State.Register("filler" + i, "pw").Id);
        game.Do("send onClosePanelWindow", "send OnMenuWaitFriend");
        Assert.True(game.RunUntil(() => Shows("GoGrid2/FriendItem0/UILabel0: \"小美\"")));
        game.Do("send OnAddFriend Button_add5");
        // At the limit the server asks whether to spend one prop 1 and shows the confirm button.
        Assert.True(game.RunUntil(() => Window("好友已达10个上限，是否使用1个洋芋粑继续添加？") && GameObject.Find("ButtonSure").activeSelf));
        Assert.DoesNotContain(5, me.Friends);
        game.Do("click ButtonSure");
        Assert.True(game.RunUntil(() => Window("添加好友成功")));
        Assert.Contains(5, me.Friends);
        // The confirmed add used one prop 1, leaving 1.
        Assert.Equal(1, me.Prop(1));
        // The new friend's row leaves the waiting list.
        Assert.True(game.RunUntil(() => !Shows("GoGrid2/FriendItem0")));

        // Without the prop the confirmed add is refused.
        me.Props[1] = 0;
        // After adding 5 the list was one over the limit, so removing 3 leaves it exactly at the
        // limit and re-adding 3 hits the prompt again.
        me.Friends.Remove(3);
        game.Do("send onClosePanelWindow", "type Input_search 李四", "send OnSreach");
        Assert.True(game.RunUntil(() => Shows("GoGrid3/FriendItem0/UILabel0: \"李四\"")));
        game.Do("send OnAddFriend Button_add3");
        Assert.True(game.RunUntil(() => GameObject.Find("ButtonSure").activeSelf));
        game.Do("click ButtonSure");
        // With no prop 1 the confirmed add is refused and player 3 is not added.
        Assert.True(game.RunUntil(() => Window("您没有洋芋粑，请先到商城购买")));
        Assert.DoesNotContain(3, me.Friends);
    }

    static Game OpenMessages(string username, string password, Action<State, GamePlayer> setUp = null)
    {
        var game = new Game("Sc0002");
        game.Login(username, password);
        // Runs after login but before the messages screen is opened, so the seeded data is part of
        // its first fetch.
        setUp?.Invoke(game.Server.State, Me(game, username));
        game.Do("send getHnit");
        Assert.True(game.InScene("Sc0008"));
        return game;
    }

    /// <summary>The row of a message type as the screen names it: "index#type" (and "@data").</summary>
    static string Row(Game game, GamePlayer me, int type)
    {
        var hints = game.Server.State.HintsOf(me);
        // The index is the hint's position in the server's HintsOf order, which the screen uses in
        // its row names.
        int i = hints.FindIndex(h => h.Type == type);
        var data = hints[i].Content.Split('@');
        // Only the text after the first @ is added. A type 8 hint at position 2 with content
        // "…@T9&18" gives "2#8@T9&18".
        return i + "#" + type + (data.Length > 1 ? "@" + data[1] : "");
    }

    [Fact]
    public void MessagesListRejectsAndBack()
    {
        // Seeds a payment request whose data part is T9&18.
        using var game = OpenMessages("zhangsan", "123456", (_, me) => me.Hints.Add(new HintMessage { Type = 8, Content = "李四委托您代付18元@T9&18" }));
        var me = Me(game);
        Assert.True(game.RunUntil(() => Shows("1#11/Label: \"恭喜您完成今日任务，点击领取500豆豆\"")
            && Shows("2#8@T9&18/Label: \"李四委托您代付18元\"") && Shows("3#5/skip: \"查看\"") && Shows("4#6/reject: \" 忽略\"")));
        // The row of type 2 has no reject button.
        Assert.False(GameObject.Find("0#2/reject").activeSelf);

        // Each rejectable type and the confirmation it asks before rejecting.
        foreach (var (type, ask) in new[] { (5, "确定忽略全部好友信息？"), (6, "确定忽略全部陌生人信息？"), (8, "确定拒绝此委托支付？") })
        {
            Assert.True(game.RunUntil(() => Shows(Row(game, me, type) + "/Label")));
            game.Do("send onReject " + Row(game, me, type) + "/reject");
            Assert.Equal(ask, Game.Text("outInfo"));
            game.Do("send onOk");
            // Confirming removes every hint of that type from the server.
            Assert.True(game.RunUntil(() => game.Server.State.HintsOf(me).All(h => h.Type != type)));
        }
        // Only rows 0 and 1 remain.
        Assert.True(game.RunUntil(() => Shows("1#11/Label") && !Shows("2#")));
        // Rejecting the friend and stranger rows marked every chat to this player as read.
        Assert.All(game.Server.State.Chats.Where(c => c.To == me.Id), c => Assert.True(c.Read));

        game.Do("send onBack");
        Assert.True(game.InScene("Sc0003"));
    }

    [Fact]
    public void EachMessageTypeLeadsWhereItSays()
    {
        using var game = OpenMessages("hinter", "pw", (st, me) =>
        {
            foreach (int t in new[] { 1, 2, 3, 4, 7, 8, 9, 10, 11, 12 })
                me.Hints.Add(new HintMessage { Type = t, Content = t == 8 ? "代付@T7&30" : "消息" + t, Dou = t * 100 });
            // Types 5 and 6 are not seeded as hints, so their rows come from these two chats.
            foreach (int from in new[] { State.ServiceId, 5 })
                st.Chats.Add(new ChatMessage { From = from, To = me.Id, Content = "你好", SendTime = State.Now });
        });
        var me = Me(game, "hinter");
        var targets = new (int Type, string Scene, Func<bool> Check)[]
        {
            (1, "Sc0043", () => MainPanel.isChouj), (2, "Sc0037", null), (3, "Sc0007", null), (5, "Sc0006", () => IniFriendData.menuType == 1),
            (6, "Sc0006", () => IniFriendData.menuType == 2 && game.RunUntil(() => Checked("Checkbox2") && !Checked("Checkbox1"))), (7, "Sc0009", null), (8, "Sc0361", () => Recharge.type == 3 && Recharge.tradeNo == "T7"),
            (9, "Sc0041", null), (10, "Sc0009", null),
        };
        foreach (var (type, scene, check) in targets)
        {
            Assert.True(game.RunUntil(() => Shows(Row(game, me, type) + "/Label")), "row of type " + type);
            game.Do("send toScenes " + Row(game, me, type) + "/skip");
            Assert.True(game.InScene(scene), type + " -> " + scene);
            // A target without a check only needs its scene to load.
            Assert.True(check?.Invoke() ?? true, "type " + type);
            // Reloads the messages screen so the next row is clicked from a fresh list.
            Application.LoadLevel("Sc0008");
            Assert.True(game.InScene("Sc0008"));
        }

        Assert.True(game.RunUntil(() => Shows(Row(game, me, 4) + "/skip: \"立即更新\"")));
        game.Do("send toScenes " + Row(game, me, 4) + "/skip");
        // The update row calls the phone rather than changing scene.
        Assert.True(game.Printed("phone: UpdateVersion"));

        int dou = me.DouNum;
        foreach (int type in new[] { 11, 12 })
        {
            Assert.True(game.RunUntil(() => Shows(Row(game, me, type) + "/skip: \"任务领奖\"")));
            game.Do("send toScenes " + Row(game, me, type) + "/skip");
            // Claiming a task row grants type × 100 beans and shows them in the info window.
            Assert.True(game.RunUntil(() => Game.Text("InfoMessage") == $"领取成功，获得{type * 100}豆豆" && GameObject.Find("InfoWindow").activeSelf));
            game.Do("send closInfoWindow");
            // A claimed row disappears from the list.
            Assert.True(game.RunUntil(() => !Shows("#" + type + "/")));
        }
        // 1100 + 1200 = 2300 beans from the two task rows.
        Assert.Equal(dou + 2300, me.DouNum);
    }

    [Fact]
    public void FamousListWageOnceHelpAndBack()
    {
        using var game = new Game("Sc0002");
        game.Login("zhangsan", "123456");
        int dou = Me(game).DouNum;
        game.Do("send onStar");
        Assert.True(game.InScene("Sc0007"));
        // Row 1 is this player, marked with the my sprite.
        Assert.True(game.RunUntil(() => Shows("GoGrid/StarItem0/UILabel0: \"王五\"") && Shows("GoGrid/StarItem1/UISprite3: sprite my")));
        // Row 0's button 4 has its collider disabled, so it can't be clicked.
        Assert.False(GameObject.Find("StarItem0/Button4").GetComponent<BoxCollider>().enabled);

        game.Do("send OnGetPrize Button2");
        // The prize popup shows 10000 beans and a count of 1.
        Assert.True(game.RunUntil(() => GameObject.Find("PanelWindow").activeSelf && Game.Text("Label_m2") == "10000"));
        Assert.Equal("1", Game.Text("Label_m1"));
        Assert.Equal(dou + 10000, Me(game).DouNum);
        // The claim also added prop 3, leaving this player with 2.
        Assert.Equal(2, Me(game).Prop(3));
        game.Do("send OnHiddenWindow", "send OnHelp");
        Assert.True(GameObject.Find("PanelSm").activeSelf);
        game.Do("send helpWindowHidden");
        Assert.False(GameObject.Find("PanelSm").activeSelf);

        // Claimed: once the list is opened again the button is off, and the server refuses.
        Application.LoadLevel("Sc0007");
        Assert.True(game.InScene("Sc0007"));
        // Reopened, this player's row shows the claimed sprite and its prize button is disabled.
        Assert.True(game.RunUntil(() => Shows("GoGrid/StarItem1/UISprite5: sprite lingay")));
        Assert.False(GameObject.Find("StarItem1/Button2").GetComponent<BoxCollider>().enabled);
        // The server marks player 2's famous-player prize as claimed.
        Assert.True(game.Server.State.FamousPlayers.Single(f => f.PlayerId == 2).Claimed);

        game.Do("send OnGoHome");
        Assert.True(game.InScene("Sc0003"));
    }
}
