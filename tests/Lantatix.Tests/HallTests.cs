/*
 * Drives the client through the lobby, the hall list (Sc0041) and the private-room screens
 * (Sc0042, Sc0421) against an in-process game server. Each test checks both what the scene shows
 * and what the server state then holds. Each test builds a fresh Game at the sign-in scene Sc0002,
 * signs in, and steps the client with scripted "send", "type" and "wait" commands. Where a test
 * changes server state directly (desk entries, routes, the random seed), it mostly does so inside
 * game.Server.Lock.
 */
using System.Text.Json.Nodes;
using Lantatix.Sc0003;
using Lantatix.Utils;
using UnityEngine;
using Xunit;

namespace Lantatix.Tests;

/// <summary>Entering halls and private rooms from the lobby (Sc0003), the hall list (Sc0041) and the private rooms (Sc0042, Sc0421).</summary>
public class HallTests
{
    /// <summary>
    /// Reads the object's own activeSelf flag, so an object under an inactive parent can still
    /// report true; MatchTests uses activeInHierarchy instead.
    /// </summary>
    static bool Active(string path) => GameObject.Find(path).activeSelf;
    /// <summary>
    /// First throws if no player has that username, so it only serves seeded players such as lisi
    /// and zhangsan, or ones registered or signed in earlier in the test.
    /// </summary>
    static GameServer.Player Player(Game game, string username) => game.Server.State.Players.First(p => p.Username == username);

    [Fact]
    public void PlayAgainstRobotsLoadsTheTable()
    {
        using var game = new Game("Sc0002");
        game.Login("alice", "pw");
        // Starts a robot game from the lobby and lands on the table scene Sc0005.
        game.Do("send danjiOne");
        Assert.True(game.InScene("Sc0005"));
        var desk = Player(game, "alice").Desk;
        Assert.Equal((1, 1), (desk.Hall, desk.Model));
        // Alice takes one seat, and robots fill the other three.
        Assert.Equal(3, desk.Seats.Count(s => s.P.Robot));
        // The lobby is recorded as the scene to return to after the table.
        Assert.Equal("Sc0003", AppData.sceneName);
    }

    [Fact]
    public void HallsEightAndNineEnterAndOfferToRejoinTheDesk()
    {
        using var game = new Game("Sc0002");
        game.Login("alice", "pw");
        // The wait gives the bean-selection panel time to appear before it is checked.
        game.Do("send five", "wait 0.5");
        Assert.True(Active("Panel_selectBeans"));
        game.Do("send beansSubmint");
        Assert.True(game.InScene("Sc0005"));
        var desk = Player(game, "alice").Desk;
        Assert.Equal((8, 2), (desk.Hall, desk.Model));
        // Loads the lobby directly, so on the server alice still holds her seat at the hall-8
        // desk.
        Application.LoadLevel("Sc0003");
        Assert.True(game.InScene("Sc0003"));
        // Because a desk is still held, this button opens a confirm window asking whether to go
        // back to the table instead of entering the hall.
        game.Do("send six", "wait 0.5");
        Assert.True(Active("outWindow") && Active("outWindow/Button_makeSuer"));
        Assert.EndsWith("是否返回牌桌？", Game.Text("message_logger"));
        game.Do("send userDouPay");
        Assert.True(game.InScene("Sc0005"));
        // Same, not just equal: she rejoins the existing desk object rather than getting a new
        // one.
        Assert.Same(desk, Player(game, "alice").Desk);
        Assert.Equal(8, MainPanel.hallId);
    }

