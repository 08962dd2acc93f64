/*
 * Starts the node server under stubs/server on a free port, with its round settings passed through
 * the environment. It then creates a Player that logs in to that server and points the print
 * folder at a per-port temp directory. Until drives frames through Player.Wait and polls the
 * screen, and the static readers look objects up by name. Tests must dispose the Game so that the
 * player stops before the server is killed.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A server stand-in on a free port and the player logged in against it, as a user starts them.
/// </summary>
public sealed class Game : IDisposable
{
    readonly Process server;
    public readonly string Url;
    public Player Player;
    public readonly string Prints;

    public Game(string user = "demo", string password = "demo123", bool print = false, string draws = "", int round = 120, int spin = 8)
    {
        // Invariant culture fixes number text such as "5,000.00" on this thread. A test that
        // changes CurrentCulture afterwards affects only its own later frames.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Binding to port 0 lets the OS choose a port, which is read and then released for the
        // server to use.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs", "server"))) root = Path.GetDirectoryName(root);
        var info = new ProcessStartInfo("node", "server.js") { WorkingDirectory = Path.Combine(root, "stubs", "server"), RedirectStandardOutput = true };
        info.Environment["PORT"] = port.ToString();
        info.Environment["DRAWS"] = draws;
        info.Environment["ROUND_SECONDS"] = round.ToString();
        info.Environment["SPIN_SECONDS"] = spin.ToString();
        server = Process.Start(info);
        // Blocks until the server writes its first line, so the player only connects after the
        // server is listening.
        server.StandardOutput.ReadLine();
        Url = "http://localhost:" + port;
        Player = new Player(new Player.Options { Server = Url, User = user, Password = password, Print = print });
        Prints = Path.Combine(Path.GetTempPath(), "pick-three-prints-" + port);
        Casino_Config.Inst.Print_Folder = Prints;
    }

    public void Do(params string[] commands)
    {
        foreach (var c in commands) Player.Command(c);
    }

    /// <summary>Runs frames until the condition holds; fails after the timeout.</summary>
    public void Until(Func<bool> condition, float seconds = 10)
    {
        var watch = Stopwatch.StartNew();
        while (!Safe(condition))
        {
            // When the time runs out, the failure message includes the current screen dump.
            Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out; screen:\n" + Player.Show());
            Player.Wait(0.05f);
        }
    }

    static bool Safe(Func<bool> condition)
    {
        // A missing object throws NullReferenceException in the readers; this counts as "not yet"
        // rather than failing the test.
        try { return condition(); } catch (NullReferenceException) { return false; }
    }

    /// <summary>
    /// Falls back to an InputField's text when the object has no Text component.
    /// </summary>
    public static string Text(string name) => Player.Find(name).GetComponent<Text>()?.text ?? Player.Find(name).GetComponent<InputField>().text;
    public static float Scale(string name) => Player.Find(name).transform.localScale.x;
    public static bool Shows(string text) => Player.Show().Contains(text);
    public static bool Scene(string name) => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == name;

    /// <summary>Logs in and opens the board.</summary>
    public Game Board()
    {
        Until(() => Scene("Home") && Text("UserName") != "");
        Do("press Play");
        // A Counter other than "00:00" means the round timer has loaded.
        Until(() => Scene("ABC") && Text("GameID") != "" && Text("Counter") != "00:00");
        return this;
    }

    public void Dispose()
    {
        // The player is stopped before the server is killed.
        Player.Stop();
        server.Kill();
        server.WaitForExit();
    }
}
