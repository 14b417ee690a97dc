// Runs the stand-in for the game's server (GameServer.cs) on the host's loopback ports named in the game's
// settings.json: the game's port for requests and the port of the avatar address for avatars.
using System;
using System.IO;
using System.Threading;

namespace Stubs
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            System.Collections.Generic.Dictionary<string, object> settings = (System.Collections.Generic.Dictionary<string, object>)ConfigurationManager.ParseJson(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));
            int port = (int)(double)settings["server_port"];
            int avatarPort = new Uri((string)settings["avatar_address"]).Port;
            using (GameServer server = new GameServer(args.Length > 0 ? args[0] : null, port, avatarPort))
            {
                Console.WriteLine("Game server stand-in on 127.0.0.1:" + server.Port + ", avatars at " + server.AvatarAddress + "; Ctrl+C stops it.");
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
        }
    }
}