    [Fact]
    public void PrivateRoomFromTheLobbyIsPaidForAfterThreeAndFoundBySearch()
    {
        using var game = new Game("Sc0002");
        // Registering before login lets the test set the day's room-open count before the client
        // asks for it.
        var alice = game.Server.State.Register("alice", "pw");
        (alice.RoomOpens, alice.RoomOpenDay) = (3, DateTime.Now.ToString("yyyy-MM-dd"));
        // With three opens already recorded for today's date, the free opens are used up, so
        // opening a room asks for payment.
        game.Login("alice", "pw");
        game.Do("send five", "wait 0.5", "send openRoom", "wait 1");
        Assert.StartsWith("今天3次免费开房已用完", Game.Text("message_logger"));
        game.Do("send userDouPay", "wait 1");
        // Single both finds the private room (model 3) and proves that only one was opened.
        var room = game.Server.State.Desks.Single(d => d.Model == 3);
        // Alice starts with 50000 beans, so ending at 49000 means the paid opening cost 1000.
        Assert.Equal((8, 49000), (room.Hall, alice.DouNum));
        Assert.StartsWith("开房成功，房间号：" + room.Num, Game.Text("message_logger"));
        game.Do("send closeOutWindow", "send searchRoom");
        Assert.True(Active("seacherRoom"));
        // The search window opens without the bean-selection panel.
        Assert.False(Active("Panel_selectBeans"));
        game.Do("type Input_room " + room.Num, "send submitRoom", "wait 1");
        Assert.Equal("找到房间" + room.Num + "，是否进入？", Game.Text("message_logger"));
        game.Do("send userDouPay");
        Assert.True(game.InScene("Sc0005"));
        Assert.Same(room, alice.Desk);
    }

    [Fact]
    public void RoomSearchRefusesAnEmptyNumberAndReportsAMiss()
    {
        using var game = new Game("Sc0002");
        game.Login("alice", "pw");
        // Submitting with no number typed is refused on the client: the message goes to
        // seachRoomMsg and no outWindow appears.
        game.Do("send five", "wait 0.5", "send searchRoom", "send submitRoom", "wait 0.5");
        Assert.Equal("请输入房间号", Game.Text("seachRoomMsg"));
        Assert.False(Active("outWindow"));
        // A well-formed number that matches no room goes to the server, and the miss is shown in
        // outWindow with only an OK button.
        game.Do("type Input_room 99999", "send submitRoom", "wait 1");
        Assert.True(Active("outWindow") && Active("outWindow/Button_OK"));
        Assert.Equal("房间99999不存在", Game.Text("message_logger"));
        // The private-room screen refuses a search in two steps before asking the server: first an
        // empty name, then no hall chosen on the left.
        game.Do("send three");
        Assert.True(game.InScene("Sc0042"));
        game.Do("send onSeach");
        Assert.Equal("包房名不能为空！请输入您要搜索的房间号", Game.Text("outInfo"));
        game.Do("send closeWindow", "type InputSeach 99999", "send onSeach");
        Assert.Equal("请选择左边的大厅！", Game.Text("outInfo"));
        // Choosing a hall with onThree lets the same number reach the server, which reports the
        // miss in OutWindow.
        game.Do("send closeWindow", "send onThree", "send onSeach", "wait 1");
        Assert.True(Active("OutWindow") && Active("Button_OK"));
        Assert.Equal("房间99999不存在", Game.Text("outInfo"));
        // None of the failed searches left alice seated anywhere.
        Assert.Null(Player(game, "alice").Desk);
    }

    [Fact]
    public void RoomSearchFromTheLobbyShowsAServerErrorOnce()
    {
        using var game = new Game("Sc0002");
        game.Login("alice", "pw");
        // Counts calls to the replaced route so the test can check the client does not ask again.
        int asked = 0;
        // Swaps the searchRoom handler for one that always answers code 500 with a message, under
        // the server lock.
        lock (game.Server.Lock) game.Server.Routes["area.playerHandler.searchRoom"] = (s, b) => { asked++; return new JsonObject { ["code"] = 500, ["info"] = "服务器繁忙" }; };
        game.Do("send five", "wait 0.5", "send searchRoom", "type Input_room 12345", "send submitRoom", "wait 1");
        Assert.True(Active("outWindow") && Active("outWindow/Button_OK"));
        Assert.Equal("服务器繁忙", Game.Text("message_logger"));
        // The loading panel is hidden once the error arrives.
        Assert.False(Active("Panel_Loading"));
        // Four more seconds with no further call show the error is not retried.
        game.Do("wait 4");
        Assert.Equal(1, asked);
    }

