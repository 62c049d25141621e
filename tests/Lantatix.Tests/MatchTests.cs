/*
 * Tests the match hall (Sc0009), its current and past rankings (Sc0091, Sc0092) and the rules and
 * prize screens (Sc0093, Sc0094). Most tests begin from ToMatchHall, which signs in and waits for
 * the hall to load the player's match data. The tests then change server state (match counts,
 * scores, the open flag, a slowed route) and check what the client shows. Active here checks
 * activeInHierarchy, so an object counts as shown only when all its parents are active too.
 */
using Lantatix.Utils;
using UnityEngine;
using Xunit;

namespace Lantatix.Tests;

/// <summary>The match: its hall (Sc0009), rankings (Sc0091, Sc0092), rules and prizes (Sc0093, Sc0094).</summary>
public class MatchTests
{
    static bool Active(string path) => GameObject.Find(path).activeInHierarchy;

    /// <summary>
    /// Returns once the eligibility label reads "今日未参赛", meaning the hall has loaded the player's
    /// match data; the caller disposes the Game.
    /// </summary>
    static Game ToMatchHall(string username = "zhangsan", string password = "123456")
    {
        var game = new Game("Sc0002");
        game.Login(username, password).Do("send two");
        Assert.True(game.InScene("Sc0009"));
        Assert.True(game.RunUntil(() => Game.Text("eligibility_lable") == "今日未参赛"));
        return game;
    }

    [Fact]
    public void MatchHallShowsThePlayersMatchAndSignsUpIntoTheMatchTable()
    {
        using var game = ToMatchHall();
        var me = game.Server.State.Players.First(p => p.Username == "zhangsan");
        // Zhangsan's seeded data shows 5 matches and a score of 320.
        Assert.Equal(("5", "320"), (Game.Text("parameter_lable"), Game.Text("matcScore_lable")));
        Assert.StartsWith("当前在线人数: ", Game.Text("onlineNum"));
        // The quick-trial panel stays hidden for a registered player.
        Assert.False(Active("Panel_Match"));

        // A new session (the watchdog's) signs in again and asks for the match anew.
        me.MatchTimes = 9;
        // Replacing the client makes the hall ask for the match again, which picks up the count of
        // 9 set on the server.
        PomeloClientUtils.CreatePclient();
        Assert.True(game.RunUntil(() => Game.Text("parameter_lable") == "9"));

        game.Do("send onNotice");
        Assert.True(Active("Window") && Active("content"));
        game.Do("send closeWindow", "send OnShare");
        Assert.False(Active("Window"));
        // Sharing only calls the phone side, which the stub prints.
        Assert.True(game.Printed("phone: ShareMethod"));
        game.Do("key escape");
        Assert.True(game.InScene("Sc0003"));

        game.Do("send two");
        Assert.True(game.InScene("Sc0009"));
        Assert.True(game.RunUntil(() => Game.Text("eligibility_lable") == "今日未参赛"));
        game.Do("send enter");
        Assert.True(Active("EnterWindow"));
        Assert.Equal(game.Server.State.Match.Title, Game.Text("EnterWindow/EnterInfo"));
        game.Do("send enterHall");
        Assert.True(game.InScene("Sc0005"));
        Assert.True(me.AppliedToday);
        // Signing up raises the match count from 9 to 10 and marks the player as applied today.
        Assert.Equal(10, me.MatchTimes);
        // The table's SignInfo must be filled and equal to the sign-up text the hall kept.
        Assert.True(game.RunUntil(() => Game.Text("SignInfo") != "" && Game.Text("SignInfo") == Lantatix.Sc0009.Sc0009.signInfo));
        Assert.Equal("Sc0009", AppData.sceneName);
    }

    [Fact]
    public void SignUpIsRefusedToQuickTrialPlayersAndWhileTheMatchIsClosed()
    {
        using var game = new Game("Sc0002");
        game.RunUntil(() => PomeloClientUtils.isConnected);
        game.Do("send onQuick");
        Assert.True(game.InScene("Sc0003"));
        game.Do("send two");
        Assert.True(game.InScene("Sc0009"));
        Assert.True(game.RunUntil(() => Game.Text("eligibility_lable") == "今日未参赛"));
        // The quick-trial panel is shown for the trial account.
        Assert.True(Active("Panel_Match"));
        game.Do("send enter", "wait 0.5");
        // The trial account is refused, with no register or enter window and nothing recorded on
        // the server.
        Assert.Contains("快速试玩帐号不可进行比赛", Game.Text("OutWindow/matchInfo"));
        Assert.False(Active("RegisterWindow") || Active("EnterWindow"));
        Assert.DoesNotContain(game.Server.State.Players, p => p.AppliedToday);

        // A first-time player gets the register window; the server refuses while the match is closed.
        game.Login("newcomer", "pw").Do("send two");
        Assert.True(game.InScene("Sc0009"));
        Assert.True(game.RunUntil(() => Game.Text("eligibility_lable") == "今日未参赛"));
        // Closing the match on the server only shows up after the register window is confirmed.
        game.Server.State.Match.Open = false;
        game.Do("send enter");
        Assert.True(Active("RegisterWindow"));
        Assert.Equal(game.Server.State.Match.Title, Game.Text("matchTitle"));
        game.Do("send sureRegister");
        Assert.True(game.RunUntil(() => Active("OutWindow")));
        Assert.Equal("比赛暂未开放", Game.Text("OutWindow/matchInfo"));
        Assert.False(Active("RegisterWindow") || Active("EnterWindow"));
        Assert.DoesNotContain(game.Server.State.Players, p => p.AppliedToday);
        Assert.Equal("Sc0009", Application.loadedLevelName);
    }

