using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One game, started in this process as the host example starts it, against the server stand-in on loopback.
public class Game : IDisposable
{
    public readonly Server.GameServer Server = new Server.GameServer();

    public Game()
    {
        Application.persistentDataPath = NewFolder();
        // The saved config version: no download, the tables come from the shipped Resources.
        Server.ConfigVersion = GlobalData.severVersion;
        Server.Start();
        CustomData.LoginServer = "127.0.0.1";
        CustomData.LoginPort = Server.TcpPort;
        CustomData.WebServer = "127.0.0.1:" + Server.HttpPort;
        Program.Boot();
        Frames(10);
    }

    public void Dispose()
    {
        Server.Stop();
    }

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "catcafe-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.Tick(1f / 30f);
        }
    }

    // Runs frames until the condition holds or the seconds run out.
    public static bool Until(Func<bool> condition, double seconds = 10)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition())
        {
            if (clock.Elapsed.TotalSeconds > seconds)
            {
                return false;
            }
            PlayerLoop.Tick(1f / 30f);
            Thread.Sleep(2);
        }
        return true;
    }
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<Game> { }

// The host example run as a user runs it: typed commands in, the screen out, then the exceptions the game logged.
public static class Host
{
    public static string Play(string commands, params string[] args)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        foreach (string arg in args)
        {
            start.ArgumentList.Add(arg);
        }
        using (Process host = Process.Start(start))
        {
            host.StandardInput.Write(commands.Replace(';', '\n') + "\nquit\n");
            host.StandardInput.Close();
            StringBuilder errors = new StringBuilder();
            host.ErrorDataReceived += (s, e) =>
            {
                if (e.Data != null && e.Data.StartsWith("[Unity Exception]"))
                {
                    errors.AppendLine(e.Data);
                }
            };
            host.BeginErrorReadLine();
            string screen = host.StandardOutput.ReadToEnd();
            Assert.True(host.WaitForExit(60000));
            host.WaitForExit();
            return screen + errors;
        }
    }
}
