/*
 * Drives the activity and lottery screen end to end. Each test starts a Game on Sc0002, signs in
 * and sends button messages. It then waits on label texts, active objects, printed phone calls and
 * the in-process server's player records. Active and Text look objects up by path in whatever
 * scene is loaded, so they only mean something after InScene has confirmed the scene. WatchDraws
 * wraps the server's prize route before any draw, so a test can compare the prize the server
 * picked with where the highlight, wheel or reel stopped.
 */
using Lantatix.Sc0043;
using UnityEngine;
using Xunit;

namespace Lantatix.Tests;

/// <summary>Activities and the lottery (Sc0043), opened from the lobby.</summary>
public class ActivityTests
{
    /// <summary>
    /// Uses activeInHierarchy, so an object counts as hidden when it or any of its parents is
    /// inactive.
    /// </summary>
    static bool Active(string path) => GameObject.Find(path).activeInHierarchy;
    /// <summary>
    /// Reads the server's own record rather than anything on the client; First throws if no player
    /// has that username.
    /// </summary>
    static GameServer.Player Player(Game game, string name) => game.Server.State.Players.First(p => p.Username == name);

    /// <summary>Watches the server's newGetPrize answers: the prize types drawn, in order.</summary>
    static List<int> WatchDraws(Game game)
    {
        var drawn = new List<int>();
        const string route = "area.custHandler.newGetPrize";
        // Keeps the real handler so the wrapper can still return the server's genuine answer to
        // the client.
        var draw = game.Server.Routes[route];
        // Replaces the route in place, so it must run before the draw is sent; draws answered
        // earlier are not recorded.
        game.Server.Routes[route] = (s, b) =>
        {
            var r = draw(s, b);
            // The handler runs on the server side while the test reads the list, hence the lock;
            // an answer without a type value is recorded as 0.
            lock (drawn) drawn.Add(r["type"] is { } t ? (int)t : 0);
            return r;
        };
        // The list fills as answers arrive; tests read drawn.Last() once the result dialog shows.
        return drawn;
    }

    [Fact]
    public void ActivityScreenShowsThePlayersMessageAndTabs()
    {
        using var game = new Game("Sc0002");
        game.Login("zhangsan", "123456");
        game.Do("send four");
        Assert.True(game.InScene("Sc0043"));
        // Waits for the server's answer to fill the invite code; this player's code is 100002, the
        // same one the SMS carries.
        Assert.True(game.RunUntil(() => Game.Text("Content1/Label2") == "100002"));
        Assert.Equal("张三(已邀:3)", Game.Text("Content1/Label4"));
        Assert.True(Active("Content/Content1"));
        game.Do("send huodong2");
        Assert.True(Active("Content/Content2") && !Active("Content/Content1"));
        Assert.Equal("第1名 王五 500分", Game.Text("jiangp/Label1"));
        game.Do("send huodong3");
        Assert.True(Active("Content/Content3") && !Active("Content/Content2"));
        game.Do("send huodong4");
        Assert.True(Active("Content/Content4") && Active("Panel3"));
        // A player on a new day starts with 2 free draws.
        Assert.Equal("[191970]今日剩余免费抽奖次数：[-]2", Game.Text("Cishu"));
        Assert.Equal(game.Server.State.EventNotice, Game.Text("Label_gg"));
        var scroll = GameObject.Find("Label_gg").GetComponent<TweenPosition>();   // the notice's scroll, scaled to the screen's width
        float wx = Game.Text("Label_gg").Length * scroll.transform.localScale.x;
        // The scroll's ends scale with the screen width. For example, a 30-character notice at
        // scale 1 gives wx = 30, and on a 798-wide screen from.x = 10 + 150 = 160 and to.x = -10 +
        // 100 = 90, checked to 3 decimals.
        Assert.Equal(wx / 3 + 150 * Screen.width / 798f, scroll.from.x, 3);
        Assert.Equal(-wx / 3 + 100 * Screen.width / 798f, scroll.to.x, 3);
        game.Do("send fenxiang");
        // Sharing is a phone call, so it is only visible in the printed output.
        Assert.True(game.Printed("phone: ShareMethod"));
        game.Do("send back");
        Assert.True(game.InScene("Sc0003"));
        // A condition that never holds just lets the game run for 0.5 s, so the lobby can settle
        // before the next message.
        game.RunUntil(() => false, 0.5);
        // The lobby's draw button opens Sc0043 straight on the lottery tab rather than the first
        // tab.
        game.Do("send onDraw");
        Assert.True(game.InScene("Sc0043"));
        Assert.True(game.RunUntil(() => Game.Text("Content4/Label") == game.Server.State.PrizeContent));
        Assert.True(Active("Content/Content4") && !Active("Content/Content1"));
        game.Do("key escape");
        Assert.True(game.InScene("Sc0003"));
    }

