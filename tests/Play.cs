/*
 * Shared helpers for the tests. Play creates a GameHost whose PlayerPrefs live in a new temp JSON
 * file, seeds integer prefs and starts a scene. It also adds extensions that run frames until a
 * condition holds, search the log, and read an object's reported state. Answer is a small local
 * HTTP server that returns a computed body. The assembly attribute turns off parallel runs,
 * because the tests share the static PlayerPrefs and Strat.Instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host, with PlayerPrefs in a fresh file.</summary>
static class Play
{
    public static GameHost Host(string configUrl = null)
    {
        // The Guid gives each host its own file, so prefs carry over only when a test reuses
        // PrefsFile.
        return new GameHost(Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"), configUrl);
    }

    public static GameHost Scene(int scene, params (string key, int value)[] prefs)
    {
        var host = Host();
        // Prefs are set after the host exists but before Start, so the scene reads them from its
        // first frame.
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        host.Start(scene);
        return host;
    }

    /// <summary>Lets frames run until the condition holds (at most the given seconds of game time).</summary>
    public static bool Until(this GameHost host, Func<bool> condition, float seconds = 10)
    {
        // The bound counts 60 frames per second of the limit; the default 10 gives 600 checks.
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            if (condition()) return true;
            host.Wait(Time.FrameSeconds);
        }
        // One last check after the final wait counts a condition that became true on the last
        // frame.
        return condition();
    }

    public static bool Logged(this GameHost host, string line) { return host.Log.Any(l => l.Contains(line)); }

    public static string Shown(this GameHost host, string name)
    {
        // This depends on the show command adding its report as the newest log line.
        host.Execute("show " + name);
        return host.Log.Last();
    }
}

/// <summary>Answers every GET on 127.0.0.1 with one body, for the launch switch's service.</summary>
sealed class Answer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly string Url;

    public Answer(Func<string, string> body)
    {
        // Next excludes its upper bound, so the port falls between 20000 and 39999.
        var port = new System.Random().Next(20000, 40000);
        Url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Url);
        listener.Start();
        // Being a background thread, the server does not keep the test process alive.
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Close in Dispose makes GetContext throw, which ends the loop.
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                // The body function receives the server's own URL, so a response can point back at
                // this server.
                var bytes = Encoding.UTF8.GetBytes(body(Url));
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
    }

    public void Dispose() { listener.Close(); }
}
