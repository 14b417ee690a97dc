/*
 * Exercises ServerConnection against GameServer over real loopback sockets. Logging in fills
 * PlayerData, and connection failures are logged without exceptions. Replies are sent compressed
 * or plain by size, and avatars download through SpriteCacheManager. Each test resets the engine
 * host, builds the managers object with Managers and connects. It then runs frames with Wait until
 * the asynchronous reply shows in the game's state, for at most 60 s.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using soccer;
using Stubs;
using UnityEngine;
using Xunit;

public class ServerTests
{
    // The managers object of the scene, aimed at the stand-in's free ports.
    private static ServerConnection Managers(GameServer server)
    {
        GameObject go = new GameObject("Managers");
        // Components are added while the object is inactive, so their start-up code runs only on
        // activation, after all of them exist.
        go.SetActive(false);
        ServerConnection connection = go.AddComponent<ServerConnection>();
        go.AddComponent<PlayerData>();
        go.AddComponent<SpriteCacheManager>();
        go.AddComponent<SpecialEventsManager>();
        go.AddComponent<WclManager>();
        go.SetActive(true);
        // With null, the ports are left as they are and the caller sets them.
        if (server != null)
        {
            connection.serverPort = server.Port;
            connection.avatarAddress = server.AvatarAddress;
        }
        return connection;
    }

    // Frames run until the condition holds; the network answers in real time, so each frame waits a little.
    private static bool Wait(Func<bool> condition)
    {
        return EngineHost.RunUntil(() => { if (condition()) return true; Thread.Sleep(5); return false; }, 60f);
    }

    [Fact]
    public void LoginFillsPlayerDataFromTheStandInsData()
    {
        EngineHost.Reset();
        using (GameServer server = new GameServer())
        {
            Managers(server).Connect();
            Assert.True(Wait(() => PlayerData.Instance.dataPlayerReady));
            PlayerData.UserData user = PlayerData.Instance.userData;
            Assert.Equal(("u1001", "ana@example.com", "Ana_4821", "PT", 12, 340), (user.id, user.user_name, user.diplay_name, user.country_code, user.level, user.xp));
            Assert.Equal(create_session.realm_enum.email, PlayerData.Instance.loginData.realm);
            Assert.Equal(2, PlayerData.Instance.GetProductInfo(900).quantity);
            Assert.Equal("guest", ServerConnection.Instance.guestPrefix);
        }
    }

    [Fact]
    public void RefusedOrClosedConnectionIsLoggedAndLeavesThePlayerNotReady()
    {
        EngineHost.Reset();
        StringWriter log = new StringWriter();
        EngineHost.LogWriter = log;
        try
        {
            ServerConnection connection = Managers(null);
            // Port 0 lets the operating system pick a free port; stopping the listener before
            // connecting leaves that port closed, so the first Connect is refused.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            connection.serverPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            connection.Connect();
            // The refusal is already in the log when Connect returns, with no frames run.
            Assert.Contains("cannot connect", log.ToString());

            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            connection.serverPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            connection.Connect();
            // Accepting and closing at once makes the server side hang up; the game only notices
            // this on a later frame, hence the Wait.
            listener.AcceptTcpClient().Close();
            listener.Stop();
            Assert.True(Wait(() => log.ToString().Contains("closed the connection")));
            Assert.False(PlayerData.Instance.dataPlayerReady);
            Assert.Empty(EngineHost.Exceptions);
        }
        finally
        {
            EngineHost.LogWriter = Console.Out;
        }
    }

    [Fact]
    public void LargeReplyCrossesCompressedAndSmallOnePlainBothDelivered()
    {
        EngineHost.Reset();
        using (GameServer server = new GameServer())
        {
            ServerConnection connection = Managers(server);
            connection.Connect();
            Assert.True(Wait(() => PlayerData.Instance.dataPlayerReady));

            // Three hundred picks make a request and a reply above the threshold.
            List<int> picks = Enumerable.Range(1000, 300).ToList();
            connection.SendPOMBagRequest("pom_test", picks);
            Assert.True(Wait(() => PlayerData.Instance.OwnProduct(1299)));
            Assert.All(picks, id => Assert.Equal(1, PlayerData.Instance.GetProductInfo(id).quantity));

            connection.SpecialEventAwardRequest();
            WclManager wcl = Manager<WclManager>.Get();
            Assert.True(Wait(() => wcl.userData.user_id == "u1001"));
            Assert.Equal(900UL, wcl.userData.winnings);

            // Sent holds the replies in order: login, the large POM bag reply, then the award
            // reply. Only the middle one is over the size threshold, so only it is compressed.
            Assert.Equal(new[] { envelope.compression_type_enum.uncompressed, envelope.compression_type_enum.compressed, envelope.compression_type_enum.uncompressed },
                server.Sent.Select(e => e.compression_type));
        }
    }

    [Fact]
    public void AvatarOfAKnownIdArrivesThenComesFromTheCacheAndAnUnknownIdFails()
    {
        EngineHost.Reset();
        using (GameServer server = new GameServer())
        {
            ServerConnection connection = Managers(server);
            SpriteCacheManager cache = SpriteCacheManager.Instance;
            int revision;
            // The same url and revision are passed to both lookups below, so the second one finds
            // the sprite the first one downloaded.
            string url = connection.GetAvatarUrl("u1003", out revision, ServerConnection.AvatarUrlSizeTier.Small);
            Sprite received = null;
            string failed = null;
            // A miss returns null and starts a download whose result arrives through the success
            // callback on a later frame.
            Assert.Null(cache.GetSpriteFromCache(url, SpriteCacheManager.TEMPORARY_CATEGORY, revision, (sprite, u) => received = sprite, u => failed = u));
            Assert.Null(received);
            Assert.True(Wait(() => received != null));
            Assert.Equal(64, received.texture.width);
            Assert.Same(received, cache.GetSpriteFromCache(url, SpriteCacheManager.TEMPORARY_CATEGORY, revision, null, null));

            // GameServer has no avatar for this id, so the lookup ends in the failure callback
            // with this url.
            string unknown = connection.GetAvatarUrl("nobody", out revision);
            bool unknownReceived = false;
            Assert.Null(cache.GetSpriteFromCache(unknown, SpriteCacheManager.TEMPORARY_CATEGORY, revision, (sprite, u) => unknownReceived = true, u => failed = u));
            // The failure is also reported asynchronously, not during the lookup call.
            Assert.Null(failed);
            Assert.True(Wait(() => failed == unknown));
            Assert.False(unknownReceived);
        }
    }
}
