using System.Threading;
using Stubs;
using UnityEngine;
using Xunit;

public class StartTests
{
    // The start's scene with the server stand-in in-process: the game starts itself, logs in and shows MainPage.
    [Fact]
    public void SceneStartsTheGameUpToMainPage()
    {
        EngineHost.Reset();
        using (GameServer server = new GameServer())
        {
            GameScene.Build(server);

            Assert.True(EngineHost.RunUntil(() => { Thread.Sleep(2); return UIManager.Instance.ActivePage != null; }, 30f));
            Assert.True(PlayerData.Instance.dataPlayerReady);
            Assert.Equal("u1001", PlayerData.Instance.userData.id);
            Assert.Equal("MainPage", UIManager.Instance.ActivePage.name);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