    [Fact]
    public void InvitationsAreSentListedAndRewarded()
    {
        using var game = new Game("Sc0002");
        game.Login("zhangsan", "123456");
        game.Do("send four");
        Assert.True(game.InScene("Sc0043"));
        Assert.True(game.RunUntil(() => Game.Text("Content1/Label2") == "100002"));
        game.Do("send Sms");
        Assert.True(game.Printed("phone: shareBySMS 邀请您"));
        // The share URL and the invite code follow on a new line in the same SMS text.
        Assert.True(game.Printed(game.Server.State.ShareUrl + "\n下载吧！邀请码：100002"));
        game.Do("send MyYaoqing");
        // Invitee names are joined with a 丨 after each name, the last one included.
        Assert.True(game.RunUntil(() => Active("yaoq") && Game.Text("items/yqname") == "小美丨阿强丨老陈丨"));
        game.Do("send Closeyq");
        Assert.False(Active("yaoq"));
        int dou = Player(game, "zhangsan").DouNum;
        // Three invites meet the threshold, so the server adds exactly 10000 beans, as the next
        // assert checks.
        game.Do("send Liwu1");
        Assert.True(game.RunUntil(() => Game.Text("Dialog_window1/tipMsg") == "恭喜你获得10000豆子"));
        Assert.Equal(dou + 10000, Player(game, "zhangsan").DouNum);
        // The ranking reward only shows a fixed notice in the same dialog.
        game.Do("send Close", "send Liwu4");
        Assert.True(Active("Dialog_window1"));
        Assert.Equal("本月邀请排行第一名获得\n下月初统一发放", Game.Text("Dialog_window1/tipMsg"));
        game.Do("send Close", "send ShuoMing");
        Assert.True(Active("Dialog_window2") && !Active("Dialog_window1"));
    }

    [Fact]
    public void WithoutInvitesThereAreNoRecordsAndNoReward()
    {
        using var game = new Game("Sc0002");
        game.Login("nobody", "pw");
        game.Do("send four");
        Assert.True(game.InScene("Sc0043"));
        // This player's code is not known in advance, so the test waits for any text at all.
        game.RunUntil(() => Game.Text("Content1/Label2") != "");
        game.Do("send MyYaoqing");
        Assert.True(game.RunUntil(() => Game.Text("Dialog_window1/tipMsg") == "您本月还没有邀请"));
        Assert.False(Active("yaoq"));
        game.Do("send Close", "send Liwu1");
        Assert.True(game.RunUntil(() => Game.Text("Dialog_window1/tipMsg") == "您邀请的好友不足3人，无法领取"));
        // 50000 is this player's starting balance, so the refused claim left the beans unchanged.
        Assert.Equal(50000, Player(game, "nobody").DouNum);
    }

