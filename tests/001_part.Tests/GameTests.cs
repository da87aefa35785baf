using System.Collections;
using Xunit;

// Game keeps its state in statics, so the tests run one at a time, each on a new world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
  public GameTests()
  {
    Game.players = new PlayerList();
    Game.whole = new Wholesaler();
    Game.CurrentVendor = null;
    Game.CurrentShopper = null;
    Game.InitGame();
  }

  [Fact]
  public void InitGameFillsTheWorld()
  {
    Assert.Equal(6, Game.iplayadm.Count);
    Assert.Equal(6, Game.iprods.Count);
    Assert.Equal("Wholesaler", Game.ivendname.VendorName);
    Assert.Equal(50.00m, Game.iprods.FindProduct("elephant gun").Price);
    Assert.IsType<Shopper>(Game.iplayadm.FindPlayer("Carl"));
    Vendor toyland = (Vendor)Game.iplayadm.FindPlayer("Toyland");
    Assert.Equal(15000.00m, toyland.Balance);
    Assert.Equal(3, toyland.Products.Count);
    Assert.Equal("foodstore.com", Game.ivendadm.FindUrl("Foodstore"));
  }
}
