// Unity player stand-in (not Unity): the host's part. It loads the first scene, builds each scene
// from the scene map, runs frames at about 30 a second and takes typed commands, one a line:
// send METHOD [OBJECT], click OBJECT, type OBJECT TEXT, key escape, wait SECONDS, show, quit.
using System.Collections.Concurrent;
using System.Reflection;
using UnityEngine;

namespace UnityPlayer;

public class Player
{
    public const float FrameSeconds = 1f / 30;
    public readonly ConcurrentQueue<string> Commands = new();
    public bool InputEnded;
    public static Action<string> Output = Console.WriteLine;
    double waitUntil;

    /// <summary>Sets the engine up to build scenes from the map and loads the first scene.</summary>
    public Player(string firstScene = "Sc0001")
    {
        Engine.SceneBuilder = Build;
        Resources.Prefabs = SceneMap.Prefabs;
        Engine.LevelLoaded = name => Output("scene " + name);
        Engine.LoadFirst(firstScene);
    }

    /// <summary>Adds the scene's scripts to their objects, with their inspector values.</summary>
    static void Build(string scene)
    {
        if (!SceneMap.Scenes.TryGetValue(scene, out var entries)) return;
        foreach (var e in entries)
            GameObject.Find(e.Object).AddComponent(e.Script, c => { e.Inspector?.Invoke(c); FillFields(c); });
    }

    /// <summary>Null public GameObject and component fields get the placeholder of the field's name.</summary>
    static void FillFields(Component script)
    {
        foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(script) != null) continue;
            if (f.FieldType == typeof(GameObject)) f.SetValue(script, GameObject.Find(f.Name));
            else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                f.SetValue(script, GameObject.Find(f.Name).GetComponent(f.FieldType));
        }
    }

    /// <summary>Runs frames (and the typed commands that are due) until the time is up.</summary>
    public void Run(double seconds)
    {
        var end = Time.realtimeSinceStartup + seconds;
        while (Time.realtimeSinceStartup < end && !Engine.QuitRequested) Step();
    }

    /// <summary>Runs until input has ended and every command is done, or the game quits.</summary>
    public void RunToEnd()
    {
        while (!Engine.QuitRequested && !(InputEnded && Commands.IsEmpty && Time.realtimeSinceStartup >= waitUntil)) Step();
    }

    void Step()
    {
        var start = Time.realtimeSinceStartup;
        Engine.Frame();
        while (Time.realtimeSinceStartup >= waitUntil && !Engine.QuitRequested && Commands.TryDequeue(out var line)) Do(line);
        var rest = FrameSeconds - (Time.realtimeSinceStartup - start);
        if (rest > 0) Thread.Sleep(TimeSpan.FromSeconds(rest));
    }

    /// <summary>Carries out one typed command.</summary>
    public void Do(string line)
    {
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        lock (Engine.Sync)
            switch (words[0])
            {
                case "send":
                    var arg = words.Length > 2 ? GameObject.Find(words[2]) : null;
                    foreach (var s in Engine.Scripts.Where(s => s.gameObject.activeInHierarchy))
                        Engine.Call(s, words[1], arg, arg is not null);
                    break;
                case "click":
                    GameObject.Find(words[1]).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    break;
                case "type":
                    GameObject.Find(words[1]).GetComponent<UIInput>().text = words.Length > 2 ? words[2] : "";
                    break;
                case "key":
                    if (words.Length > 1 && words[1] == "escape") Input.Press(KeyCode.Escape);
                    break;
                case "wait":
                    waitUntil = Time.realtimeSinceStartup + double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "show":
                    Output(Show());
                    break;
                case "quit":
                    Engine.QuitRequested = true;
                    break;
                default:
                    Output("unknown command: " + line);
                    break;
            }
        lock (Engine.Sync) Engine.FlushDestroys();
    }

    /// <summary>Each active object's path with its label text, sprite name or input text, where set.</summary>
    public static string Show()
    {
        var lines = new List<string>();
        foreach (var o in Engine.AllObjects.Where(o => o.activeInHierarchy))
        {
            var parts = new List<string>();
            foreach (var c in o.GetComponents<Component>())
            {
                if (c is UIInput i && !string.IsNullOrEmpty(i.text)) parts.Add("input \"" + i.text + "\"");
                else if (c is UILabel l && !string.IsNullOrEmpty(l.text)) parts.Add("\"" + l.text + "\"");
                else if (c is UISprite sp && !string.IsNullOrEmpty(sp.spriteName)) parts.Add("sprite " + sp.spriteName);
            }
            if (parts.Count > 0) lines.Add(Path(o.transform) + ": " + string.Join(", ", parts));
        }
        return string.Join("\n", lines);
    }

    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
}
