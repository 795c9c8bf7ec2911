// Test helper: the server stand-in in-process, the engine's settings pointed at it and at a fresh copy of the
// data folder, and frames stepped at once.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test creates one of these. The environment variables it sets are process-wide, which is why
/// test parallelization is off for the whole assembly.
/// </summary>
public class Play : IDisposable
{
    static readonly string Repo = FindRepo();
    readonly WebApplication server;
    /// <summary>
    /// This is captured before any change. Dispose restores it, which also removes the printer
    /// folder added below and any folder added by SlowPrinter.
    /// </summary>
    readonly string path = Environment.GetEnvironmentVariable("PATH");
    public readonly string Base, Data, Spool;

    public Play()
    {
        // Asks the OS for an unused loopback port, then releases it so the server can bind it.
        int port = FreePort();
        Base = "http://127.0.0.1:" + port;
        server = GameServer.Create(new[] { "--urls", Base });
        server.StartAsync().GetAwaiter().GetResult();
        string tmp = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N"));
        Data = Path.Combine(tmp, "Assets");
        Spool = Path.Combine(tmp, "spool");
        Copy(Path.Combine(Repo, "src/Assets"), Data);
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Data);
        Environment.SetEnvironmentVariable("UNITY_WEB_BASE", Base);
        Environment.SetEnvironmentVariable("UNITY_PREFS_FILE", Path.Combine(tmp, "prefs.json"));
        // Removed rather than set, so no value from the shell or an earlier test reaches the
        // engine.
        Environment.SetEnvironmentVariable("UNITY_VERSION", null);
        Environment.SetEnvironmentVariable("PRINTER_SPOOL", Spool);
        string printer = Path.Combine(Repo, "stubs/printer");
        if (!path.StartsWith(printer)) Environment.SetEnvironmentVariable("PATH", printer + ":" + path);
        // This runs last, once every setting above points at this fixture's server and folders.
        Engine.Reset();
        Scenes.Register();
    }

    public void Dispose()
    {
        Engine.Reset();
        server.StopAsync().GetAwaiter().GetResult();
        server.DisposeAsync().AsTask().GetAwaiter().GetResult();   // frees its file watchers (inotify instances are few)
        Environment.SetEnvironmentVariable("PATH", path);
    }

    // Puts a printer that waits the given seconds before printing in front of the printer stand-in, until disposed.
    public void SlowPrinter(int seconds)
    {
        string slow = Path.Combine(Path.GetDirectoryName(Data), "slowPrinter");
        Directory.CreateDirectory(slow);
        File.WriteAllText(Path.Combine(slow, "xdg-open"), "#!/bin/sh\nsleep " + seconds + "\nPATH=${PATH#*:} exec xdg-open \"$1\"\n");
        // Without the execute bit, the PATH lookup would skip this file.
        File.SetUnixFileMode(Path.Combine(slow, "xdg-open"), UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        Environment.SetEnvironmentVariable("PATH", slow + ":" + Environment.GetEnvironmentVariable("PATH"));
    }

    // Loads a scene and steps until its first requests are answered.
    public void Load(object scene)
    {
        // An int is a build index and anything else must be a string; any other type throws
        // InvalidCastException.
        if (scene is int i) SceneManager.LoadScene(i); else SceneManager.LoadScene((string)scene);
        Frames(3);
    }

    // Logs the seed retailer in through the login scene and waits for the lobby.
    public void Login(string id = "1001", string password = "1234")
    {
        Load(0);
        Run("type logId " + id + "\ntype passwordId " + password + "\nclick Login");
        Until(() => SceneManager.GetActiveScene().name == "menu");
        Frames(3);
    }

    public void Frames(int n, float dt = Host.Frame)
    {
        for (int i = 0; i < n; i++) Engine.Step(dt);
    }

    // Steps frames (letting real time pass for the web requests) until the condition holds.
    public void Until(Func<bool> done, float seconds = 10, float dt = Host.Frame)
    {
        // The deadline is wall-clock time, not game time. The failed assertion is what ends the
        // loop.
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done())
        {
            Assert.True(DateTime.Now < end, "timed out");
            Engine.Step(dt);
            // Gives the server threads real time to answer between frames.
            Thread.Sleep(2);
        }
    }

    // Steps game time forward quickly: frames of dt, sleeping a little so requests made meanwhile come back.
    public void Wait(float seconds, float dt = Host.Frame)
    {
        // Runs about seconds/dt frames, so Wait(2, 0.5f) steps four frames of 0.5.
        for (float t = 0; t < seconds; t += dt) { Engine.Step(dt); Thread.Sleep(1); }
    }

    public void Run(string commands)
    {
        // "wait" lines in the script are carried out through Wait, so they step frames instead of
        // blocking.
        foreach (string line in commands.Split('\n')) Host.Run(line, s => Wait(s));
    }

    public string Show() => Host.Show();

    public string Get(string pathAndQuery) => new HttpClient().GetStringAsync(Base + pathAndQuery).GetAwaiter().GetResult();

    public void AdvanceServer(int seconds) => Get("/_clock/advance?seconds=" + seconds);

    // Moves the server clock just past the game's next draw (a game's own countdown is stepped faster than real time).
    public void ToNextDraw(string host)
    {
        System.Text.Json.JsonElement r = System.Text.Json.JsonDocument.Parse(Get(host + "Fun_sp_last5result/?PlayerID=1001")).RootElement.GetProperty("api_result")[0];
        // Adds the seconds left until the draw, truncated, plus one. For example, 29.6 s left
        // moves the clock 30 s.
        AdvanceServer((int)(DateTime.Parse(r.GetProperty("CURRENTDRAWTIME").GetString()) - DateTime.Parse(r.GetProperty("ServerTime").GetString())).TotalSeconds + 1);
    }

    // Cuts the app off from the server (each request then fails to connect), or joins it again.
    public void Offline(bool off = true) => Environment.SetEnvironmentVariable("UNITY_WEB_BASE", off ? "http://127.0.0.1:1" : Base);

    /// <summary>
    /// First throws when no such component is in the scene.
    /// </summary>
    public T Script<T>() where T : MonoBehaviour => UnityEngine.Object.FindObjectsOfType<T>().First();

    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static void Copy(string from, string to)
    {
        // Folders are made before any file is copied, because File.Copy needs the target folder.
        // Replace rewrites every occurrence of the source path in each name.
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(dir.Replace(from, to));
        // Covers a source that has no subfolders.
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            if (!file.EndsWith(".cs")) File.Copy(file, file.Replace(from, to));
    }

    static string FindRepo()
    {
        string d = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(d, "stubs"))) d = Path.GetDirectoryName(d);
        return d;
    }
}