    /// <summary>The grid's row count and height, which scrolls the player's row into view.</summary>
    static (int, float) Grid(string name) => (GameObject.Find(name).transform.childCount, GameObject.Find(name).transform.localPosition.y);

    [Fact]
    public void MatchRankingsListEachPeriodWithThePlayersOwnRowMarked()
    {
        using var game = ToMatchHall();
        var me = game.Server.State.Players.First(p => p.Username == "zhangsan");
        // Four rivals with scores 400 to 403 in rankType 5 fill that ranking above zhangsan, who
        // ends up fifth.
        lock (game.Server.Lock)
            for (int i = 0; i < 4; i++) game.Server.State.Register("rival" + i, "pw").MatchScores[5] = 400 + i;
        game.Do("send onRank");
        Assert.True(game.InScene("Sc0091"));
        Assert.True(game.RunUntil(() => Game.Text("rank_2/nickname") == "李四"));
        Assert.Equal(("王五", "500", "12"), (Game.Text("rank_0/nickname"), Game.Text("rank_0/rankNum"), Game.Text("rank_0/jiNum")));
        Assert.Equal("my", GameObject.Find("rank_1/NumObj/titleSprite").GetComponent<UISprite>().spriteName);

        // Fifth in rankType 5, the player's row scrolls the grid up; a slow answer for a tab left
        // before the next one's is dropped, and a ranking without the player doesn't scroll.
        game.Do("send foutZhou");
        // Five rows, with the grid at 72.36 + 26: the player's fifth row lifts the grid by 26 from
        // its resting height.
        Assert.True(game.RunUntil(() => Grid("MathRank") == (5, 72.36f + 26)));
        Assert.Equal("张三", Game.Text("rank_4/nickname"));
        // Removing zhangsan's rankType-3 score gives a ranking without the player.
        lock (game.Server.Lock) me.MatchScores.Remove(3);
        var getRank = game.Server.Routes["area.matchHandler.getRank"];
        // The wrapper delays only rankType-5 answers by a second and then hands the request to the
        // original route.
        game.Server.Routes["area.matchHandler.getRank"] = (s, b) =>
        {
            if ((int)b["rankType"] == 5) Thread.Sleep(1000);
            return getRank(s, b);
        };
        // The tab is left before its slow answer comes back.
        game.Do("send foutZhou", "send onJiRank");
        Assert.True(game.RunUntil(() => Game.Text("rank_0/rankNum") == "5100"));
        // Waiting past the late answer shows it did not replace the newer two-row ranking or lift
        // the grid.
        game.RunUntil(() => false, 1.5);
        Assert.Equal((2, 72.36f), Grid("MathRank"));
        game.Do("send onYearRank");
        Assert.True(game.RunUntil(() => Game.Text("rank_1/rankNum") == "4200"));
        game.Do("send onBack");
        Assert.True(game.InScene("Sc0009"));

        game.Do("send onLastRank");
        Assert.True(game.InScene("Sc0092"));
        // The past-period ranking loads with 880 in its second row.
        Assert.True(game.RunUntil(() => Game.Text("lastRank_1/rankNum") == "880"));
        game.Do("send onLastZhou");
        Assert.True(game.RunUntil(() => Grid("LastRank") == (5, 72.36f + 26)));
        // Here too the slow tab is left at once for onLastYue, and its late answer is dropped.
        game.Do("send onLastZhou", "send onLastYue");
        Assert.True(game.RunUntil(() => Game.Text("lastRank_0/rankNum") == "2100"));
        game.RunUntil(() => false, 1.5);
        Assert.Equal((1, 72.36f), Grid("LastRank"));
        // The 880 from the first past ranking no longer appears anywhere in the shown scene.
        Assert.DoesNotContain("\"880\"", UnityPlayer.Player.Show());
        game.Do("key escape");
        Assert.True(game.InScene("Sc0009"));
    }

    [Fact]
    public void MatchRulesAndPrizesAreFetchedOnceAndKept()
    {
        using var game = ToMatchHall();
        var match = game.Server.State.Match;
        // Clearing the cached rule and prize texts makes the rule screen fetch them.
        AppData.matchRule = AppData.matchReward = string.Empty;
        game.Do("send onRule");
        Assert.True(game.InScene("Sc0093"));
        Assert.True(game.RunUntil(() => Game.Text("rule_Label") == match.Rule));
        // Fetching the rules also stores the prize text in AppData.matchReward.
        Assert.Equal(match.Reward, AppData.matchReward);
        game.Do("send onBack");
        Assert.True(game.InScene("Sc0009"));

        string reward = match.Reward;
        // The server's prize text is changed after the first fetch.
        match.Reward = "changed on the server";
        game.Do("send onAward", "wait 0.5");
        Assert.True(game.InScene("Sc0094"));
        // The prize screen shows the kept copy, so it did not fetch again.
        Assert.Equal(reward, Game.Text("Text/Label"));
        game.Do("key escape");
        Assert.True(game.InScene("Sc0009"));
    }
}
