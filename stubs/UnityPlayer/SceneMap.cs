// Unity player stand-in: the scene map. No scene files exist, so this is what each scene holds:
// the game's scripts, on the object the code names for them or else on a root object named
// after the scene, plus only those inspector values that a script's own condition waits for.
using UnityEngine;
using Lantatix.Sc0001;
using Lantatix.Sc0002;
using Lantatix.Sc0003;
using Lantatix.Sc0004;
using Lantatix.Sc0005;
using Lantatix.Sc0006;
using Lantatix.Sc0007;
using Lantatix.Sc0008;
using Lantatix.Sc0009;
using Lantatix.Sc0031;
using Lantatix.Sc0032;
using Lantatix.Sc0033;
using Lantatix.Sc0034;
using Lantatix.Sc0036;
using Lantatix.Sc0037;
using Lantatix.Sc0038;
using Lantatix.Sc0039;
using Lantatix.Sc00041;
using Lantatix.Sc0042;
using Lantatix.Sc0043;
using Lantatix.Sc0091;
using Lantatix.Sc0092;
using Lantatix.Sc0093;
using Lantatix.Sc0094;
using Lantatix.Sc0361;
using Lantatix.Sc0421;

namespace UnityPlayer;

public record Entry(string Object, Type Script, Action<Component> Inspector = null);

public static class SceneMap
{
    static Entry On(string obj, Type script, Action<Component> inspector = null) => new(obj, script, inspector);

