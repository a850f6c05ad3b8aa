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
    const string MsgButtons = "Main/UIManager/UIMessageBox/guiControlLocation/Buttons/";

    /// <summary>
    /// Scene name -> root components (class names in Assembly-CSharp), one root GameObject each. The first is the boot scene.
    /// "A/B/Name" makes an object Name under the object A/B (a plain object when no entry made it), with the component
    /// Name if Assembly-CSharp or UnityEngine(.UI) has that class ("A/B/Name:Class" gives it the component Class); a
    /// GameObject field Name of a component on its parent points at it. "Main" is kept across scenes by UIManager's
    /// DontDestroyOnLoad of its root, so the managers under it (SGUNet with its connection, ...) live on as in the game.
    /// </summary>
    public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
    {
        ["scene_boot"] = new[] { "GameStartup" },
        ["scene_login"] = new[] { "Main/SGUNet", "Main/SGConfigManager", "Main/SGResourceManager", "Main/ADBundleManager", "Main/PurchaseManager",
            "Main/GPGSUtils", "Main/SGFacebookAPI", "Main/SfxController", "Main/UIManager", "Main/UIManager/UIDialogManager", "Main/UIManager/Loading",
            "Main/UIManager/UINotification", "Main/UIManager/UIFloatingText", "Main/UIManager/UIMessageBox",
            MsgButtons + "Btn01:Button", MsgButtons + "Btn01/Text", MsgButtons + "Btn02:Button", MsgButtons + "Btn02/Text",
            MsgButtons + "Btn03:Button", MsgButtons + "Btn03/Text", "LaunchGameUI", "DownloadAssetUI", "GameAuthenUI" },
        ["scene_ui"] = new[] { "MainMenuUI", "UnityAdsManager", "TutorialController" },
    };

    /// <summary>Inspector values: "Class.field" -> value, set right after the scene makes the component (before Awake).</summary>
    public static readonly Dictionary<string, object> Inspector = new Dictionary<string, object>
    {
        ["SGUNet.buildVersion"] = Application.version,
        ["SGUNet.serverEnv"] = "REAL",
        ["SGUNet.serverTitleData"] = "GameStatus",
        ["SGUNet.backupPort"] = Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "9000",
    };

    static readonly ConcurrentQueue<string> s_Input = new ConcurrentQueue<string>();
    static volatile bool s_InputClosed;

    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 0f;
        RegisterScenes();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) s_Input.Enqueue(line);
            s_InputClosed = true;
        }) { IsBackground = true };
        reader.Start();

        EngineHost.LoadScene(Scenes.Keys.First());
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

    static Type GameType(string name)
    {
        Assembly game = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Assembly-CSharp") ?? Assembly.Load("Assembly-CSharp");
        return game.GetType(name, false) ?? typeof(Object).Assembly.GetType("UnityEngine.UI." + name, false) ?? typeof(Object).Assembly.GetType("UnityEngine." + name, false);
    }

    /// <summary>Registers each table scene with SceneManager: one root GameObject per component, then the inspector values.</summary>
    public static void RegisterScenes()
    {
        foreach (var kv in Scenes)
        {
            string sceneName = kv.Key; string[] roots = kv.Value;
            SceneManager.RegisterScene(sceneName, () =>
            {
                var made = new Dictionary<string, GameObject>();
                foreach (string line in roots)
                {
                    string entry = line.Split(':')[0];
                    int slash = entry.LastIndexOf('/');
                    string cls = line.Substring(line.LastIndexOfAny(new[] { '/', ':' }) + 1);
                    Type t = GameType(cls);
                    if (t != null && !typeof(Component).IsAssignableFrom(t)) t = null;
                    if (slash < 0 && t == null) { Console.Out.WriteLine("[Player] " + sceneName + ": no component " + cls + " in the build, skipped"); continue; }
                    GameObject go = Made(made, entry);
                    Component c = t != null ? go.AddComponent(t) : null;
                    if (c == null) continue;
                    foreach (var iv in Inspector.Where(i => i.Key.StartsWith(cls + ".")))
                    {
                        FieldInfo f = t.GetField(iv.Key.Substring(cls.Length + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        if (f == null) Console.Out.WriteLine("[Player] no field " + iv.Key);
                        else f.SetValue(c, Convert(iv.Value?.ToString(), f.FieldType));
                    }
                }
            });
        }
    }

    static GameObject Made(Dictionary<string, GameObject> made, string path)
    {
        if (made.TryGetValue(path, out GameObject go)) return go;
        int slash = path.LastIndexOf('/');
        string name = path.Substring(slash + 1);
        made[path] = go = new GameObject(name);
        if (slash < 0) return go;
        GameObject parent = Made(made, path.Substring(0, slash));
        go.transform.SetParent(parent.transform, false);
        foreach (Component pc in parent.GetComponents<Component>())
        {
            FieldInfo pf = pc.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (pf != null && pf.FieldType == typeof(GameObject)) pf.SetValue(pc, go);
        }
        return go;
    }

    /// <summary>Calls a public method on a live component found by class name, as a button listener would.</summary>
    static void Tap(string target, string[] args)
    {
        Console.Out.WriteLine("[Player] tap " + target + (args.Length > 0 ? " " + string.Join(" ", args) : ""));
        int dot = target.LastIndexOf('.');
        if (dot <= 0) { Console.Out.WriteLine("[Player] tap: expected Component.Method"); return; }
        string cls = target.Substring(0, dot), method = target.Substring(dot + 1);
        MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>(true).Where(b => b.GetType().Name == cls || b.GetType().FullName == cls).ToArray();
        MonoBehaviour comp = live.FirstOrDefault(b => b.isActiveAndEnabled) ?? live.FirstOrDefault();
        if (comp == null) { Console.Out.WriteLine("[Player] tap: no live " + cls); return; }
        MethodInfo m = comp.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
        if (m == null) { Console.Out.WriteLine("[Player] tap: no public " + cls + "." + method + " with " + args.Length + " argument(s)"); return; }
        try
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] values = ps.Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            m.Invoke(comp, values);
        }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        catch (Exception e) { Console.Out.WriteLine("[Player] tap failed: " + e.Message); }
    }

    static object Convert(string s, Type t)
    {
        if (t == typeof(string)) return s;
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t == typeof(bool)) return s == "1" || bool.Parse(s);
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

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
