using GameServer;
using Lantatix.Sc0005;
using Lantatix.Utils;
using UnityEngine;
using Xunit;
using Player = GameServer.Player;
using Random = System.Random;

namespace Lantatix.Tests;

/// <summary>The mahjong table (Sc0005) against the server's robots, with AutoCard on it as in the game: it
/// readies the seat, presses continue once the result is over and hosts a turn left to 10 s. Each hand's
/// deal is picked by seeding the server's Random before the desk is entered (seeds chosen for short hands).</summary>
public class TableTests
{
    static Player Me(Game game, string username) => game.Server.State.Players.First(p => p.Username == username);
    static bool Active(string path) => GameObject.Find(path).activeSelf;
    static string Sprite(string path) => GameObject.Find(path).GetComponent<UISprite>().spriteName;
    static bool MyTurn => SceneSet.overShow && SceneSet.mj.nextActor == 1 && CardClick.ischu
        && (SceneSet.mj.nextActions.Count == 0 || SceneSet.mj.nextActions.Contains(2)); // the deal offers nothing
    static bool Offered(int action) => SceneSet.overShow && SceneSet.mj.nextActor == 1 && SceneSet.mj.nextActions.Contains(action);

    /// <summary>Signs in, enters hall 1 (robot game) from the lobby and waits for the deal (AutoCard gets ready),
    /// or for another moment of it.</summary>
    static Game Dealt(string username, int seed, Func<bool> until = null)
    {
        Desk.Delay = TimeSpan.FromMilliseconds(200);
        Desk.BankerDelay = TimeSpan.FromSeconds(1.5);
        SceneSet.isend = false; // a static an earlier test's result screen leaves set, as a fresh start would not
        var game = new Game("Sc0002");
        game.Login(username, "pw");
        game.Server.State.Random = new Random(seed);
        game.Do("send danjiOne");
        Assert.True(game.InScene("Sc0005"));
        Assert.True(game.RunUntil(until ?? (() => SceneSet.isdaMj && SceneSet.overShow)));
        return game;
    }

    /// <summary>Discards the drawn tile (or, after a meld, the highest) as a user does.</summary>
    static void Discard(Game game)
    {
        Assert.True(game.RunUntil(() => MyTurn, 20));
        game.Do(WindowShows.playerMoCard.activeSelf ? "click playerstand/player1" : "click playerstand/player2", "send outCard");
    }

    /// <summary>Plays on, discarding and passing, until the result is shown (its chicken flip runs before AutoCard continues).</summary>
    static void PlayOut(Game game)
    {
        Assert.True(game.RunUntil(() =>
        {
            if (MyTurn) Discard(game);
            else if (Offered(8)) game.Do("send qiOnClick");
            return SceneSet.isend;
        }, 120));
    }

    [Fact]
    public void AHandIsDealtPlayedToItsResultThenPlayedAgainAndLeft()
    {
        using var game = Dealt("table1", 318); // a robot wins at step 7
        Assert.Equal(13, PlayerCard.stand.Count);
        Assert.StartsWith("P", Sprite("playerstand/player14/Background"));
        Discard(game);
        var desk = Me(game, "table1").Desk;
        Assert.True(game.RunUntil(() => desk.Seats[0].Out.Count == 1));
        PlayOut(game);
        Assert.Equal(Phase.Over, desk.Phase);
        // A robot game moves points, not beans; the hand counts in the player's record.
        Assert.Equal(50000, Me(game, "table1").DouNum);
        Assert.Equal(1, Me(game, "table1").Fight.Loss);
        // The revealed hands: the right seat's highest concealed tile in its slot 2.
        Assert.True(game.RunUntil(() => Sprite("rightstand/right2") == "R" + desk.Reveal[1][^1], 2));
        game.Do("send zhanjiCk", "wait 0.5");
        Assert.True(Active("Panel_Result"));
        Assert.Equal(Me(game, "table1").Nickname, Game.Text("one/name"));
        // The open record ends the result (no continue button for AutoCard): the user plays again, AutoCard gets ready.
        game.Do("send againButton");
        Assert.True(game.RunUntil(() => game.Output.Count(l => l == "scene Sc0005") == 2 && SceneSet.isdaMj, 30));
        Assert.Equal(Phase.Playing, desk.Phase);
        game.Do("send ExitButton", "send Shi");
        Assert.True(game.InScene("Sc0003"));
        Assert.True(desk.Seats[0].Left);
    }

