/*
 * Drives the lobby's record screens from start to finish. Each test signs in on the login scene,
 * presses a lobby button through FromLobby, then checks both what the scene draws and the
 * server-side player state it changes. Wherever a screen fills in from a server reply, assertions
 * poll with RunUntil; direct reads come only after an earlier wait has shown the reply arrived.
 * Player objects taken from game.Server.State are live, so tests read them after UI actions and
 * also edit them (task states, VIP time) to set up the next step. Most tests end by going home and
 * checking the lobby scene Sc0003 is loaded.
 */
using Lantatix.Model;
using Lantatix.Utils;
using UnityEngine;
using Xunit;

namespace Lantatix.Tests;

/// <summary>From the lobby: tasks (Sc0037), titles (Sc0038), the game record (Sc0031), rankings (Sc0032), help (Sc0034).</summary>
public class RecordTests
{
    /// <summary>
    /// Uses activeInHierarchy, so an object counts as shown only when it and every parent are
    /// active.
    /// </summary>
    static bool Active(string path) => GameObject.Find(path).activeInHierarchy;

    /// <summary>
    /// Starts on the login scene Sc0002, signs in as the seeded player, sends the lobby button and
    /// asserts the target scene loaded, so each test begins on the screen under test; the caller
    /// owns and disposes the returned game.
    /// </summary>
    static Game FromLobby(string button, string scene)
    {
        var game = new Game("Sc0002");
        game.Login("zhangsan", "123456").Do("send " + button);
        Assert.True(game.InScene(scene));
        return game;
    }

    [Fact]
    public void TasksShowTheirStatesAndAFinishedOneIsClaimedOnce()
    {
        using var game = FromLobby("onTask", "Sc0037");
        var me = game.Server.State.Players.First(p => p.Username == "zhangsan");
        // Beans and score are read before claiming so the reward can be checked as a difference.
        int dou = me.DouNum, score = me.Score;
        // Task 1 is not listed: row i shows task i+1.
        Assert.True(game.RunUntil(() => Game.Text("GoGrid/TaskItem37/UILabel2") == "进行中"));
        // Row 1 shows task 2 (claimed), row 6 task 7 (finished, unclaimed), row 7 task 8 (still
        // running).
        Assert.Equal(("已领取", "已完成", "进行中"), (Game.Text("TaskItem1/UILabel2"), Game.Text("TaskItem6/UILabel2"), Game.Text("TaskItem7/UILabel2")));
        // Button numbers follow task numbers, so Button2 is the claimed task 2, and its disabled
        // collider stops a second claim.
        Assert.False(GameObject.Find("Button2").GetComponent<BoxCollider>().enabled);

        game.Do("send OnGetPrize Button7");
        Assert.True(game.RunUntil(() => Active("InfoWindow")));
        // The popup shows task 7's reward: 10 beans, 5 score and its title sprite.
        Assert.Equal(("+10", "+5", "g7"), (Game.Text("dou_Lable"), Game.Text("score_Lable"), GameObject.Find("title_sprite").GetComponent<UISprite>().spriteName));
        // The server's task state moves to 2 (claimed), and the player's totals grow by exactly
        // the popup amounts.
        Assert.Equal((2, dou + 10, score + 5), (me.Tasks[7], me.DouNum, me.Score));
        game.Do("send closeInfo");
        // Closing the popup removes the claimed task's row (task 7 in row 6) from the grid.
        Assert.DoesNotContain(GameObject.Find("GoGrid").transform.Cast<Transform>(), t => t.name == "TaskItem6");
        game.Do("send OnHelp");
        Assert.True(Active("PanelSm"));
        game.Do("send helpWindowHidden");
        Assert.False(Active("PanelSm"));

        // A task still running sends the player to play; coming back, the claimed one stays claimed.
        game.Do("send OnGetPrize Button8");
        // Task 8 is still running, so its button leaves for the play scene Sc0041 instead of
        // paying out.
        Assert.True(game.InScene("Sc0041"));
        // A running task may have no entry, so a missing key counts as state 0.
        Assert.Equal(0, me.Tasks.GetValueOrDefault(8));
        // Task 38 is marked finished on the server while the player is away, so the list rebuilt
        // on return must offer it for claiming.
        me.Tasks[38] = 1;
        game.Do("send onBack");
        Assert.True(game.InScene("Sc0037"));
        // The rebuilt list still shows task 7 as claimed.
        Assert.True(game.RunUntil(() => Game.Text("TaskItem6/UILabel2") == "已领取"));

        // Two finished tasks claimed one after the other, the earlier row first: each popup closes and takes its row.
        foreach (var task in new[] { 24, 38 })
        {
            // Claiming task 24 and then task 38 opens one popup each.
            game.Do("send OnGetPrize Button" + task);
            Assert.True(game.RunUntil(() => Active("InfoWindow")));
            game.Do("send closeInfo");
            Assert.False(Active("InfoWindow"));
            // The row index is the task number minus one, so task 24 removes TaskItem23.
            Assert.DoesNotContain(GameObject.Find("GoGrid").transform.Cast<Transform>(), t => t.name == "TaskItem" + (task - 1));
            Assert.Equal(2, me.Tasks[task]);
        }
        game.Do("send OnGoHome");
        Assert.True(game.InScene("Sc0003"));
    }

