using GameServer;
using Lantatix.Sc0005;
using UnityEngine;
using Xunit;
using Player = GameServer.Player;
using Random = System.Random;

namespace Lantatix.Tests;

/// <summary>The mahjong table (Sc0005) against the server's robots. Each hand's deal is picked by
/// seeding the server's Random after the desk is entered (the seeds were chosen for short hands).</summary>
public class TableTests
{
    static Player Me(Game game, string username) => game.Server.State.Players.First(p => p.Username == username);
    static bool Active(string path) => GameObject.Find(path).activeSelf;
    static string Sprite(string path) => GameObject.Find(path).GetComponent<UISprite>().spriteName;
    static bool MyTurn => SceneSet.overShow && SceneSet.mj.nextActor == 1 && CardClick.ischu;
    static bool Offered(int action) => SceneSet.overShow && SceneSet.mj.nextActor == 1 && SceneSet.mj.nextActions.Contains(action);

    /// <summary>Signs in, enters hall 1 (robot game) from the lobby, gets ready and waits for the deal.</summary>
    static Game Dealt(string username, int seed)
    {
        Desk.Delay = TimeSpan.FromMilliseconds(200);
        Desk.BankerDelay = TimeSpan.FromSeconds(1.5);
        var game = new Game("Sc0002");
        game.Login(username, "pw");
        game.Do("send danjiOne");
        Assert.True(game.InScene("Sc0005"));
        game.Server.State.Random = new Random(seed);
        game.Do("send onStart");
        Assert.True(game.RunUntil(() => SceneSet.isdaMj && SceneSet.overShow));
        return game;
    }

    /// <summary>Discards the drawn tile (or, after a meld, the highest) as a user does.</summary>
    static void Discard(Game game)
    {
        Assert.True(game.RunUntil(() => MyTurn, 20));
        game.Do(WindowShows.playerMoCard.activeSelf ? "click playerstand/player1" : "click playerstand/player2", "send outCard");
    }

    /// <summary>Plays on, discarding and passing, until the result is shown.</summary>
    static void PlayOut(Game game)
    {
        Assert.True(game.RunUntil(() =>
        {
            if (MyTurn) Discard(game);
            else if (Offered(8)) game.Do("send qiOnClick");
            return WindowShows.overButton.activeSelf;
        }, 120));
    }

    [Fact]
    public void AHandIsDealtPlayedToItsResultThenPlayedAgainAndLeft()
    {
        using var game = Dealt("table1", 340);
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
        Assert.Equal("R" + desk.Reveal[1][^1], Sprite("rightstand/right2"));
        game.Do("send zhanjiCk", "wait 0.5");
        Assert.True(Active("Panel_Result"));
        Assert.Equal(Me(game, "table1").Nickname, Game.Text("one/name"));
        game.Do("send againButton");
        Assert.True(game.RunUntil(() => desk.Phase == Phase.Waiting && WindowShows.startButtor.activeSelf));
        game.Do("send ExitButton", "send Shi");
        Assert.True(game.InScene("Sc0003"));
        Assert.Null(Me(game, "table1").Desk);
    }
}