    [Fact]
    public void HallListShowsTheHallsAndEntersEachOne()
    {
        using var game = new Game("Sc0002");
        game.Login("alice", "pw");
        var alice = Player(game, "alice");
        // A bare session for lisi lets the test call server routes as that player without a second
        // client.
        var lisi = new GameServer.Session { Player = Player(game, "lisi") };
        // Seats lisi at a hall-5, model-2 desk so the hall list has one player to show.
        lock (game.Server.Lock) game.Server.Routes["area.playerHandler.entryDesk"](lisi, new JsonObject { ["hallId"] = 5, ["model"] = 2, ["deskNum"] = "00000" });
        game.Do("send one");
        Assert.True(game.InScene("Sc0041"));
        // Waits for the last multiplier label to be filled, which marks the hall data as loaded.
        game.RunUntil(() => Game.Text("beishu6") != "", 3);
        // Label itme{i} counts players in hall i + 3, so itme2 is hall 5, where lisi sits; every
        // other hall shows 0.
        for (int i = 1; i <= 6; i++)
            Assert.Equal(i == 2 ? "1" : "0", Game.Text($"itme{i}/Label"));
        Assert.Equal(("5倍积分", "50倍积分"), (Game.Text("beishu3"), Game.Text("beishu6")));
        Assert.False(Active("beishu1"));
        game.Do("send onBack");
        Assert.True(game.InScene("Sc0003"));
        // Button buttons[i] enters hall i + 4: from buildingSquare for hall 4 to finestTower for
        // hall 9.
        var buttons = new[] { "buildingSquare", "guizhouLingshan", "qingYan", "honfengLake", "wenchangge", "finestTower" };
        for (int i = 0; i < 6; i++)
        {
            Application.LoadLevel("Sc0041");
            Assert.True(game.InScene("Sc0041"));
            game.Do("send " + buttons[i]);
            Assert.True(game.InScene("Sc0005"), buttons[i]);
            Assert.Equal((i + 4, 2), (alice.Desk.Hall, alice.Desk.Model));
            Assert.Equal(2, MainPanel.model);
            // Unseating alice on the server before the next pass makes each button enter a fresh
            // desk.
            lock (game.Server.Lock) alice.Desk.Unseat(alice);
        }
        // Leaving the table with the exit confirmation returns to the hall list it was entered
        // from, and escape then goes back to the lobby.
        game.Do("send ExitButton", "send Shi");
        Assert.True(game.InScene("Sc0041"));
        game.Do("key escape");
        Assert.True(game.InScene("Sc0003"));
    }

    [Fact]
    public void PrivateRoomsOpenARoomThatComesBackNextTimeAndListTheRecords()
    {
        using var game = new Game("Sc0002");
        game.Login("zhangsan", "123456");
        game.Do("send three");
        Assert.True(game.InScene("Sc0042"));
        // The wait lets the screen load before onTwo picks the hall whose name appears in daTing.
        game.Do("wait 0.5", "send onTwo");
        Assert.Equal("红枫湖", Game.Text("daTing"));
        game.Do("send onOpen", "wait 1");
        var room = game.Server.State.Desks.Single(d => d.Model == 3);
        Assert.Equal("开房成功，房间号：" + room.Num, Game.Text("outInfo"));
        // The room number and hall id 7 are saved in PlayerPrefs, so the screen can offer the room
        // again later.
        Assert.Equal((room.Num, 7), (PlayerPrefs.GetString("roomNum"), PlayerPrefs.GetInt("roomId")));
        lock (game.Server.Lock)   // a server slower than the 2-second poll
        {
            game.Do("send closeWindow", "send onOpenRecord");
            Assert.True(game.InScene("Sc0421"));
            // The condition is never true, so the client keeps running for 4.5 seconds while the
            // server is locked, across at least two of its polls.
            game.RunUntil(() => false, 4.5);
        }
        // Once the lock is released, the record list fills from the server's seeded record.
        Assert.True(game.RunUntil(() => Game.Text("record0/Label") == "1、从05月20日12:34至05月20日14:34", 3));
        game.RunUntil(() => false, 0.5);
        // After another half second the list still has one row, so the polls made during the stall
        // did not add duplicate rows.
        Assert.Equal(1, GameObject.Find("Records").transform.childCount);
        game.Do("send onBack");
        Assert.True(game.InScene("Sc0042"));
        Assert.True(game.RunUntil(() => Game.Text("daTing") == "红枫湖", 3));
        // On returning, the search box is prefilled with the saved room number.
        Assert.Equal(room.Num, GameObject.Find("InputSeach").GetComponent<UIInput>().text);
        game.Do("send onSeach", "wait 1");
        Assert.Equal("找到房间" + room.Num + "，是否进入？", Game.Text("outInfo"));
        game.Do("send enter");
        Assert.True(game.InScene("Sc0005"));
        Assert.Same(room, Player(game, "zhangsan").Desk);
        Assert.Equal(3, MainPanel.model);
        // Left by its last human, the room closes and its record is listed.
        game.Do("send ExitButton", "send Shi");
        Assert.True(game.InScene("Sc0003"));
        // The closed room is removed from the server's desks.
        Assert.DoesNotContain(room, game.Server.State.Desks);
        game.Do("send three");
        Assert.True(game.InScene("Sc0042"));
        game.Do("send onOpenRecord");
        Assert.True(game.InScene("Sc0421"));
        // The new record, second in the list, starts with today's date in the label's
        // month-and-day form.
        Assert.True(game.RunUntil(() => Game.Text("record1/Label").StartsWith("2、从" + DateTime.Now.ToString("MM月dd日")), 3));
    }