    [Fact]
    public void TitlesEarnedAreListedAndOneIsWorn()
    {
        using var game = FromLobby("onGlory", "Sc0038");
        // The third title's icon showing g3 means the earned titles have been drawn.
        Assert.True(game.RunUntil(() => GameObject.Find("gi3/UISprite0").GetComponent<UISprite>().spriteName == "g3"));
        game.Do("send OnShowSm Button_gl3");
        // Title n shows the description of entry n-1 in the task list.
        Assert.Equal(((TaskAid)InitDataUtil.readTask()[2]).desc, Game.Text("Label_gsm"));
        game.Do("send OnSetGlory");
        Assert.True(game.RunUntil(() => Game.Text("Label_gsm") == "称号设置成功"));
        // Wearing the shown title stores its number, 3, as the player's Honour on the server.
        Assert.Equal(3, game.Server.State.Players.First(p => p.Username == "zhangsan").Honour);
        game.Do("send Share", "send OnGoHome");
        // Share reaches the phone bridge, which is seen only in the printed output.
        Assert.True(game.Printed("phone: ShareMethod"));
        Assert.True(game.InScene("Sc0003"));
    }

    [Fact]
    public void GameRecordShowsTheFightsVipAndGiftsReceived()
    {
        using var game = FromLobby("onFightResult", "Sc0031");
        // The nickname appearing means the record reply has arrived, so the next labels can be
        // read directly.
        Assert.True(game.RunUntil(() => Game.Text("_Nick") == "张三"));
        // The win and loss counts carry their own labels, followed by the streak and the two gift
        // counts from the seeded data.
        Assert.Equal(("120 赢", "95 亏", "9", "1", "0"), (Game.Text("_WinNum"), Game.Text("_LossNum"), Game.Text("_LianZhuan"), Game.Text("maotaiNum"), Game.Text("roseNum")));
        Assert.Equal("(2030-01-01 00:00:00止)", Game.Text("endDate"));
        game.Do("send OnMaotaiGift");
        // The maotai log names the giving player and the gift.
        Assert.True(game.RunUntil(() => Game.Text("Label_GiftLog").Contains("王五")));
        Assert.Contains("茅台酒", Game.Text("Label_GiftLog"));
        game.Do("send ClosePanelGiftLog", "send OnMeiguiGift");
        Assert.True(game.RunUntil(() => Game.Text("noRecgiftInfo") == "亲，还没有人送你礼物哦，赶快去求赠送吧！"));
        // With no roses received, the notice shows and the log label is emptied, so no text is
        // left over from the maotai log.
        Assert.Equal("", Game.Text("Label_GiftLog"));
        game.Do("send ClosePanelGiftLog", "send Share", "key escape");
        Assert.True(game.Printed("phone: ShareMethod"));
        Assert.True(game.InScene("Sc0003"));
    }

