// The start: Unity's host part. It loads BattleScene2, runs the frame loop and reads typed commands, one a
// line, from standard input or a file, standing in for the player's finger:
//   call Type.Method [args]   what a scene button does: the method on the scene's first component of that type
//   tap x z                   a touch on the board at world (x, z), through Input, Camera and Physics
//   set path value            what the player enters: an InputField's text, a Toggle's tick, a Dropdown's choice,
//                             a Scrollbar's position (0 = dragged to the bottom)
//   wait seconds              run frames for that much game time, once the requests the game sent in the background
//                             (BeginInvoke) are answered: a player's wait is real time, the stand-in's frames are not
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
            case "set": Set(a[0], a.Length > 1 ? a[1] : ""); EngineLoop.RunFrame(Frame); break;
            case "wait": Background(); EngineLoop.Run(Number(a[0]), Frame); break;
            case "screen": ShowScreen(); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("commands: call Type.Method [args] | tap x z | set path value | wait seconds | screen | quit"); break;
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
        Type type = typeof(GemstoneController).Assembly.GetType(typeName) ?? throw new ArgumentException("no type " + typeName);
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length >= args.Length
                && m.GetParameters().Count(p => !p.IsOptional) <= args.Length)
            ?? throw new ArgumentException("no public " + typeName + "." + methodName + " taking " + args.Length + " argument(s)");
        object self = null;
        if (!method.IsStatic)
            self = SceneObjects().Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null) ?? throw new ArgumentException("no " + typeName + " in the scene");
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

    /// <summary>The field at path (object names joined by '/', the last ones of its place in the scene), as the player fills it.</summary>
    static void Set(string path, string value)
    {
        string[] names = path.Split('/');
        var g = SceneObjects().FirstOrDefault(o => Matches(o.transform, names)) ?? throw new ArgumentException("no object at " + path);
        if (g.GetComponent<InputField>() != null) g.GetComponent<InputField>().text = value;
        else if (g.GetComponent<Toggle>() != null) g.GetComponent<Toggle>().isOn = bool.Parse(value);
        else if (g.GetComponent<Dropdown>() != null) g.GetComponent<Dropdown>().value = int.Parse(value);
        else if (g.GetComponent<Scrollbar>() != null) g.GetComponent<Scrollbar>().value = Number(value);
        else throw new ArgumentException(path + " is no InputField, Toggle, Dropdown or Scrollbar");
    }

    static bool Matches(Transform t, string[] names)
    {
        for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
            if (t == null || t.name != names[i]) return false;
        return true;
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
