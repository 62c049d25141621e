/*
 * Exercises the helper classes directly: saving and reading the signed-in player through
 * PlayerPrefs, writing and reading line files under the data folder, and mapping LitJson data to
 * model lists. The first two tests open a Game so the helpers have fresh saved data and folders;
 * the JSON test needs none.
 */
using Lantatix.Model;
using Lantatix.Utils;
using LitJson;
using UnityEngine;
using Xunit;

namespace Lantatix.Tests;

/// <summary>The utilities offered to callers, on the engine stand-in's saved data and folders.</summary>
public class UtilsTests
{
    [Fact]
    public void SavedPlayerComesBackFromPlayerPrefs()
    {
        using var game = new Game("Sc0004");
        Assert.Null(InitDataUtil.ReadData2PlayerPrefs());
        InitDataUtil.WriteData2PlayerPrefs(JsonMapper.ToJson(new AppUser("zhang", "pw", "张三", 3, 1200)));
        // Reloading means the player read next comes from saved storage, not from memory.
        PlayerPrefs.Reload();
        var user = InitDataUtil.ReadData2PlayerPrefs();
        Assert.Equal(("zhang", "张三", 3, 1200), (user.username, user.nickname, user.roleId, user.douNum));
        // A reply with only an error code yields null instead of a user.
        Assert.Null(InitDataUtil.ReadUserInfo("{\"code\":500}"));
        Assert.Equal("li", InitDataUtil.ReadUserInfo("{\"username\":\"li\",\"douNum\":5}").username);
    }

    [Fact]
    public void LocalFilesAreCreatedAppendedAndLoaded()
    {
        using var game = new Game("Sc0004");
        Assert.Null(LocalFileUtil.LoadData("log.txt"));
        // The JsonData folder is created first; before that, LoadData found no file and returned
        // null.
        Directory.CreateDirectory(Application.dataPath + "/JsonData");
        LocalFileUtil.AppendData("log.txt", "one");
        LocalFileUtil.AppendData("log.txt", "two");
        Assert.Equal(new object[] { "one", "two" }, LocalFileUtil.LoadData("log.txt").ToArray());
        // CreateNewData replaces the file's lines instead of appending.
        LocalFileUtil.CreateNewData("log.txt", "three");
        Assert.Equal(new object[] { "three" }, LocalFileUtil.LoadData("log.txt").ToArray());
    }

    [Fact]
    public void JsonArraysMapToModelsAndOtherDataToNothing()
    {
        var list = JsonDataUtil.getArrayListData<Gife>(JsonMapper.ToObject("[{\"id\":2,\"cnt\":3},{\"id\":5,\"cnt\":1}]"));
        Assert.Equal(new[] { 2, 5 }, list.Cast<Gife>().Select(g => g.id));
        Assert.Equal(3, ((Gife)list[0]).cnt);
        // A JSON object instead of an array maps to an empty list.
        Assert.Empty(JsonDataUtil.getArrayListData<Gife>(JsonMapper.ToObject("{\"id\":2}")));
    }
}