    [Fact]
    public void VipEndsAtTheExpiryTimeNotTheDay()
    {
        using var game = new Game("Sc0002");
        game.Login("zhangsan", "123456");
        var me = game.Server.State.Players.First(p => p.Username == "zhangsan");
        // This VIP time expired one minute ago but is usually still today, so the record must
        // compare the full time.
        me.VipTime = DateTime.Now.AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss");
        game.Do("send onHead");
        Assert.True(game.InScene("Sc0031"));
        // An expired VIP replaces the end date with a help label and hides the VIP icon; clicking
        // that label opens the help panel.
        Assert.True(game.RunUntil(() => Game.Text("endDate") == "说明"));
        Assert.False(GameObject.Find("_Vip").GetComponent<UISprite>().enabled);
        game.Do("click endDate");
        Assert.True(Active("PanelSm"));

        me.VipTime = DateTime.Now.AddMinutes(5).ToString("yyyy-MM-dd HH:mm:ss");
        game.Do("key escape", "send onHead");
        Assert.True(game.InScene("Sc0031"));
        // A VIP still running shows its stored time string in parentheses, exactly as saved.
        Assert.True(game.RunUntil(() => Game.Text("endDate") == "(" + me.VipTime + "止)"));
        Assert.Equal("prop6", GameObject.Find("_Vip").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void RankingsListEachKind()
    {
        using var game = FromLobby("onRanking", "Sc0032");
        // The seeded player is in the second row, under a player with score 15, and its own row
        // gets the "my" background.
        Assert.True(game.RunUntil(() => Game.Text("span1/_Nick") == "张三"));
        Assert.Equal(("王五", "15"), (Game.Text("span0/_Nick"), Game.Text("span0/_Score")));
        Assert.Equal("my", GameObject.Find("span1/_Index_bg").GetComponent<UISprite>().spriteName);
        game.Do("send OnMenuYingli");
        Assert.True(game.RunUntil(() => Game.Text("span3/_Score") == "-8000"));
        game.Do("send OnMenuShouli");
        Assert.True(game.RunUntil(() => Game.Text("span0/_Nick") == "张三" && Game.Text("span0/_Score") == "2"));
        // Two kinds tapped before the server answers the first: only the second is listed.
        lock (game.Server.Lock)
        {
            game.Player.Do("send OnMenuYingli");
            game.Player.Do("send OnMenuShouli");
        }
        game.Do("wait 1");
        // Only the later kind is listed, in exactly 4 rows, so rows from the earlier reply were
        // neither kept nor appended.
        Assert.Equal(("张三", "2", 4), (Game.Text("span0/_Nick"), Game.Text("span0/_Score"), GameObject.Find("Ranks").transform.childCount));
        game.Do("send OnGoHome");
        Assert.True(game.InScene("Sc0003"));
    }

    [Fact]
    public void HelpShowsTheRulesAndSendsFeedbackButNotEmptyText()
    {
        using var game = FromLobby("onHelp", "Sc0034");
        // A short wait lets the rule labels fill in.
        game.Do("wait 0.3");
        Assert.Equal((MahGuize.guize, MahGuize.gameDou), (Game.Text("Label1"), Game.Text("Label2")));
        Assert.True(Active("GoGrid1") && !Active("GoGrid2"));
        game.Do("send YxdClick");
        Assert.True(Active("GoGrid2") && !Active("GoGrid1"));
        // Input made only of spaces is not sent, so the server stores no feedback.
        game.Do("send YjfkClick", "type aInput   ", "send SendAdvice", "wait 0.5");
        Assert.Empty(game.Server.State.Ideas);
        game.Do("type aInput 多开几个比赛场", "send SendAdvice");
        Assert.True(game.RunUntil(() => Active("tipMsg") && Game.Text("tipMsg") == "反馈成功！"));
        // The third field of a stored feedback entry is its text.
        Assert.Equal("多开几个比赛场", game.Server.State.Ideas.Single()[2]);
        // After a success, the input is cleared and the tip hides again.
        Assert.True(game.RunUntil(() => GameObject.Find("aInput").GetComponent<UIInput>().text == "" && !Active("tipMsg")));
        game.Do("send OnGoHome");
        Assert.True(game.InScene("Sc0003"));
    }
}