    /// <summary>Scripts whose row buttons send their messages to "Camera" live on it.</summary>
    public static readonly Dictionary<string, List<Entry>> Scenes = new()
    {
        ["Sc0001"] = new() { On("Sc0001", typeof(Logo)) },
        ["Sc0002"] = new()
        {
            // The music object "Audio" that the lobby and the table look up; AudioStr's `audio` is its own source.
            On("Audio", typeof(AudioStr), c => ((AudioStr)c).audio = c.GetComponent<AudioSource>()),
            On("Sc0002", typeof(Lantatix.Sc0002.Sc0002)),
        },
        ["Sc0003"] = new() { On("Sc0003", typeof(MainPanel)), On("PanelGg", typeof(PanelStretchMy)) },
        ["Sc0004"] = new() { On("Sc0004", typeof(OnLine)) },
        // The own hand's fourteen tile slots carry CardClick (slot 1 is the drawn tile, "player1").
        ["Sc0005"] = Enumerable.Range(1, 14).Select(i => On("playerstand/player" + i, typeof(CardClick))).Concat(new List<Entry>
        {
            // The avatars' slide-in ends at the table seats (the own one at x -265, as CardShow places it),
            // which PlayerCard waits for (x <= -260); the bean panel's tween ends at y 85, where
            // GameOver places its labels.
            On("Sc0005", typeof(WindowShows), _ =>
            {
                GameObject.Find("playeruser").GetComponent<TweenPosition>().to = new Vector3(-265f, -90f, 0);
                GameObject.Find("UserJadouz").GetComponent<TweenPosition>().to = new Vector3(0, 85f, 0);
            }),
            On("Sc0005", typeof(SceneSet)), On("Sc0005", typeof(PlayerCard)),
            On("Sc0005", typeof(CardShow)), On("Sc0005", typeof(BiaoQDuihua)), On("Sc0005", typeof(Reconnection)),
            On("Sc0005", typeof(AutoCard)),
        }).ToList(),
        ["Sc0006"] = new()
        {
            // Each tab's grid sits in its list panel, so a hidden tab's rows are not found by name;
            // the confirm button, whose function the script sets, sends it to "Camera".
            On("Camera", typeof(IniFriendData), c =>
            {
                for (int i = 1; i <= 3; i++) GameObject.Find("PanelList" + i + "/GoGrid" + i);
                GameObject.Find("ButtonSure").GetComponent<UIButtonMessage>().target = c.gameObject;
            }),
            On("Sc0006", typeof(WindowManer)),
        },
        ["Sc0007"] = new() { On("Camera", typeof(StarManList)) },
        ["Sc0008"] = new() { On("Camera", typeof(WaringHint)) },
        ["Sc0009"] = new() { On("Sc0009", typeof(Sc0009)) },
        ["Sc0031"] = new() { On("Camera", typeof(GetZhanData)) },
        ["Sc0032"] = new() { On("Sc0032", typeof(RankItemGuo)) },
        ["Sc0033"] = new() { On("Sc0033", typeof(MallExchange)) },
        ["Sc0034"] = new() { On("Sc0034", typeof(Sc0034)) },
        ["Sc0036"] = new() { On("Sc0036", typeof(OnlineMall)) },
        ["Sc0037"] = new() { On("Camera", typeof(TaskList)) },
        ["Sc0038"] = new() { On("Camera", typeof(GloryList)) },
        // The bag's eight item slots, placed under PropGrid in the scene file, which MyPackageList fills.
        ["Sc0039"] = new() { On("Sc0039", typeof(MyPackageList), _ => { for (int i = 1; i <= 8; i++) GameObject.Find("PropGrid/Prop" + i); }) },
        ["Sc0041"] = new() { On("Sc0041", typeof(Sc0041)) },
        ["Sc0042"] = new() { On("Sc0042", typeof(Sc0042)) },
        // Each tab's buttons send to the tab's own script (HuoDong1 and 3 both have ShuoMing/Close,
        // HuoDong2 and 4 both Bisai/Guize). The three lotteries find the same "Zhen"/"shi"/"shi2"/
        // "fou", so the lottery tab holds one of them: the lobby's way in chooses it, onDraw
        // (drawType 1) the draw, onRotaryTable or a lottery message the wheel, four the reel.
        ["Sc0043"] = new()
        {
            On("Sc0043", typeof(InitWindows)), On("Sc0043", typeof(MenuButton)), On("Content/Content1", typeof(HuoDong1)),
            On("Content/Content2", typeof(HuoDong2)), On("Content/Content3", typeof(HuoDong3)), On("Content/Content4", typeof(HuoDong4)),
            On("Content/Content4/ChouJiang", typeof(ChouJiang), c =>
            {
                c.gameObject.SetActive(MainPanel.isChouj && ChouJiang.drawType == 1);
                // The six highlight sprites' numeric names (UpdateChouj parses them): "3" is plain.
                if (c.gameObject.activeSelf)
                    foreach (var s in GameObject.Find("CjContent").GetComponentsInChildren<UISprite>()) s.spriteName = "3";
            }),
            On("Content/Content4/PlateRevolve", typeof(PlateRevolve), c => c.gameObject.SetActive(MainPanel.isChouj && ChouJiang.drawType != 1)),
            On("Content/Content4/ChouJiangRMB", typeof(ChouJiangRMB), c => c.gameObject.SetActive(!MainPanel.isChouj)),
        },
        ["Sc0091"] = new() { On("Sc0091", typeof(Sc0091)) },
        ["Sc0092"] = new() { On("Sc0092", typeof(Sc0092)) },
        ["Sc0093"] = new() { On("Sc0093", typeof(Sc0093)) },
        ["Sc0094"] = new() { On("Sc0094", typeof(Sc0094)) },
        ["Sc0361"] = new() { On("Sc0361", typeof(Recharge)) },
        ["Sc0421"] = new() { On("Sc0421", typeof(Sc0421)) },
    };

    /// <summary>Prefabs whose layout a script relies on (Resources.Prefabs).</summary>
    public static readonly Dictionary<string, (string Child, Type[] Components)[]> Prefabs = new()
    {
        // The table's chat phrase and emote items: the picker's script, with the label or sprite it fills.
        ["Sc0005/duih"] = new[] { ("", new[] { typeof(ItemButtonDh) }), ("Label", new[] { typeof(UILabel) }) },
        ["Sc0005/imag"] = new[] { ("", new[] { typeof(ItemButttonBq) }), ("Sprite", new[] { typeof(UISprite) }) },
        // A task row: its state icon (UISprite [1], after the row's own) is the claim button's sprite,
        // which OnGetPrize reads.
        ["Sc0037/TaskItem"] = new[] { ("", new[] { typeof(UISprite) }), ("Button", new[] { typeof(UIButton), typeof(UISprite) }) },
        // A gift item is itself the button holding its count label, which OnSureSendGift reads.
        ["Sc0006/PutItem"] = new[] { ("", new[] { typeof(UIButton) }) },
    };
}
