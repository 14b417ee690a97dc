using System.Linq;
using StateManagement;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class EnterPageTests
{
    private readonly ITestOutputHelper output;

    public EnterPageTests(ITestOutputHelper output)
    {
        this.output = output;
    }

    private static string Text(string name) => EventPages.Find<Text>(name).text;

    private static ServerData.Product Ticket(int quantity) => new ServerData.Product { id = 900, quantity = quantity };

    [Fact]
    public void FreeEntryFromTheStartReachesTheProgressPage()
    {
        using (EventPages game = new EventPages(p => p.products.Clear()))
        {
            EventPages.Tap("SpecialEventButton");
            output.WriteLine(GameScene.Texts());
            Assert.Equal("World Championship", Text("eventName"));
            Assert.Equal("1", Text("ticketsCount"));
            Assert.Equal("EnterWithTicket", AppStateManager.Instance.CurrentSubState);

            EventPages.Tap("enterBtn");
            output.WriteLine(GameScene.Texts());
            Assert.Equal(1, game.Answered(soccer.req.req_type.special_event_entry));
            Assert.Contains("Analytics: cup_event_start_free", game.Log.ToString());
            Assert.Equal("WCProgressPage", EventPages.Page);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
