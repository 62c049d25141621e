/*
 * Covers the splash scene Sc0001 and the login scene Sc0002. The splash tests set the imageCodeUrl
 * PlayerPrefs key to a local folder as a file URI, load the splash, and check which pictures and
 * codes end up in persistentDataPath and PlayerPrefs. Two of them also set the version key to 10.
 * The login tests check what a successful sign-in saves, and that a wrong or empty entry keeps the
 * player on Sc0002 with a message.
 */
using Lantatix.Utils;
using UnityEngine;
using Xunit;

namespace Lantatix.Tests;

/// <summary>The start: the splash screen with and without the ad service, and signing in.</summary>
public class StartTests
{
    /// <summary>
    /// Climbs five levels from the build output to the folder holding picture.jpg, share.jpg,
    /// ImageCode.txt and ShareCode.txt.
    /// </summary>
    static readonly string AdFolder = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/AdServer"));

    [Fact]
    public void SplashStoresTheAdsAndGoesOnToLogin()
    {
        using var game = new Game("Sc0004");
        PlayerPrefs.SetString("imageCodeUrl", new Uri(AdFolder).AbsoluteUri);
        // The splash is loaded only after the URL is stored, so it reads the new value.
        Application.LoadLevel("Sc0001");
        Assert.True(game.InScene("Sc0002"));
        Assert.Equal(File.ReadAllBytes(AdFolder + "/picture.jpg"), File.ReadAllBytes(Application.persistentDataPath + "/picture.jpg"));
        Assert.Equal(File.ReadAllBytes(AdFolder + "/share.jpg"), File.ReadAllBytes(Application.persistentDataPath + "/share.jpg"));
        // The share code is kept as the integer parsed from the served text file.
        Assert.Equal(int.Parse(File.ReadAllText(AdFolder + "/ShareCode.txt")), PlayerPrefs.GetInt("ShareCode"));
    }

    [Fact]
    public void SplashKeepsNoFailedPictureAndFetchesItNextTime()
    {
        using var game = new Game("Sc0004");
        // This folder holds only the two code files, so both picture downloads fail.
        var ads = Path.Combine(Game.DataDir, "ads");
        Directory.CreateDirectory(ads);
        foreach (var code in new[] { "ImageCode.txt", "ShareCode.txt" }) File.Copy(Path.Combine(AdFolder, code), Path.Combine(ads, code));
        PlayerPrefs.SetString("imageCodeUrl", new Uri(ads).AbsoluteUri);
        PlayerPrefs.SetInt("version", 10);
        Application.LoadLevel("Sc0001");
        Assert.True(game.InScene("Sc0002"));
        Assert.False(File.Exists(Application.persistentDataPath + "/picture.jpg") || File.Exists(Application.persistentDataPath + "/share.jpg"));
        // After a failed download both codes stay 0, so the next run does not treat the pictures
        // as current and fetches them again.
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("imageCode"), PlayerPrefs.GetInt("ShareCode")));
        foreach (var picture in new[] { "picture.jpg", "share.jpg" }) File.Copy(Path.Combine(AdFolder, picture), Path.Combine(ads, picture));
        Application.LoadLevel("Sc0001");
        // On the second run the pictures now exist, so the splash downloads them before going on
        // to login.
        Assert.True(game.InScene("Sc0001") && game.InScene("Sc0002"));
        Assert.Equal(File.ReadAllBytes(AdFolder + "/picture.jpg"), File.ReadAllBytes(Application.persistentDataPath + "/picture.jpg"));
        Assert.Equal(File.ReadAllBytes(AdFolder + "/share.jpg"), File.ReadAllBytes(Application.persistentDataPath + "/share.jpg"));
    }

    [Fact]
    public void SplashWithNoAdServiceGoesOnAfterEightSeconds()
    {
        using var game = new Game("Sc0004");
        PlayerPrefs.SetInt("version", 10);
        Application.LoadLevel("Sc0001");
        game.InScene("Sc0001");
        var start = DateTime.Now;
        Assert.True(game.RunUntil(() => Application.loadedLevelName == "Sc0002", 20));
        // With no ad URL the splash waits about eight seconds; the range from 7.5 to 15 allows for
        // timing slack.
        Assert.InRange((DateTime.Now - start).TotalSeconds, 7.5, 15);
        game.RunUntil(() => false, 0.5);
        var music = GameObject.Find("Audio");
        Application.LoadLevel("Sc0004");
        Assert.True(game.InScene("Sc0004"));
        // The music object survives scene loads: after loading Sc0004 the same instance is found.
        Assert.Same(music, GameObject.Find("Audio"));
    }

    [Fact]
    public void NewPlayerSignsInAndReachesTheLobby()
    {
        using var game = new Game("Sc0002");
        game.Login("newcomer", "secret");
        Assert.Equal("newcomer", AppData.username);
        Assert.True(AppData.playerId > 0);
        // A new account starts with 50000 beans.
        Assert.Equal(50000, AppData.douNum);
        Assert.Equal("secret", PlayerPrefs.GetString("password"));
        // Sign-in saves the password and the player in PlayerPrefs, and the player reads back
        // through the utility.
        Assert.Equal("newcomer", Lantatix.Utils.InitDataUtil.ReadData2PlayerPrefs().username);
    }

    [Fact]
    public void WrongPasswordShowsTheServersMessageAndStays()
    {
        using var game = new Game("Sc0002");
        game.Login("newcomer", "secret");
        // The login scene is reloaded to check that the saved username is filled in.
        Application.LoadLevel("Sc0002");
        Assert.True(game.InScene("Sc0002"));
        game.RunUntil(() => false, 1);
        Assert.Equal("newcomer", GameObject.Find("inputUsername").GetComponent<UIInput>().text);
        game.Do("type inputPassword wrong", "send onLogin", "wait 1");
        Assert.Equal("用户名或密码错误", Game.Text("labelInfo"));
        Assert.Equal("Sc0002", Application.loadedLevelName);
    }

    [Fact]
    public void EmptyUsernameIsRefusedBeforeSending()
    {
        using var game = new Game("Sc0002");
        // The test waits for the connection so that the refusal comes from the client's own check.
        game.RunUntil(() => PomeloClientUtils.isConnected, 5);
        game.Do("send onLogin", "wait 1");
        Assert.Equal("请输入用户名", Game.Text("labelInfo"));
        // No player with an empty name is created on the server.
        Assert.Null(game.Server.State.Players.FirstOrDefault(p => p.Username == ""));
    }
}