    [Fact]
    public void ATileRaisedWhileTheDealerMarkerMovesIsPlayedOnTheFirstTurn()
    {
        using var game = Dealt("table11", 323, () => WindowShows.zhuang.activeSelf && !SceneSet.isdaMj); // the dealer
        game.Do("click playerstand/player5");
        Assert.True(game.RunUntil(() => MyTurn, 20));
        game.Do("click playerstand/player5");
        Assert.True(WindowShows.outCard.activeSelf);
        int tile = int.Parse(Sprite("playerstand/player5/Background")[1..]);
        game.Do("send outCard");
        var seat = Me(game, "table11").Desk.Seats[0];
        Assert.True(game.RunUntil(() => seat.Out.SequenceEqual(new[] { tile })));
    }

    static bool Bar(params GameObject[] shown) =>
        WindowShows.MovingWindow.activeSelf && new[] { WindowShows.peng, WindowShows.gangm, WindowShows.ganga, WindowShows.gangz,
            WindowShows.ting, WindowShows.qi, WindowShows.hu, WindowShows.jygang }.All(b => b.activeSelf == shown.Contains(b));

    [Fact]
    public void APengIsMadeThenTheHandIsWonOnADiscard()
    {
        using var game = Dealt("table2", 562); // peng offered after the first discard, hu after the second
        var me = Me(game, "table2");
        Discard(game);
        Assert.True(game.RunUntil(() => Offered(3)));
        Assert.True(Bar(WindowShows.peng, WindowShows.qi));
        int tile = SceneSet.mj.cardId;
        game.Do("send pengOnClick");
        Assert.True(game.RunUntil(() => me.Desk.Seats[0].Peng.Contains(tile) && MyTurn));
        Assert.Equal(11, PlayerCard.stand.Count);
        Discard(game);
        Assert.True(game.RunUntil(() => Offered(9), 20));
        Assert.True(Bar(WindowShows.hu, WindowShows.qi));
        game.Do("send huOnClick");
        Assert.True(game.RunUntil(() => SceneSet.isend));
        Assert.Equal(0, me.Desk.Winner);
        Assert.Equal("Pe" + SceneSet.mj.cardId, Sprite("playerstand/player1/Background"));
        Assert.Equal((1, 1, 50000), (me.Fight.Win, me.Fight.Hupai, me.DouNum));
    }

    [Fact]
    public void AClaimIsPassedAndAKongIsMade()
    {
        using (var game = Dealt("table3", 14581)) // a peng offered before the first turn
        {
            Assert.True(game.RunUntil(() => Offered(3)));
            var desk = Me(game, "table3").Desk;
            int moves = desk.Moves.Count;
            game.Do("send qiOnClick");
            Assert.True(game.RunUntil(() => desk.Moves.Count > moves && desk.Moves[moves].Action == 8));
            Assert.False(WindowShows.peng.activeSelf || WindowShows.qi.activeSelf);
            Assert.Empty(desk.Seats[0].Peng);
        }
        using (var game = Dealt("table4", 570)) // a concealed kong offered on the first turn
        {
            var desk = Me(game, "table4").Desk;
            Assert.True(game.RunUntil(() => Offered(5), 20));
            Assert.True(Bar(WindowShows.ganga, WindowShows.qi));
            int tile = SceneSet.mj.cardId;
            game.Do("send gangaOnClick");
            // 13 + 1 - 4 + the replacement tile
            Assert.True(game.RunUntil(() => desk.Seats[0].DarkGang.Contains(tile) && MyTurn && PlayerCard.stand.Count == 11));
            PlayOut(game);
        }
    }

    [Fact]
    public void TrusteeshipPlaysTheHandAndWinsWhatIsOffered()
    {
        using var game = Dealt("table5", 18955); // a self-drawn hu offered on the fourth turn
        game.Do("send onTrusteeship");
        Assert.True(WindowShows.robot.activeSelf);
        Assert.True(game.RunUntil(() => SceneSet.isend, 40));
        var me = Me(game, "table5");
        Assert.Equal((0, 1), (me.Desk.Winner, me.Fight.Zimo));
    }

    [Fact]
    public void TrusteeshipIsTurnedOffAndAutoCardHostsATimedOutTurn()
    {
        using var game = Dealt("table6", 323); // the dealer, drawing at step 5
        var seat = Me(game, "table6").Desk.Seats[0];
        game.Do("send onTrusteeship");
        Assert.True(game.RunUntil(() => seat.Out.Count == 1));
        game.Do("send onTgbg");
        Assert.False(SceneSet.istg || WindowShows.robot.activeSelf);
        Assert.True(game.RunUntil(() => MyTurn, 20));
        // The turn is the user's until AutoCard hosts it with 10 s left on the 16 s countdown.
        Assert.False(game.RunUntil(() => seat.Out.Count == 2, 5));
        Assert.True(game.RunUntil(() => seat.Out.Count == 2, 10));
        Assert.True(WindowShows.robot.activeSelf && !SceneSet.istg);
    }

