using System;
using System.IO;
using System.Linq;
using System.Threading;
using Stubs;
using UnityEngine;

/// <summary>The game started from its scene against the server stand-in, as the example runs it, for the event pages' tests.</summary>
public sealed class EventPages : IDisposable
{
    public readonly GameServer Server = new GameServer();
    public readonly StringWriter Log = new StringWriter();

    /// <summary>Starts the game for the stand-in's player (changed first by setup, without an award waiting) and shows MainPage.</summary>
    public EventPages(Action<ServerData.Player> setup = null)
    {
        EngineHost.Reset();
        EngineHost.LogWriter = Log;
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // A fresh game: no award asked, received or consumed, and MainPage not yet loaded (statics of the game).
        UIWCEndRewardPage.SendServerRequest = UIWCEndRewardPage.AwardReceived = UIWCEndRewardPage.AwardConsumed = false;
        WclManager.MainPageLoaded = false;
        Server.Data.awards.Clear();
        setup?.Invoke(Server.Data.players[0]);
        GameScene.Build(Server);
        UIRoot.IsInputValid = true;
        Wait(() => Page == "MainPage");
    }

    public static string Page => UIManager.Instance.ActivePage == null ? null : UIManager.Instance.ActivePage.name;

    /// <summary>The component on the active page's object of that name.</summary>
    public static T Find<T>(string name) where T : Component =>
        UIManager.Instance.ActivePage.GetComponentsInChildren<T>(true).First(c => c.name == name);

    /// <summary>Runs frames until the condition holds (false after 20 s); the network answers in real time.</summary>
    public static bool Wait(Func<bool> condition) =>
        EngineHost.RunUntil(() => { if (condition()) return true; Thread.Sleep(5); return false; }, 20f);

    /// <summary>Taps the button, then lets a second pass (server replies included).</summary>
    public static void Tap(string button)
    {
        GameScene.Tap(button);
        EngineHost.RunUntil(() => { Thread.Sleep(5); return false; }, 1f);
    }

    /// <summary>How many requests of that type the server has answered.</summary>
    public int Answered(soccer.req.req_type type) => Server.Sent.Count(e => e.uncompressed_data != null && e.uncompressed_data.type == type);

    public void Dispose()
    {
        Server.Dispose();
        Directory.Delete(Application.persistentDataPath, true);
    }
}
