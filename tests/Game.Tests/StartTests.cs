using UnityEngine;
using Xunit;

public class StartTests
{
    // The start's scene with the server stand-in in-process: the game starts itself, logs in and shows MainPage.
    [Fact]
    public void SceneStartsTheGameUpToMainPage()
    {
        using (new EventPages(keepAwards: true, until: () => EventPages.Page != null, seconds: 30f))
        {
            Assert.True(PlayerData.Instance.dataPlayerReady);
            Assert.Equal("u1001", PlayerData.Instance.userData.id);
            Assert.Equal("MainPage", UIManager.Instance.ActivePage.name);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