    [Fact]
    public void MatchAndExchangeButtonsOpenTheirScreens()
    {
        using var game = new Game("Sc0002");
        game.Login("zhangsan", "123456");
        game.Do("send four");
        Assert.True(game.InScene("Sc0043"));
        game.RunUntil(() => Game.Text("Content1/Label2") != "");
        game.Do("send huodong3", "send Huafei30");
        Assert.Equal("3000积分可兑换30元", Game.Text("Dialog_window3/tipMsg"));
        game.Do("send Close", "send ShuoMing");
        // On the exchange tab the help button opens window 5, not window 2 as it does on the
        // invite tab.
        Assert.True(Active("Dialog_window5") && !Active("Dialog_window3") && !Active("Dialog_window2"));
        foreach (var (tab, button, scene) in new[] { ("huodong2", "Bisai", "Sc0009"), ("huodong2", "Guize", "Sc0093"),
            ("huodong2", "Bisaijl", "Sc0094"), ("huodong4", "Bisai", "Sc0009"), ("huodong3", "DuiHuanHuaFei", "Sc0033"), ("huodong3", "DuiHuanJiFen", "Sc0036") })
        {
            game.Do("send " + tab, "send " + button);
            Assert.True(game.InScene(scene), tab + " " + button);
            if (scene == "Sc0036") Assert.True(Active("ContentScore") && !Active("ContentOnline"));
            // Loads the activity scene directly instead of going back through the lobby, which is
            // why every pair sends its tab before its button.
            Application.LoadLevel("Sc0043");
            Assert.True(game.InScene("Sc0043"));
            game.RunUntil(() => false, 0.3);
        }
        // Unlike Guize on the match tab (Sc0093), Guize on the lottery tab stays in Sc0043.
        game.Do("send huodong4", "send Guize", "wait 0.5");
        Assert.Equal("Sc0043", Application.loadedLevelName);
    }

    [Fact]
    public void EachLotteryStopsOnThePrizeTheServerDrew()
    {
        using var game = new Game("Sc0002");
        game.Login("zhangsan", "123456");
        var me = Player(game, "zhangsan");
        // Must be called before the first draw, or the draw is missed.
        var drawn = WatchDraws(game);
        // Indexed by type - 1, so prize type 3 rests the wheel at 180 degrees.
        int[] wheel = { 0, 120, 180, 235, 60, 280 };   // the wheel's rest angle for prize type 1..6

        game.Do("send onDraw");   // the draw: a free draw (drawType 1), the highlight stops on the prize's slot
        Assert.True(game.InScene("Sc0043"));
        game.RunUntil(() => Game.Text("Cishu").EndsWith("2"));
        game.Do("send OnLuckDraw");
        // Waits up to 15 s for the animation to finish and the result dialog to show its single OK
        // button.
        Assert.True(game.RunUntil(() => Active("Dialog_window4") && Active("shi2"), 15));
        int type = drawn.Last();
        var sprites = GameObject.Find("CjContent").GetComponentsInChildren<UISprite>();
        // The highlighted cell is the one whose sprite is named 4, and its index among the grid's
        // sprites is type - 1; prize type 2 lights sprite 1.
        Assert.Equal(type - 1, Array.FindIndex(sprites, s => s.spriteName == "4"));
        Assert.Equal("恭喜您获得" + GameServer.State.Prizes[type - 1].Name, Game.Text("Dialog_window4/tipMsg"));
        // The server counted the draw: free draws went from 2 to 1.
        Assert.Equal(1, me.DrawCount);

        game.Do("send back", "wait 0.5", "send onRotaryTable");   // the wheel: its last free draw
        Assert.True(game.InScene("Sc0043"));
        game.RunUntil(() => Game.Text("Cishu").EndsWith("1"));
        game.Do("send OnLuckDraw");
        Assert.True(game.RunUntil(() => Active("Dialog_window4") && Active("shi2"), 20));
        type = drawn.Last();
        // The wheel's z angle must match the drawn type to 2 decimals; type 5 rests at 60.
        Assert.Equal(wheel[type - 1], GameObject.Find("Pan").transform.eulerAngles.z, 2);
        Assert.StartsWith("恭喜您获得", Game.Text("Dialog_window4/tipMsg"));
        Assert.Equal("[191970]今日剩余免费抽奖次数：[-]0", Game.Text("Cishu"));
        Assert.Equal(0, me.DrawCount);

        game.Do("send back", "wait 0.5", "send four");   // the reel: out of free draws, Yes buys a draw for points
        Assert.True(game.InScene("Sc0043"));
        game.Do("wait 0.5", "send huodong4", "send OnLuckDraw");
        // With no free draws left the client asks first and offers Yes and No instead of drawing.
        Assert.True(game.RunUntil(() => Game.Text("Dialog_window4/tipMsg").StartsWith("今日免费抽奖次数已用完") && Active("shi") && Active("fou")));
        int score = me.UseScore;
        game.Do("send onQueding");
        Assert.True(game.RunUntil(() => Active("Dialog_window4") && Active("shi2"), 25));
        type = drawn.Last();
        // The reel stops 65 units apart per type: type 4 leaves it at 1195 + 195 = 1390.
        Assert.Equal(1195 + 65 * (type - 1), GameObject.Find("RMBcj").transform.localPosition.y);
        Assert.StartsWith("恭喜您获得", Game.Text("Dialog_window4/tipMsg"));
        // A paid draw costs exactly DrawPrice points on the server.
        Assert.Equal(score - GameServer.State.DrawPrice, me.UseScore);
    }

