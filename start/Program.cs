// The start: Unity's host part. It loads BattleScene2, runs the frame loop and reads typed commands, one a
// line, from standard input or a file, standing in for the player's finger:
//   call Type.Method [args]   what a scene button does: the method on the scene's first component of that type
//                             (Type[i].Method: the i-th one, counted from 0, as a button on the i-th row of a list);
//                             it refuses a test's ...ForTest hooks and what no button calls (Refused below)
//   tap x z                   a touch on the board at world (x, z), through Input, Camera and Physics
//   set Type.field value      what the player enters in the InputField (text), Toggle (true/false), Dropdown (the
//                             entry's index) or Scrollbar (0 = dragged to the bottom) that field of the scene's first
//                             component of that type holds
//   key KeyCode               a key pressed for one frame and released (Escape is Android's back button)
//   wait seconds              run frames for that much game time, once the requests the game sent in the background
//                             (BeginInvoke) are answered: a player's wait is real time, the stand-in's frames are not
//   seed n                    Random.InitState(n): the rolls that follow repeat from run to run
//   screen                    the active panels under the UI roots and the texts they show
//   quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const float Frame = 0.02f;

    // What an ad or a payment SDK calls back when it completes, and GemDataUser's currency changes: no button calls them.
    static readonly string[] Refused = { "HeadlinesAds.AwardDistribution", "Purchaser.ProcessPurchase", "Purchaser.PaySuccess",
        "Purchaser.AdsFinished", "Purchaser.OnInitialized", "GemDataUser.DiamondsCoinDisPlay", "GemDataUser.GreenLeafCoinDisPlay" };

    static int Main(string[] args)
    {
        Boot(Environment.GetEnvironmentVariable("GAME_SAVE_DIR"));
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        string line;
        while (!Application.quitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Execute(line);
        }
        return 0;
    }

    /// <summary>Loads BattleScene2 with its save in `save` (default ./save), as Unity's player starts the game.</summary>
    public static void Boot(string save)
    {
        // The game talks to the server stand-in on loopback unless told otherwise.
        if (Environment.GetEnvironmentVariable("GAME_API_HOST") == null)
            Environment.SetEnvironmentVariable("GAME_API_HOST", "http://127.0.0.1:5055/gateway/api/");
        Application.dataPath = Application.persistentDataPath = string.IsNullOrEmpty(save) ? Path.GetFullPath("save") : save;

        Scenes.Register();
        // The game's background requests (BeginInvoke) start at once, as on a device, not after the pool's
        // slow growth past its minimum when a host (a test runner) keeps workers of its own busy.
        System.Threading.ThreadPool.GetMinThreads(out int workers, out int ports);
        System.Threading.ThreadPool.SetMinThreads(Math.Max(workers, 64), ports);
        idleWorkers = BusyWorkers(); // the host's own (a test runner's); the game has sent nothing yet
        SceneManager.LoadSceneNow("BattleScene2");
        EngineLoop.RunFrame(Frame);
    }

    /// <summary>One typed command.</summary>
    public static void Execute(string line)
    {
        var words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Cast<Match>().Select(m => m.Value.Trim('"')).ToArray();
        try { Command(words[0], words.Skip(1).ToArray()); }
        catch (TargetInvocationException t) // thrown by the game's method: printed as the loop prints its own
        {
            Exception e = t.InnerException ?? t;
            Console.Error.WriteLine("Exception: " + e.GetType().FullName + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }
        catch (Exception e) { Console.Error.WriteLine("error: " + e.Message); }
    }

    static void Command(string cmd, string[] a)
    {
        switch (cmd)
        {
            case "call": Call(a[0], a.Skip(1).ToArray()); EngineLoop.RunFrame(Frame); break;
            case "tap": Tap(Number(a[0]), Number(a[1])); break;
            case "set": Set(a[0], a.Length > 1 ? a[1] : ""); break;
            case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), a[0])); break;
            case "wait": Background(); EngineLoop.Run(Number(a[0]), Frame); break;
            case "seed": UnityEngine.Random.InitState(int.Parse(a[0])); break;
            case "screen": ShowScreen(); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("commands: call Type[i].Method [args] | tap x z | set Type.field value | key KeyCode | wait seconds | seed n | screen | quit"); break;
        }
    }

    /// <summary>Until the thread pool has had no more busy workers than when the game was loaded for 20 ms (10 s at most).</summary>
    static void Background()
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        long idleSince = 0;
        while (clock.ElapsedMilliseconds - idleSince < 20 && clock.ElapsedMilliseconds < 10000)
        {
            if (BusyWorkers() > idleWorkers) idleSince = clock.ElapsedMilliseconds;
            System.Threading.Thread.Sleep(2);
        }
    }

    static int idleWorkers;

    static int BusyWorkers()
    {
        System.Threading.ThreadPool.GetMaxThreads(out int max, out int io);
        System.Threading.ThreadPool.GetAvailableThreads(out int free, out io);
        return max - free;
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>The loaded scene's objects, inactive ones included, parents before children.</summary>
    static IEnumerable<GameObject> SceneObjects() =>
        SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(g => Tree(g.transform)).Select(t => t.gameObject);

    static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.Cast<Transform>().SelectMany(Tree));

    static void Call(string target, string[] args)
    {
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        var row = Regex.Match(typeName, @"^(.*)\[(\d+)\]$");
        int index = row.Success ? int.Parse(row.Groups[2].Value) : 0;
        if (row.Success) typeName = row.Groups[1].Value;
        Type type = typeof(GemstoneController).Assembly.GetType(typeName) ?? throw new ArgumentException("no type " + typeName);
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length >= args.Length
                && m.GetParameters().Count(p => !p.IsOptional) <= args.Length)
            ?? throw new ArgumentException("no public " + typeName + "." + methodName + " taking " + args.Length + " argument(s)");
        if (methodName.EndsWith("ForTest")) throw new ArgumentException(typeName + "." + methodName + " is a test's own hook, not a button");
        if (Refused.Contains(typeName + "." + methodName)) throw new ArgumentException(typeName + "." + methodName + " is not a button: only an ad's or a payment's completion, or the game itself, calls it");
        object self = null;
        if (!method.IsStatic)
            self = SceneObjects().Select(g => g.GetComponent(type)).Where(c => c != null).ElementAtOrDefault(index) ?? throw new ArgumentException("no " + typeName + "[" + index + "] in the scene");
        var ps = method.GetParameters();
        method.Invoke(self, ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray());
    }

    /// <summary>An argument as the parameter's type; a GameObject or component is named by its object's name.</summary>
    static object Convert(string s, Type t)
    {
        if (t.IsEnum) return Enum.Parse(t, s);
        if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
        {
            var g = SceneObjects().FirstOrDefault(o => o.name == s)
                ?? throw new ArgumentException("no object named " + s);
            return t == typeof(GameObject) ? (object)g : g.GetComponent(t);
        }
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    /// <summary>The player ticks the Toggle, picks the Dropdown entry or drags the Scrollbar a scene component's field holds.</summary>
    static void Set(string target, string value)
    {
        int dot = target.LastIndexOf('.');
        Type type = typeof(GemstoneController).Assembly.GetType(target.Substring(0, dot)) ?? throw new ArgumentException("no type " + target.Substring(0, dot));
        FieldInfo field = type.GetField(target.Substring(dot + 1)) ?? throw new ArgumentException("no public field " + target);
        object self = SceneObjects().Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null) ?? throw new ArgumentException("no " + type.Name + " in the scene");
        switch (field.GetValue(self))
        {
            case InputField i: i.text = value; break;
            case Toggle t: t.isOn = bool.Parse(value); break;
            case Dropdown d: d.value = int.Parse(value); break;
            case Scrollbar b: b.value = Number(value); break;
            default: throw new ArgumentException(target + " holds no InputField, Toggle, Dropdown or Scrollbar");
        }
    }

    static void Tap(float x, float z)
    {
        Camera cam = Camera.main ?? throw new InvalidOperationException("no main camera in this scene");
        Vector3 p = cam.WorldToScreenPoint(new Vector3(x, 0, z));
        Input.SetMouse(p, true);
        EngineLoop.RunFrame(Frame);
        Input.SetMouse(p, false);
        EngineLoop.RunFrame(Frame);
    }

    static void Key(KeyCode key)
    {
        Input.SetKey(key, true);
        EngineLoop.RunFrame(Frame);
        Input.SetKey(key, false);
        EngineLoop.RunFrame(Frame);
    }

    static void ShowScreen()
    {
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects().Where(g => g.name == "UI" && g.activeSelf))
            Print(root.transform, 0);
    }

    /// <summary>An object, its text, then its active children; childless ones without text share a line.</summary>
    static void Print(Transform t, int depth)
    {
        Console.WriteLine(new string(' ', 2 * depth) + t.name + TextOf(t));
        var leaves = new List<string>();
        foreach (Transform c in t)
        {
            if (!c.gameObject.activeSelf) continue;
            if (TextOf(c) == "" && !c.Cast<Transform>().Any(x => x.gameObject.activeSelf)) { leaves.Add(c.name); continue; }
            Leaves(leaves, depth + 1);
            Print(c, depth + 1);
        }
        Leaves(leaves, depth + 1);
    }

    static void Leaves(List<string> names, int depth)
    {
        if (names.Count > 0) Console.WriteLine(new string(' ', 2 * depth) + string.Join(", ", names));
        names.Clear();
    }

    static string TextOf(Transform t)
    {
        string text = t.GetComponent<Text>()?.text;
        if (string.IsNullOrEmpty(text)) text = t.GetComponent<InputField>()?.text;
        return string.IsNullOrEmpty(text) ? "" : ": " + text.Replace("\n", " ");
    }
}
