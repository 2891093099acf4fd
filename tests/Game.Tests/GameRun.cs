using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the start does, on a fresh phone (UNITY_DATA), with the game server stand-in running in this
// process and the game's HTTP pointed at it through http_proxy.
public static class GameRun
{
    static readonly string proxy;

    static GameRun()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        var url = proxy = "http://127.0.0.1:" + port;
        var server = System.Reflection.Assembly.Load("GameServer");
        new Thread(() => server.EntryPoint.Invoke(null, new object[] { new[] { "--urls", url } })) { IsBackground = true }.Start();
        for (int i = 0; ; i++)
        {
            try { using (var c = new TcpClient("127.0.0.1", port)) break; }
            catch (SocketException) { if (i == 600) throw; Thread.Sleep(50); }
        }
        Environment.SetEnvironmentVariable("http_proxy", proxy);
        foreach (var type in typeof(GameScene).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                var v = f.IsLiteral || f.IsInitOnly ? null : f.GetValue(null);
                if (!f.IsLiteral && !f.IsInitOnly && (v == null || v is string || f.FieldType.IsValueType)) firstStatics.Add(f, v);
            }
        }
    }

    static readonly System.Collections.Generic.Dictionary<FieldInfo, object> firstStatics = new System.Collections.Generic.Dictionary<FieldInfo, object>();

    // A new phone: an empty data folder, then the scene loaded as the start loads it.
    public static string NewPhone(string scene = "Title")
    {
        var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("UNITY_DATA", dir);
        Restart(scene);
        return dir;
    }

    // The same phone started again.
    public static void Restart(string scene = "Title")
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Player.Reset();
        // A new start is a new process: the game's static flags, counters and singletons begin again.
        foreach (var f in firstStatics) f.Key.SetValue(null, f.Value);
        UnityEngine.Random.InitState(1); // the same rolls each run, so a battle plays out the same
        Player.Load(Program.Scenes(), scene);
    }

    // The phone off for some seconds between two starts: its clock (kept in its data folder) moves on as the wall clock would.
    public static void Later(double seconds)
    {
        var file = Path.Combine(Environment.GetEnvironmentVariable("UNITY_DATA"), "clock.txt");
        var lead = File.Exists(file) ? double.Parse(File.ReadAllText(file), CultureInfo.InvariantCulture) : 0;
        File.WriteAllText(file, (lead + seconds).ToString("R", CultureInfo.InvariantCulture));
    }

    // Runs the start's commands, one a line, and returns what they printed.
    public static string Do(string commands)
    {
        var output = new StringWriter();
        foreach (var line in commands.Split('\n'))
            if (line.Trim() != "") Player.Command(line.Trim(), output);
        return output.ToString();
    }

    // One window or row of a screen's print: its name's line and its labels ("" when it isn't shown).
    public static string Window(string screen, string name)
    {
        int i = screen.IndexOf("[" + name + "]\n");
        if (i < 0) return "";
        int j = screen.IndexOf("\n[", i + 1);
        return j < 0 ? screen.Substring(i) : screen.Substring(i, j - i + 1);
    }

    // A table message with its values, each of which it must show (a message that drops one fails), as screen prints it.
    public static string Filled(int id, params object[] values)
    {
        var text = string.Format(DicMsg.ToMsg(id), values);
        foreach (var v in values) Assert.Contains(v.ToString(), text);
        return text.Replace("\n", "\\n");
    }

    // A new player's way from the title into the Game scene (the README's example).
    public static void ToGame(string userName)
    {
        Do(@"wait 10
            click UiTouchToStart.BtnHit
            wait 3
            click UiTermsOfUse.BtnAgree
            wait 2
            click UiLoginSelect.BtnSelect_Guest
            wait 3
            type UiAskUserName.inputName " + userName + @"
            click UiAskUserName.BtnYes
            wait 3
            click UiHello.DissMiss
            wait 2
            click UiCautionLocalSave.BtnYes
            wait 5");
    }

    // A returning player's start: the stored login goes straight in.
    public static void ToGameAgain()
    {
        Do(@"wait 10
            click UiTouchToStart.BtnHit
            wait 3
            click UiHello.DissMiss
            wait 5");
    }

    // A player who has done every tutorial, back in the Game scene after a restart.
    public static void ToGamePastTutorials(string userName)
    {
        NewPhone();
        ToGame(userName);
        for (int step = 1; step <= 16; step++) GameTutorial.ins.CompleteTutorialStep(step);
        SaveManager.ins.Save();
        Restart();
        ToGameAgain();
    }
}
