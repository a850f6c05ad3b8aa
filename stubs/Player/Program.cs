// Stand-in for the Unity player: builds the scenes from a table, runs the frame loop, and takes taps on stdin.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// The scene table: each scene is the file Scenes/&lt;name&gt;.scene beside the player, followed by its parts
    /// Scenes/&lt;name&gt;.&lt;part&gt;.scene, in the engine stand-in's SceneBuilder syntax (one line a root component or object,
    /// "Class.field = value" for inspector values). The boot scene comes first.
    /// </summary>
    public static string[] Scenes => new[] { "scene_boot" }.Concat(System.IO.Directory.GetFiles(SceneDir, "*.scene")
        .Select(f => System.IO.Path.GetFileName(f).Split('.')[0]).Where(n => n != "scene_boot").Distinct().OrderBy(n => n)).ToArray();
    static string SceneDir => System.IO.Path.Combine(AppContext.BaseDirectory, "Scenes");

    /// <summary>Inspector values that a scene file can't hold as text: "Class.field" -> value, added to every scene.</summary>
    public static Dictionary<string, string> Inspector => new Dictionary<string, string>
    {
        ["SGUNet.buildVersion"] = Application.version,
        ["SGUNet.backupHost"] = Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "127.0.0.1",
        ["SGUNet.backupPort"] = Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "9000",
        ["TutorialController.isSkipTutorial"] = (!PlayTutorial).ToString(),
    };

    /// <summary>
    /// The tutorial on (the game's scene has TutorialController.isSkipTutorial off): the player turns it on
    /// (UNITY_SKIP_TUTORIAL=1 keeps it off); a test that starts the scenes without Main turns it on itself.
    /// </summary>
    public static bool PlayTutorial;

    static readonly ConcurrentQueue<string> s_Input = new ConcurrentQueue<string>();
    static volatile bool s_InputClosed;

    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 && args[0] != "-" ? float.Parse(args[0], CultureInfo.InvariantCulture) : 0f;
        PlayTutorial = Environment.GetEnvironmentVariable("UNITY_SKIP_TUTORIAL") != "1";
        RegisterScenes();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) s_Input.Enqueue(line);
            s_InputClosed = true;
        }) { IsBackground = true };
        reader.Start();

        EngineHost.LoadScene(args.Length > 1 ? args[1] : Scenes[0]); // a named scene plays as the editor plays it
        var clock = System.Diagnostics.Stopwatch.StartNew();
        double wallNext = 0;
        float waitUntil = 0f;
        bool quit = false;
        while (!quit && !EngineHost.QuitRequested && (seconds <= 0f || Time.unscaledTime < seconds))
        {
            while (Time.unscaledTime >= waitUntil && s_Input.TryDequeue(out string line))
            {
                string[] words = Split(line.Trim());
                if (words.Length == 0 || words[0].StartsWith("#")) continue;
                if (words[0] == "quit") { quit = true; break; }
                if (words[0] == "wait" && words.Length > 1) { waitUntil = Time.unscaledTime + float.Parse(words[1], CultureInfo.InvariantCulture); continue; }
                if (words[0] == "tap" && words.Length > 1) { Tap(words[1], words.Skip(2).ToArray()); continue; }
                Console.Out.WriteLine("[Player] unknown command: " + line);
            }
            if (quit) break;
            if (seconds <= 0f && s_InputClosed && s_Input.IsEmpty && Time.unscaledTime >= waitUntil) break;
            EngineHost.Step();
            wallNext += EngineHost.FrameStep;
            double ahead = wallNext - clock.Elapsed.TotalSeconds;
            if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
        }
        Console.Out.WriteLine("[Player] stop at " + Time.unscaledTime.ToString("0.00", CultureInfo.InvariantCulture) + " s, scene " + SceneManager.GetActiveScene().name);
        EngineHost.Shutdown();
        Console.Out.Flush();
        return 0;
    }

    /// <summary>Registers each scene of the table with SceneManager; the scene's objects are built when it loads.</summary>
    public static void RegisterScenes()
    {
        foreach (string name in Scenes)
        {
            string[] files = new[] { name + ".scene" }.Concat(System.IO.Directory.GetFiles(SceneDir, name + ".*.scene")
                .Select(System.IO.Path.GetFileName).OrderBy(f => f)).ToArray();
            SceneManager.RegisterScene(name, () => SceneBuilder.Build(name, files.SelectMany(f => System.IO.File.ReadAllLines(System.IO.Path.Combine(SceneDir, f)))
                .Concat(Inspector.Select(kv => kv.Key + " = " + kv.Value)), false));
        }
    }

    /// <summary>Calls a public method on a live component found by class name, as a button listener would.</summary>
    static void Tap(string target, string[] args)
    {
        Console.Out.WriteLine("[Player] tap " + target + (args.Length > 0 ? " " + string.Join(" ", args) : ""));
        int dot = target.LastIndexOf('.');
        if (dot <= 0) { Console.Out.WriteLine("[Player] tap: expected Component.Method"); return; }
        string cls = target.Substring(0, dot), method = target.Substring(dot + 1);
        int hash = cls.IndexOf('#'), nth = hash > 0 ? int.Parse(cls.Substring(hash + 1)) : 1;
        if (hash > 0) cls = cls.Substring(0, hash);
        MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>(true).Where(b => b.GetType().Name == cls || b.GetType().FullName == cls).ToArray();
        MonoBehaviour[] active = live.Where(b => b.isActiveAndEnabled).ToArray();
        if (active.Length > 0) live = active;
        MonoBehaviour comp = live.ElementAtOrDefault(nth - 1);
        if (comp == null)
        {
            // The live ones, numbered as #n picks them, with their paths.
            Console.Out.WriteLine("[Player] tap: no live " + cls + (hash > 0 ? " #" + nth : "") + string.Concat(live.Select((b, i) => "\n  #" + (i + 1) + " " + Path(b.transform))));
            return;
        }
        // A button's call in a scene reaches a handler of any access, as Unity's does; a public one first.
        MethodInfo m = comp.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(x => !x.IsPublic)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length >= args.Length && x.GetParameters().Skip(args.Length).All(p => p.IsOptional));
        if (m == null) { Console.Out.WriteLine("[Player] tap: no " + cls + "." + method + " with " + args.Length + " argument(s)"); return; }
        try
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] values = ps.Select((p, i) => i < args.Length ? SceneBuilder.Value(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            m.Invoke(comp, values);
        }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        catch (Exception e) { Console.Out.WriteLine("[Player] tap failed: " + e.Message); }
    }

    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

    /// <summary>Splits on spaces; "double quotes" keep spaces inside one argument.</summary>
    static string[] Split(string line)
    {
        var words = new List<string>(); var cur = new System.Text.StringBuilder(); bool quoted = false, any = false;
        foreach (char ch in line)
        {
            if (ch == '"') { quoted = !quoted; any = true; }
            else if (char.IsWhiteSpace(ch) && !quoted) { if (any) words.Add(cur.ToString()); cur.Clear(); any = false; }
            else { cur.Append(ch); any = true; }
        }
        if (any) words.Add(cur.ToString());
        return words.ToArray();
    }
}