    [Fact]
    public void OutOfDrawsAnswers300AndShortOfPointsAnswers500()
    {
        using var game = new Game("Sc0002");
        game.Login("broke", "pw");
        var me = Player(game, "broke");
        // Sets the server record to zero free draws before the screen asks for the count.
        me.DrawCount = 0;
        game.Do("send onDraw");
        Assert.True(game.InScene("Sc0043"));
        game.RunUntil(() => Game.Text("Cishu").EndsWith("0"));
        game.Do("send OnLuckDraw");
        Assert.True(game.RunUntil(() => Game.Text("Dialog_window4/tipMsg") == "今日免费抽奖次数已用完，是否花费100积分抽奖？"));
        Assert.True(Active("shi") && Active("fou") && !Active("shi2"));
        game.Do("send onQueding");   // the paid draw, which the player can't afford
        // The server's refusal for too few points replaces the prompt's text.
        Assert.True(game.RunUntil(() => Game.Text("Dialog_window4/tipMsg") == "积分不足，抽奖需要100积分"));
        // drawType stays 2, the paid mode, while the refusal shows.
        Assert.Equal(2, ChouJiang.drawType);
        game.Do("send onQueding", "wait 0.5");   // after a 500 Yes only closes and goes back to the plain draw
        Assert.False(Active("Dialog_window4"));
        Assert.Equal(0, ChouJiang.drawType);
        Assert.Equal(50000, me.DouNum);
        // The points stay below the 100-point price, and the beans are untouched.
        Assert.InRange(me.UseScore, 0, 99);
    }

    [Fact]
    public void QuickTrialPlayerIsRefusedThePaidLottery()
    {
        using var game = new Game("Sc0002");
        // There is no Login here, so the test waits up to 5 s for the connection before the quick
        // start.
        game.RunUntil(() => Lantatix.Utils.PomeloClientUtils.isConnected, 5);
        var drawn = WatchDraws(game);
        // Quick play signs in a guest whose server record is keyed by the device's unique
        // identifier.
        game.Do("send onQuick");
        Assert.True(game.InScene("Sc0003"));
        game.RunUntil(() => false, 1);
        game.Do("send four");
        Assert.True(game.InScene("Sc0043"));
        game.Do("wait 0.5", "send huodong4", "send OnLuckDraw", "wait 0.5");
        Assert.Equal("请先注册帐号", Game.Text("Dialog_window4/tipMsg"));
        Assert.True(Active("shi2"));
        // The guest's free-draw count is still 1.
        Assert.Equal(1, Player(game, SystemInfo.deviceUniqueIdentifier).DrawCount);
        // Nothing was recorded, so the server's draw route never ran for the guest.
        Assert.Empty(drawn);
    }
}
