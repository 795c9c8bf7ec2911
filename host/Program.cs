// The start: sets the engine stand-in's settings, registers the scenes, loads scene 0 (or the one named by the
// first argument) and runs the frames in real time while it takes typed commands from standard input.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        // Each default applies only when the variable is unset (see Setting), so the environment
        // can override it; the data path lies four directories above the binary's directory.
        Setting("UNITY_DATA_PATH", Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../src/Assets")));
        Setting("UNITY_WEB_BASE", "http://127.0.0.1:5080");
        Setting("UNITY_PREFS_FILE", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".program-playerprefs.json"));
        Setting("UNITY_VERSION", "1.0");
        Scenes.Register();
        int index;
        // A first argument that is not an integer loads that scene by name, an integer loads that
        // build index, and no argument loads scene 0.
        if (args.Length > 0 && !int.TryParse(args[0], out index)) SceneManager.LoadScene(args[0]);
        else SceneManager.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
        // Two frames run before any command is read, so the loaded scene has started.
        Wait(2 * Host.Frame);

        BlockingCollection<string> commands = new BlockingCollection<string>();
        // Standard input is read on a background thread so frames keep stepping while no line
        // arrives; the end of input queues "quit", and IsBackground keeps the reader from holding
        // the process open.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            commands.Add("quit");
        }) { IsBackground = true }.Start();

        bool running = true;
        while (running && !Engine.QuitRequested)
        {
            string command;
            // Every queued command runs before the next frame; a failing one prints only its
            // message.
            while (running && commands.TryTake(out command))
            {
                try { running = Host.Run(command, Wait); }
                catch (Exception e) { Console.WriteLine(e.Message); }
            }
            Wait(Host.Frame);
        }
        return 0;
    }

    static void Wait(float seconds)
    {
        // Stops early once the engine asks to quit.
        for (float t = 0; t < seconds && !Engine.QuitRequested; t += Host.Frame)
        {
            Engine.Step(Host.Frame);
            Thread.Sleep((int)(Host.Frame * 1000));
        }
    }

    static void Setting(string name, string value)
    {
        if (Environment.GetEnvironmentVariable(name) == null) Environment.SetEnvironmentVariable(name, value);
    }
}
