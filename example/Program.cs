// The start: does the engine's part of starting the game (loads the scene that GameScene builds, runs the player
// loop) and no more. Typed lines stand in for the touch screen and the display:
//   tap <objectName>   taps the front-most active button of that name
//   wait <seconds>     lets that much time pass (frames of 1/30 s, paced to the clock so server replies arrive)
//   show               prints the texts of the active page and of the open popup
//   quit
// The server stand-in (stubs/GameServer) runs in-process on free loopback ports, unless the first argument is
// --connect: then the game connects to a stand-in already running on the ports of its settings. The game's log goes
// to standard error.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    private const float Step = 1f / 30f;

    public static void Main(string[] args)
    {
        EngineHost.LogWriter = Console.Error;
        using Stubs.GameServer server = args.Length > 0 && args[0] == "--connect" ? null : new Stubs.GameServer();
        GameScene.Build(server);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            switch (words.Length > 0 ? words[0] : "")
            {
                case "tap":
                    GameScene.Tap(words.Length > 1 ? words[1].Trim() : "");
                    break;
                case "wait":
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Console.Write(GameScene.Texts());
                    break;
                case "quit":
                    return;
            }
        }
    }

    private static void Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        for (int frame = 1; frame * Step <= seconds + 1e-4f; frame++)
        {
            EngineHost.RunFrame(Step);
            int ahead = (int)(frame * Step * 1000f - clock.ElapsedMilliseconds);
            if (ahead > 0)
            {
                Thread.Sleep(ahead);
            }
        }
    }
}
