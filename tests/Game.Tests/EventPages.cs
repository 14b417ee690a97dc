using System;
using System.IO;
using System.Linq;
using System.Threading;
using Stubs;
using UnityEngine;
using Xunit;

/// <summary>The game started from its scene against the server stand-in, as the example runs it, for the tests that start it.</summary>
public sealed class EventPages : IDisposable
{
    public readonly GameServer Server = new GameServer();
    public readonly StringWriter Log = new StringWriter();

    /// <summary>
    /// Starts the game on a fresh install for the stand-in, its data changed first by setup and its award waiting
    /// cleared unless kept; built runs on the scene before its first frame. The start waits (at most that many
    /// seconds) until the condition holds, by default until MainPage shows.
    /// </summary>
    public EventPages(Action<ServerData> setup = null, bool keepAwards = false, Action<GameObject> built = null, Func<bool> until = null, float seconds = 20f)
    {
        EngineHost.Reset();
        EngineHost.LogWriter = Log;
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // A fresh game: no award asked, received or consumed, and MainPage not yet loaded (statics of the game).
        UIWCEndRewardPage.SendServerRequest = UIWCEndRewardPage.AwardReceived = UIWCEndRewardPage.AwardConsumed = false;
        WclManager.MainPageLoaded = false;
        if (!keepAwards)
        {
            Server.Data.awards.Clear();
        }
        setup?.Invoke(Server.Data);
        GameObject ui = GameScene.Build(Server);
        UIRoot.IsInputValid = true;
        built?.Invoke(ui);
        bool started = Wait(until ?? (() => Page == "MainPage"), seconds);
        if (!started)
        {
            Dispose();
        }
        Assert.True(started, "The game did not start.");
    }

    public static string Page => UIManager.Instance.ActivePage == null ? null : UIManager.Instance.ActivePage.name;

    /// <summary>The component on the active page's object of that name.</summary>
    public static T Find<T>(string name) where T : Component =>
        UIManager.Instance.ActivePage.GetComponentsInChildren<T>(true).First(c => c.name == name);

    /// <summary>Runs frames until the condition holds (false after that many seconds); the network answers in real time.</summary>
    public static bool Wait(Func<bool> condition, float seconds = 20f) =>
        EngineHost.RunUntil(() => { if (condition()) return true; Thread.Sleep(5); return false; }, seconds);

    /// <summary>Taps the button, then lets a second pass (server replies included).</summary>
    public static void Tap(string button)
    {
        GameScene.Tap(button);
        EngineHost.RunUntil(() => { Thread.Sleep(5); return false; }, 1f);
    }

    /// <summary>How many requests of that type the server has answered.</summary>
    public int Answered(soccer.req.req_type type) => Server.Sent.Count(e => e.uncompressed_data != null && e.uncompressed_data.type == type);

    // The taps count as the scene's inputs while it runs; tests after it start without.
    public void Dispose()
    {
        UIRoot.IsInputValid = false;
        Server.Dispose();
        Directory.Delete(Application.persistentDataPath, true);
    }
}
