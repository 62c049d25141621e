using System.Collections;
using Lantatix.Sc0005;
using UnityEngine;
using Xunit;

namespace Lantatix.Tests;

/// <summary>Auto-play at the table: the AutoOutCard rules on concealed hands, and AutoCard playing a timed-out turn.</summary>
public class AutoPlayTests
{
    static ArrayList Hand(params int[] ids) => new(ids);

    [Fact]
    public void TimedOutTurnDiscardsTheTileTheRulesChose()
    {
        using var game = new Game("Sc0002");
        game.Login("alice", "pw");
        game.Do("send danjiOne");
        Assert.True(game.InScene("Sc0005"));
        game.Do("send onStart");
        var desk = game.Server.State.Players.First(p => p.Username == "alice").Desk;
        int me = desk.SeatOf(desk.Seats.First(s => s.Human).P);
        ArrayList hand = null;
        // the hand as the rules see it on the local turn, until the discard reaches the server
        Assert.True(game.RunUntil(() =>
        {
            if (PlayerCard.stand.Count % 3 == 2) hand = new ArrayList(PlayerCard.stand);
            lock (game.Server.Lock) return desk.Moves.Any(m => m.Actor == me && m.Action == 2);
        }, 60));
        int chosen = AutoOutCard.jiaoPai(hand);
        if (chosen < 0) chosen = AutoOutCard.outCard(hand);
        lock (game.Server.Lock) Assert.Equal(chosen, desk.Moves.First(m => m.Actor == me && m.Action == 2).Card);
        // AutoCard's hosting (robot shown, istg cleared), not the 16 s fallback that sets istg
        Assert.True(WindowShows.robot.activeSelf && !SceneSet.istg);
    }

    [Fact]
    public void ReadyHandsAreToldFromOthersOfAnySize()
    {
        Assert.True(AutoOutCard.isJiaoPai(Hand(11, 12, 13, 14, 15, 16, 22, 23, 24, 35, 35, 38, 39)));
        // seven pairs, four alike counting as two; four pairs with melds laid down are not seven
        Assert.True(AutoOutCard.isJiaoPai(Hand(11, 11, 11, 11, 14, 14, 17, 17, 22, 22, 26, 26, 39)));
        Assert.False(AutoOutCard.isJiaoPai(Hand(11, 11, 14, 14, 17, 17, 22)));
        // melds laid down: 7, 4 and 1 concealed tiles
        Assert.True(AutoOutCard.isJiaoPai(Hand(12, 13, 14, 26, 27, 33, 33)));
        Assert.True(AutoOutCard.isJiaoPai(Hand(18, 19, 25, 25)));
        Assert.True(AutoOutCard.isJiaoPai(Hand(39)));
        // a run does not cross suits (no tile 20), and a pair alone with loose tiles is not ready
        Assert.False(AutoOutCard.isJiaoPai(Hand(19, 21, 25, 25)));
        // there is no fifth 11 to wait on
        Assert.False(AutoOutCard.isJiaoPai(Hand(11, 11, 11, 11)));
        Assert.False(AutoOutCard.isJiaoPai(Hand(11, 13, 15, 17, 19, 22, 24, 26, 28, 31, 33, 36, 39)));
    }

    [Fact]
    public void JiaoPaiDiscardsToReadyOrAnswersNegative()
    {
        var hand = Hand(11, 12, 13, 14, 15, 16, 22, 23, 31, 24, 35, 35, 38, 39);
        Assert.Equal(31, AutoOutCard.jiaoPai(hand));
        Assert.Equal(new[] { 11, 12, 13, 14, 15, 16, 22, 23, 31, 24, 35, 35, 38, 39 }, hand.Cast<int>());
        // melds laid down: 8 concealed tiles
        Assert.Equal(19, AutoOutCard.jiaoPai(Hand(12, 13, 14, 26, 27, 33, 33, 19)));
        // the discard leaving the most winning tiles: 19 waits on 11 and 14, 14 only on 19
        Assert.Equal(19, AutoOutCard.jiaoPai(Hand(11, 12, 13, 14, 19, 21, 22, 23, 31, 32, 33, 35, 36, 37)));
        // a whole hand: 18 out waits on 15, 18 and 38, 15 out only on 15 and 38
        Assert.Equal(18, AutoOutCard.jiaoPai(Hand(15, 15, 16, 17, 18, 22, 23, 24, 32, 33, 34, 38, 38, 15)));
        var pairs = Hand(11, 11, 14, 14, 17, 17, 22, 22, 26, 26, 33, 33, 35, 39);
        int cardId = AutoOutCard.jiaoPai(pairs);
        Assert.Contains(cardId, new[] { 35, 39 });
        pairs.Remove(cardId);
        Assert.True(AutoOutCard.isJiaoPai(pairs));
        Assert.True(AutoOutCard.jiaoPai(Hand(11, 13, 15, 17, 19, 22, 24, 26, 28, 31, 33, 36, 39, 39)) < 0);
        Assert.True(AutoOutCard.jiaoPai(Hand(11, 13, 15, 17, 22, 24, 26, 31)) < 0);
    }

    [Fact]
    public void OutCardDropsTheTileTheHandNeedsLeast()
    {
        // 25 and 39 are lone, the end tile first; 17 18, the pairs and 33 35 each help a set
        Assert.Equal(39, AutoOutCard.outCard(Hand(11, 12, 13, 17, 18, 25, 28, 28, 32, 33, 34, 35, 35, 39)));
        // 21 and 32 are lone; 19 is no neighbour of 21 across suits
        Assert.Equal(21, AutoOutCard.outCard(Hand(12, 13, 14, 17, 18, 19, 21, 24, 25, 26, 32, 35, 36, 37)));
        // no lone tile: the one with the fewest ties to the others
        Assert.Equal(11, AutoOutCard.outCard(Hand(11, 13, 14, 15, 15, 23, 24, 25, 33, 33, 33)));
    }
}