    [Fact]
    public void ChatPhrasesAndEmotesAreShownAtTheSendersSeat()
    {
        using var game = Dealt("table7", 62);
        game.Do("wait 5", "send Cyyu", "click duih3"); // five seconds from the scene's start
        Assert.True(game.RunUntil(() => WindowShows.playerDuih.activeSelf));
        Assert.Equal(((Lantatix.Model.Duihua)Lantatix.Utils.InitDataUtil.DuiHuaName()[2]).duihName,
            WindowShows.playerDuih.GetComponentInChildren<UILabel>().text);
        Assert.Equal((0, 2, 3), Me(game, "table7").Desk.Chat[0]);
        game.Do("wait 5", "send Biaoq", "click imag7");
        Assert.True(game.RunUntil(() => WindowShows.playerBiaoq.activeSelf && Sprite(WindowShows.playerBiaoq.name) == "7"));
    }

    [Fact]
    public void ARobotsProfileIsShownAddedAsAFriendAndGivenAGift()
    {
        using var game = new Game("Sc0002");
        game.Login("table8", "pw");
        var me = Me(game, "table8");
        me.AddProp(2, 1);
        game.Do("send five", "send beansSubmint"); // hall 8, with robots (in the robot hall a seat only shows the robot notice)
        Assert.True(game.InScene("Sc0005"));
        var desk = me.Desk;
        var robot = desk.Seats[(desk.SeatOf(me) + 1) % 4].P; // the right seat
        Assert.True(game.RunUntil(() => SceneSet.player2?.id == robot.Id));
        robot.Fight.Win = 3;
        robot.Tasks[17] = 2; // a title won
        game.Do("send right");
        Assert.True(game.RunUntil(() => WindowShows.UserXinx.activeSelf));
        Assert.StartsWith("3赢", WindowShows.zhanji.text);
        Assert.Contains(((Lantatix.Model.TaskAid)InitDataUtil.readTask()[16]).name, WindowShows.Ry.text);
        Assert.Equal("0", WindowShows.liwu.GetComponentsInChildren<UILabel>()[0].text);
        game.Do("send JiahaoyouButton");
        Assert.True(game.RunUntil(() => WindowShows.Yaoyu.activeSelf && Game.Text("LabelS") == "添加好友成功"));
        Assert.Contains(robot.Id, me.Friends);
        game.Do("send ZengSonglw", "wait 0.5", "send maotai");
        Assert.True(game.RunUntil(() => robot.Prop(2) == 1));
        Assert.Equal(0, me.Prop(2));
        game.Do("send right", "send right"); // closed and opened again: the maotai received counts
        Assert.True(game.RunUntil(() => WindowShows.UserXinx.activeSelf && WindowShows.liwu.GetComponentsInChildren<UILabel>()[0].text == "1"));
    }

    [Fact]
    public void BeansAreBoughtAtTheTableOnlyWhenPaid()
    {
        using var game = Dealt("table9", 62);
        game.Do("send recharge1");
        Assert.True(game.RunUntil(() => game.Printed("phone: BuyByAlipay")));
        game.Do("wait 1");
        Assert.Equal(50000, Me(game, "table9").DouNum);
        AndroidJavaObject.AlipayAnswer = "yes";
        game.Do("send recharge1");
        Assert.True(game.RunUntil(() => WindowShows.user1.GetComponentsInChildren<UILabel>()[0].text == "110000"));
        Assert.Equal(110000, Me(game, "table9").DouNum);
        game.Do("key escape");
        Assert.Equal("退出将由系统代替随机出牌完成本局哦！", Game.Text("LabelSs"));
        game.Do("send Shi");
        Assert.True(game.InScene("Sc0003"));
        Assert.True(Me(game, "table9").Desk.Seats[0].Left);
    }

    [Fact]
    public void AHandIsRejoinedAfterTheConnectionDrops()
    {
        using var game = Dealt("table10", 323); // the dealer
        var desk = Me(game, "table10").Desk;
        var seat = desk.Seats[0];
        Discard(game);
        Assert.True(game.RunUntil(() => seat.Out.Count == 1));
        lock (Engine.Sync) PomeloClientUtils.pclient.Dispose();
        Assert.True(game.RunUntil(() => game.Output.Count(l => l == "scene Sc0005") == 2, 20));
        // The snapshot restores the table with trusteeship on, which plays the hand to its result.
        Assert.True(game.RunUntil(() => SceneSet.istg && WindowShows.SelftCard.activeSelf, 10));
        Assert.True(game.RunUntil(() => SceneSet.isend, 30));
        Assert.True(desk.Moves.Count(m => m.Actor == 0 && m.Action == 2) >= 2);
    }
}
