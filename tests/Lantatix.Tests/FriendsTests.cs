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

    static bool Window(string text) => GameObject.Find("PanelWindow").activeSelf && Game.Text("tipMsg") == text;

    static GamePlayer Me(Game game, string username = "zhangsan") => game.Server.State.Players.First(p => p.Username == username);

    static Game OpenFriends()
    {
        var game = new Game("Sc0002");
        game.Login("zhangsan", "123456");
        game.Do("send onFriend");
        Assert.True(game.InScene("Sc0006"));
        Assert.True(game.RunUntil(() => Shows("GoGrid1/FriendItem2/UILabel0: \"王五\"")));
        return game;
    }

    [Fact]
    public void FriendsChatStrangersAndGifts()
    {
        using var game = OpenFriends();
        Assert.True(Shows("GoGrid1/FriendItem0/UILabel0: \"客服\"") && Shows("GoGrid1/FriendItem1/UILabel1: \"1\""));

        game.Do("send OnLtFriend Button_lt3");
        Assert.True(game.RunUntil(() => Shows("GoGridLt/Mymsg1/UILabel0: \"张三，来打一局？\"")));
        game.Do("type Label_lt 马上到", "send OnSendMsg");
        Assert.True(game.RunUntil(() => Shows("GoGridLt/Mymsg3/UILabel0: \"马上到\"")));
        Assert.Contains(game.Server.State.Chats, c => c.From == 2 && c.To == 3 && c.Content == "马上到");
        game.Do("send OnExitChat");
        Assert.True(game.RunUntil(() => game.Server.State.Chats.Where(c => c.From == 3 && c.To == 2).All(c => c.Read)));

        game.Do("send OnMenuWaitFriend");
        Assert.True(game.RunUntil(() => Shows("GoGrid2/FriendItem0/UILabel0: \"小美\"")));

        game.Do("send OnMenuFriend");
        Assert.True(game.RunUntil(() => Shows("GoGrid1/FriendItem1/UILabel0: \"李四\"")));
        game.Do("send OnPutFriend Button_put3");
        Assert.True(game.RunUntil(() => Shows("GiftList/Button_pg2/UILabel0: \"3\"")));
        game.Do("send OnSureSendGift Button_pg2");
        Assert.True(game.RunUntil(() => Game.Text("tipMsgPut") == "成功赠送给李四" && Shows("Button_pg2/UILabel0: \"2\"")));
        Assert.Equal(2, Me(game).Prop(2));
        Assert.Equal(1, Me(game, "lisi").Prop(2));
        Assert.True(game.RunUntil(() => Game.Text("tipMsgPut") == "", 4));

        game.Do("send OnGoHome");
        Assert.True(game.InScene("Sc0003"));
    }

    [Fact]
    public void SearchAddAndDeleteFriends()
    {
        using var game = OpenFriends();
        game.Do("type Input_search 小", "send OnSreach");
        Assert.True(game.RunUntil(() => Shows("GoGrid3/FriendItem0/UILabel0: \"小美\"")));
        game.Do("click GoGrid3/FriendItem0/Button_add5");
        Assert.True(game.RunUntil(() => Window("添加好友成功")));
        Assert.Contains(5, Me(game).Friends);

        game.Do("send onClosePanelWindow", "send OnMenuFriend");
        Assert.True(game.RunUntil(() => Shows("GoGrid1/FriendItem3/UILabel0: \"小美\"")));
        game.Do("send OnDelFriend Button_del4");
        Assert.True(game.RunUntil(() => Window("是否删除该好友？")));
        game.Do("click ButtonSure");
        Assert.True(game.RunUntil(() => Window("删除好友成功")));
        Assert.DoesNotContain(4, Me(game).Friends);
        Assert.True(game.RunUntil(() => Shows("GoGrid1/FriendItem2/UILabel0: \"小美\"") && !Shows("王五")));

        game.Do("key escape");
        Assert.True(game.InScene("Sc0003"));
    }

    [Fact]
    public void SearchingAddingAndDeletingKeepTheirRules()
    {
        using var game = OpenFriends();
        game.Do("send OnSreach");
        Assert.True(Window("请输入要搜索的玩家！"));
        game.Do("send onClosePanelWindow", "type Input_search 没这人", "send OnSreach");
        Assert.True(game.RunUntil(() => Window("没有搜索到！")));

        game.Do("send onClosePanelWindow", "send OnDelFriend Button_del1");
        Assert.True(Window("不能删除客服"));
        Assert.Contains(State.ServiceId, Me(game).Friends);

        // Past the friend limit the server asks first; the confirm resends with the prop.
        var me = Me(game);
        for (int i = 0; me.Friends.Count < State.FriendLimit; i++) me.Friends.Add(game.Server.State.Register("filler" + i, "pw").Id);
        game.Do("send onClosePanelWindow", "send OnMenuWaitFriend");
        Assert.True(game.RunUntil(() => Shows("GoGrid2/FriendItem0/UILabel0: \"小美\"")));
        game.Do("send OnAddFriend Button_add5");
        Assert.True(game.RunUntil(() => Window("好友已达10个上限，是否使用1个洋芋粑继续添加？") && GameObject.Find("ButtonSure").activeSelf));
        Assert.DoesNotContain(5, me.Friends);
        game.Do("click ButtonSure");
        Assert.True(game.RunUntil(() => Window("添加好友成功")));
        Assert.Contains(5, me.Friends);
        Assert.Equal(1, me.Prop(1));
        Assert.True(game.RunUntil(() => !Shows("GoGrid2/FriendItem0")));

        // Without the prop the confirmed add is refused.
        me.Props[1] = 0;
        me.Friends.Remove(3);
        game.Do("send onClosePanelWindow", "type Input_search 李四", "send OnSreach");
        Assert.True(game.RunUntil(() => Shows("GoGrid3/FriendItem0/UILabel0: \"李四\"")));
        game.Do("send OnAddFriend Button_add3");
        Assert.True(game.RunUntil(() => GameObject.Find("ButtonSure").activeSelf));
        game.Do("click ButtonSure");
        Assert.True(game.RunUntil(() => Window("您没有洋芋粑，请先到商城购买")));
        Assert.DoesNotContain(3, me.Friends);
    }
}
