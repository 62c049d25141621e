/*
 * Exercises the lobby (Sc0003) and the online screen (Sc0004) from a signed-in client: the polled
 * player data and reconnection, the notice popups, daily sign-in, the settings window, quitting
 * and the buttons that load other scenes. Most tests read the server's player records directly to
 * check what each client action stored. The sign-in tests move a player's last sign date back
 * instead of changing the clock.
 */
using Lantatix.Sc0003;
using Lantatix.Utils;
using UnityEngine;
using Xunit;

namespace Lantatix.Tests;

/// <summary>The lobby (Sc0003) and the online screen (Sc0004): start, popups, sign-in, settings, quit, navigation.</summary>
public class LobbyTests
{
    /// <summary>
    /// Reads activeSelf, the object's own flag, not whether its parents are active.
    /// </summary>
    static bool Active(string path) => GameObject.Find(path).activeSelf;
    /// <summary>
    /// First throws when no such username exists, so it only finds seeded or already registered
    /// players.
    /// </summary>
    static GameServer.Player Player(Game game, string username) => game.Server.State.Players.First(p => p.Username == username);
    /// <summary>
    /// Gives the date the given number of days before today, in the same yyyy-MM-dd form as the
    /// sign-in fields.
    /// </summary>
    static string Yesterday(int days = 1) => DateTime.Today.AddDays(-days).ToString("yyyy-MM-dd");

    [Fact]
    public void LobbyPollsThePlayerAndReconnectsWhenTheHeartbeatStops()
    {
        using var game = new Game("Sc0002");
        game.Login("alice", "pw");
        Assert.Equal("alice", Game.Text("nickname"));
        // A newly registered player starts with 50000 beans.
        Assert.Equal("50000", Game.Text("Label_Beans"));
        Assert.Equal("head1", GameObject.Find("MyHead").GetComponent<UISprite>().spriteName);
        Assert.Equal("当前在线人数:  1", Game.Text("Label_num"));
        Assert.Equal(game.Server.State.Notice, Game.Text("Label_gg"));
        // The current client is kept so the test can tell a reconnection from the same connection.
        var client = PomeloClientUtils.pclient;
        Player(game, "alice").DouNum = 12345;
        // Changing beans on the server only reaches the label through the lobby's polling, hence
        // the wait of up to 16 seconds on the same client.
        Assert.True(game.RunUntil(() => Game.Text("Label_Beans") == "12345", 16));
        Assert.Same(client, PomeloClientUtils.pclient);
        // Disposing the client stops its heartbeat, and within 12 seconds a new client must be
        // created and poll the new value.
        client.Dispose();
        Player(game, "alice").DouNum = 23456;
        Assert.True(game.RunUntil(() => Game.Text("Label_Beans") == "23456", 12));
        Assert.NotSame(client, PomeloClientUtils.pclient);
    }

    [Fact]
    public void NoticePopupsOpenOneAfterTheOtherAndLeadWhereTheyLink()
    {
        using var game = new Game("Sc0002");
        AppData.matchSing = false;
        game.Login("alice", "pw");
        var notices = game.Server.State.OutNotices;
        Assert.True(Active("MatchSign"));
        // The notice of type 2 is shown first.
        Assert.Equal(notices.First(n => n.Type == 2).Content, Game.Text("NoticeInfo"));
        game.Do("send tempJion");
        Assert.True(Active("MatchSign"));
        // Pressing tempJion on the first notice opens the type-3 notice next, with its own
        // left-button text.
        Assert.Equal(notices.First(n => n.Type == 3).Content, Game.Text("NoticeInfo"));
        Assert.Equal(notices.First(n => n.Type == 3).LeftButtonText, Game.Text("Button_quick/Label"));
        game.Do("send tempJion");
        // The second press closes the popup, and its link leaves the client in the lobby.
        Assert.False(Active("MatchSign"));
        Assert.Equal("Sc0003", Application.loadedLevelName);
    }

    [Fact]
    public void QuickTrialPlayerIsAskedToRegisterAndGoesBackToSignIn()
    {
        using var game = new Game("Sc0002");
        AppData.matchSing = false;
        // Waits for the connection so the quick-trial request has a client to go through.
        game.RunUntil(() => PomeloClientUtils.isConnected, 5);
        game.Do("send onQuick");
        Assert.True(game.InScene("Sc0003"));
        // For a quick-trial account, the popup button changes to "立即注册", a prompt to register.
        Assert.True(game.RunUntil(() => Game.Text("Button_quick/Label") == "立即注册", 5));
        Assert.True(Active("MatchSign"));
        game.Do("send quickJion");
        Assert.True(game.InScene("Sc0002"));
        // Back at sign-in, the username box is empty rather than holding the trial account.
        Assert.Equal("", GameObject.Find("inputUsername").GetComponent<UIInput>().text);
    }