    [Fact]
    public void AFriendEntersAPrivateRoomWhereAHandIsOnAndIsDealtIntoIt()
    {
        using var game = new Game("Sc0002");
        game.Login("alice", "pw");
        var host = new GameServer.Session { Player = Player(game, "lisi") };
        string num;
        lock (game.Server.Lock)
        {
            game.Server.State.Random = new System.Random(5); // a deal no robot wins before the friend's seat discards
            // Lisi opens a room in hall 7 through the server route, and the returned deskNum is
            // the number alice will search for.
            num = game.Server.Routes["area.playerHandler.openRoom"](host, new JsonObject { ["hallId"] = 7 })["deskNum"].ToString();
            game.Server.Routes["area.playerHandler.entryDesk"](host, new JsonObject { ["hallId"] = 7, ["model"] = 3, ["deskNum"] = num });
            // Marking the host ready starts the hand with the three robots, which the Playing
            // phase check below confirms.
            game.Server.Routes["area.playerHandler.readyOK"](host, new JsonObject());
        }
        var room = Player(game, "lisi").Desk;
        Assert.Equal(GameServer.Phase.Playing, room.Phase);
        // Desk.Delay is static, so shortening it speeds every desk's turns for the rest of this
        // process.
        GameServer.Desk.Delay = TimeSpan.FromMilliseconds(200);
        // Moving DealServed back by BankerDelay makes the banker's wait already over, so play
        // starts at once.
        room.DealServed = DateTime.UtcNow - GameServer.Desk.BankerDelay;
        // The friend will take the first seat that is not human, which is a robot's.
        int lisi = room.SeatOf(Player(game, "lisi")), seat = Array.FindIndex(room.Seats, t => !t.Human);
        // the hand goes on (the host discarding or passing) until the robot in the seat the friend takes has discarded
        Assert.True(game.RunUntil(() =>
        {
            lock (game.Server.Lock)
            {
                // Prompt gives the seat due to act and the actions it may take.
                var (at, acts, _) = room.Prompt();
                // Only the host's turns are played here: action 2 when it is offered, otherwise 8,
                // always with the highest tile in the hand.
                if (at == lisi) room.Act(at, acts.Contains(2) ? 2 : 8, room.Seats[at].Hand.Max());
                // Each poll moves the hand on one step, and the loop stops once the friend's
                // future seat has a recorded action 2.
                room.Advance();
                return room.Moves.Any(m => m.Actor == seat && m.Action == 2);
            }
        }, 60));
        game.Do("send three");
        Assert.True(game.InScene("Sc0042"));
        // Alice chooses the same hall (onTwo), searches the room number, and confirms entering.
        game.Do("wait 0.5", "send onTwo", "type InputSeach " + num, "send onSeach", "wait 1", "send enter");
        Assert.True(game.InScene("Sc0005"));
        // Alice replaces the robot in the seat it held.
        Assert.Equal(seat, room.SeatOf(Player(game, "alice")));
        // shown the seat's own tiles (the snapshot), not the deal replayed from action 0
        Assert.True(game.RunUntil(() =>
        {
            lock (game.Server.Lock)
                return Lantatix.Sc0005.SceneSet.isdaMj && Lantatix.Sc0005.PlayerCard.stand.Cast<int>().Order().SequenceEqual(room.Seats[seat].Hand.Order());
        }));
        // Only the host and alice are human; the other two seats are still robots.
        Assert.Equal(2, room.Seats.Count(s => s.Human));
    }
}
