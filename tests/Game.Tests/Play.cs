using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { server.Kill(); } catch (Exception) { } };
        Environment.SetEnvironmentVariable("GAME_API_HOST", "http://127.0.0.1:" + port + "/gateway/api/");
        Console.SetError(errors);
    }

    public static string Errors => errors.ToString();

    /// <summary>The current player's save folder: Boot(Dir) later is that player launching the game again.</summary>
    public static string Dir { get; private set; }

    /// <summary>A launch with the save folder given, else a first launch (an empty save folder: a new player); the menu loaded.</summary>
    public static void Boot(string dir = null)
    {
        GlobalManager.userData = null;
        GlobalManager.isLoadProgress = false;
        GlobalManager.openCount = 0;
        GlobalManager.language = LanguageCategory.English;
        GameData.dicTextData = null;
        GameData.dataCache.Clear();
        errors.GetStringBuilder().Clear();
        if (dir == null)
        {
            dir = Path.Combine(Path.GetTempPath(), "gemtd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
        }
        Dir = dir;
        Program.Boot(dir);
    }

    public static void Do(params string[] lines)
    {
        foreach (var line in lines) Program.Execute(line);
    }

    public static UserData Save => GlobalManager.getUserData();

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