    [Fact]
    public void DailySignInCountsTheDaysInTheSignWindow()
    {
        using var game = new Game("Sc0002");
        var lisi = Player(game, "lisi");
        (lisi.LastSign, lisi.ContSignTimes, lisi.TotalSignTimes) = (Yesterday(), 3, 10);
        // The last sign-in was yesterday with a three-day streak and ten in total, so signing in
        // at login makes them 4 and 11.
        game.Login("lisi", "123456");
        Assert.Equal((4, 11), (lisi.ContSignTimes, lisi.TotalSignTimes));
        game.Do("send onQiandao", "wait 0.5");
        Assert.True(Active("Panel_signWindow"));
        Assert.Equal("今日已签到，已连续签到4天", Game.Text("signMessage"));
        // Day four is marked as signed, and day five still shows its unsigned sprite.
        Assert.Equal("kongwang", GameObject.Find("sign4/wang").GetComponent<UISprite>().spriteName);
        Assert.Equal("fifthDarg", GameObject.Find("sign5/day").GetComponent<UISprite>().spriteName);
        // The sign button is hidden once today is signed.
        Assert.False(Active("Button_sign"));
        game.Do("send onQiandaoBack");
        Assert.False(Active("Panel_signWindow"));
        // Moving the last sign date back a day stands for the next day without changing the clock.
        lisi.LastSign = Yesterday();   // the next day
        game.Do("send onDaka", "wait 0.5", "send onQiandao", "wait 0.5");
        Assert.Equal((5, 12), (lisi.ContSignTimes, lisi.TotalSignTimes));
        // AppData.signScore holds 50 after this fifth consecutive sign-in.
        Assert.Equal(50, AppData.signScore);
        Assert.Equal("kongwang", GameObject.Find("sign5/wang").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void SignInCountRestartsAfterAMissedDayAndCountsOnceADay()
    {
        using var game = new Game("Sc0002");
        var lisi = Player(game, "lisi");
        (lisi.LastSign, lisi.ContSignTimes, lisi.TotalSignTimes) = (Yesterday(2), 5, 10);
        // The last sign-in was two days ago, so the day's sign-in restarts the streak at 1 and
        // only the total grows.
        game.Login("lisi", "123456");
        // Login and the sign button both run on the same day, yet the total rises by one, from 10
        // to 11.
        game.Do("send onDaka", "wait 0.5", "send onQiandao", "wait 0.5");
        Assert.Equal((1, 11), (lisi.ContSignTimes, lisi.TotalSignTimes));
        Assert.Equal("今日已签到，已连续签到1天", Game.Text("signMessage"));
        Assert.Equal("kongwang", GameObject.Find("sign1/wang").GetComponent<UISprite>().spriteName);
        Assert.Equal("secondDrag", GameObject.Find("sign2/day").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void SettingsChangeNicknameAndPasswordAndTheSound()
    {
        using var game = new Game("Sc0002");
        game.Login("alice", "pw");
        game.Do("send onSetting");
        Assert.True(Active("SetWindow"));
        Assert.Equal("alice", Game.Text("Input_username"));
        game.Do("type Input_nickname 小白", "type Input_password pw2", "type Input_agiePW pw2");
        // Slider values are set directly, and the wait gives the settings window a frame to apply
        // them.
        GameObject.Find("Slider_music").GetComponent<UISlider>().sliderValue = 0.3f;
        GameObject.Find("Slider_sound").GetComponent<UISlider>().sliderValue = 0.6f;
        game.Do("wait 0.2");
        // The music volume takes effect before the form is submitted.
        Assert.Equal(0.3f, GameObject.Find("Audio").GetComponent<AudioSource>().volume);
        game.Do("send onSetSubmin", "wait 1");
        Assert.False(Active("SetWindow"));
        Assert.Equal(("小白", "pw2"), (Player(game, "alice").Nickname, Player(game, "alice").Password));
        Assert.Equal("小白", Game.Text("nickname"));
        // Submitting saves the new password, the two volumes and the nickname.
        Assert.Equal("pw2", PlayerPrefs.GetString("password"));
        Assert.Equal((0.3f, 0.6f), (PlayerPrefs.GetFloat("musicValue"), PlayerPrefs.GetFloat("soundValue")));
        // Each mute button toggles its sound and stores 1 in PlayerPrefs while muted.
        game.Do("send onSetting", "send OnJingyinMusic", "send OnJingyinSound");
        Assert.True(GameObject.Find("Audio").GetComponent<AudioSource>().mute);
        Assert.True(Active("sp_music") && Active("sp_sound"));
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("music"), PlayerPrefs.GetInt("sound")));
        // Pressing the music button again unmutes and stores 0.
        game.Do("send OnJingyinMusic");
        Assert.False(GameObject.Find("Audio").GetComponent<AudioSource>().mute);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
    }

    [Fact]
    public void SettingsRefuseWhatTheCodeAndTheServerRefuse()
    {
        using var game = new Game("Sc0002");
        game.Login("alice", "pw");
        // Seven characters is over the six-character nickname limit.
        game.Do("send onSetting", "type Input_nickname 一二三四五六七", "send onSetSubmin");
        Assert.Equal("昵称不能超过6个字符", Game.Text("setMessage"));
        game.Do("type Input_nickname 小白", "type Input_agiePW other", "send onSetSubmin");
        Assert.Equal("两次输入的密码不一样", Game.Text("setMessage"));
        // The password is now empty while the confirmation is still "other", yet the
        // empty-password message wins, so that check comes before the match check.
        game.Do("type Input_password", "send onSetSubmin");
        Assert.Equal("密码不能为空", Game.Text("setMessage"));
        // With both the nickname and the password empty, the nickname message comes first.
        game.Do("type Input_nickname", "send onSetSubmin");
        Assert.Equal("昵称不能为空", Game.Text("setMessage"));
        // None of the refused forms reached the server.
        Assert.Equal(("alice", "pw"), (Player(game, "alice").Nickname, Player(game, "alice").Password));
        // A valid form whose nickname another player already holds passes the client checks; the
        // server then refuses it.
        game.Do("type Input_nickname 张三", "type Input_password pw", "type Input_agiePW pw", "send onSetSubmin", "wait 1");
        Assert.Equal("该昵称已被使用", Game.Text("setMessage"));
        // After the server refusal the window stays open, and the nickname is unchanged.
        Assert.True(Active("SetWindow"));
        Assert.Equal("alice", Player(game, "alice").Nickname);
    }

    [Fact]
    public void EscapeOpensTheQuitWindowWhichClosesOrQuits()
    {
        using var game = new Game("Sc0002");
        game.Login("alice", "pw");
        game.Do("key escape");
        Assert.True(Active("quitWindow"));
        // The quit window's third label reports the points signed in for today before asking to
        // quit.
        Assert.Equal("今日签到获得10积分\n确定退出游戏？", GameObject.Find("quitWindow").GetComponentsInChildren<UILabel>()[2].text);
        game.Do("send closeQuit");
        Assert.False(Active("quitWindow"));
        game.Do("key escape", "send onQuit");
        // Quitting only sets Engine.QuitRequested, so the test process keeps running.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void LobbyButtonsLoadTheirScreens()
    {
        using var game = new Game("Sc0002");
        game.Login("alice", "pw");
        var buttons = new[] {
            ("onFightResult", "Sc0031"), ("onHead", "Sc0031"), ("onGlory", "Sc0038"), ("onHelp", "Sc0034"), ("OnDuihuan", "Sc0033"),
            ("onChongzhi", "Sc0036"), ("onMall", "Sc0036"), ("onRanking", "Sc0032"), ("onTask", "Sc0037"), ("onStar", "Sc0007"),
            ("onPackage", "Sc0039"), ("getHnit", "Sc0008"), ("one", "Sc0041"), ("two", "Sc0009"), ("OnModelChange", "Sc0009"),
            ("three", "Sc0042"), ("onDraw", "Sc0043"), ("onRotaryTable", "Sc0043"), ("four", "Sc0043"), ("onFriend", "Sc0006") };
        // Each button starts from a freshly loaded lobby, and the method name is the assert
        // message, so a failure names the button.
        foreach (var (method, scene) in buttons)
        {
            Application.LoadLevel("Sc0003");
            Assert.True(game.InScene("Sc0003"));
            game.Do("send " + method);
            Assert.True(game.InScene(scene), method);
        }
    }

    [Fact]
    public void OnlineScreenAsksForTheHallAndGoesBack()
    {
        using var game = new Game("Sc0002");
        game.Login("alice", "pw");
        Application.LoadLevel("Sc0004");
        Assert.True(game.InScene("Sc0004"));
        // Counts the output lines already seen, so only lines printed after pressing enter are
        // searched.
        int seen = game.Output.Count;
        game.Do("send enter");
        // Output is locked while read, as the test does wherever it reads the list.
        Assert.True(game.RunUntil(() => { lock (game.Output) return game.Output.Skip(seen).Contains("{\"code\":200}"); }, 3));
        game.Do("send onBack");
        Assert.True(game.InScene("Sc0003"));
    }
}
