using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

// Drives the game as the start joins it: the server stand-in on a free loopback port, a fresh save,
// BattleScene2 loaded, then typed commands. What the game prints as exceptions is kept in Errors.
static class Play
{
    static readonly StringWriter errors = new StringWriter();
    static readonly Process server;

    static Play()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server.exe");
        server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true });
        server.StandardOutput.ReadLine(); // "listening on ..."
        // Its one line a request is read on, or the full pipe would stop the server after some thousand requests.
        new System.Threading.Thread(() => { while (server.StandardOutput.ReadLine() != null) { } }) { IsBackground = true }.Start();
        Environment.SetEnvironmentVariable("GAME_API_HOST", "http://127.0.0.1:" + port + "/gateway/api/");
        Console.SetError(errors);
    }

    public static string Errors => errors.ToString();

    /// <summary>The server stand-in is stopped once the tests have run.</summary>
    public static void Stop() => server.Kill();

    /// <summary>The current player's save folder: Boot(dir: Play.Dir) later is that player launching the game again.</summary>
    public static string Dir { get; private set; }

    /// <summary>A first launch: an empty save folder, the menu loaded. With save: a returning player's save, filled in before the launch.
    /// With dir: that save folder as it was left (the same player again).</summary>
    public static void Boot(Action<UserData> save = null, string dir = null)
    {
        // The game's statics as a new process has them, and the clock at normal speed.
        foreach (var t in typeof(GlobalManager).Assembly.GetTypes())
        {
            if (t.ContainsGenericParameters) continue;
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            t.TypeInitializer?.Invoke(null, null);
        }
        Time.timeScale = 1;
        Application.quitRequested = false;
        errors.GetStringBuilder().Clear();
        if (dir == null)
        {
            dir = Path.Combine(Path.GetTempPath(), "gemtd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
        }
        Dir = dir;
        if (save != null)
        {
            Application.dataPath = Application.persistentDataPath = dir;
            var u = new UserData();
            save(u);
            GameData.saveData(u);
        }
        UnityEngine.Random.InitState(1); // the same rolls on every run of a test
        Program.Boot(dir);
    }

    public static void Do(params string[] lines)
    {
        foreach (var line in lines) Program.Execute(line);
    }

    /// <summary>What the commands print.</summary>
    public static string Output(params string[] lines)
    {
        var stdout = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Do(lines); } finally { Console.SetOut(stdout); }
        return output.ToString();
    }

    public static UserData Save => GlobalManager.getUserData();

    /// <summary>The texts of the tips floating on screen now.</summary>
    public static string Tips() => string.Join("|", UnityEngine.Object.FindObjectsOfType<Tips>().Select(t => t.tips));

    /// <summary>The board tile at world (x, z): column x + 16, row z + 16.</summary>
    public static Floor Tile(int x, int z) => GemstoneController.gc.FindGround((z + 16) * 33 + x + 16 + 1);

    /// <summary>A gem on the tile at (x, z): a tap there, then the place button.</summary>
    public static void Place(int x, int z) => Do("tap " + x + " " + z, "call UIController.CreateGem");

    /// <summary>The speed button pressed until the game runs at x8.</summary>
    public static void Fastest()
    {
        for (int i = 0; i < 4 && Time.timeScale != 8; i++) Do("call UIController.GameSpeedControl");
        Assert.Equal(8, Time.timeScale);
    }

    /// <summary>Frames, a second at a time, until the condition holds.</summary>
    public static void WaitFor(Func<bool> done, int seconds)
    {
        for (int i = 0; i < seconds && !done(); i++) Do("wait 1");
        Assert.True(done(), "waited " + seconds + " s");
    }

    /// <summary>The loaded scene's first component of that type, inactive objects included.</summary>
    public static T Find<T>() where T : Component
    {
        foreach (var root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
        {
            T c = root.GetComponentInChildren<T>(true);
            if (c != null) return c;
        }
        return null;
    }
}

/// <summary>Every test class is in this collection: when the last one has run, its fixture stops the server stand-in.</summary>
[CollectionDefinition("Play")]
public class PlayCollection : ICollectionFixture<PlayCollection.Server>
{
    public sealed class Server : IDisposable
    {
        public void Dispose() => Play.Stop();
    }
}
