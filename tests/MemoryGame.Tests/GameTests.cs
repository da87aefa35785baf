/*
 * Checks the in-memory game through the interfaces that Game exposes as statics (iplay, iplayadm,
 * ivendadm, iprods and vendata) and through the Player, Vendor, Shopper and Wholesaler objects
 * those hand back. Each test first gives Game a new player list and wholesaler and runs InitGame,
 * so every test starts from the six players the first test counts. The tests pin down the exact
 * strings each call returns, which differ from call to call, and how stock, balances and shopping
 * needs move when goods are bought.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;

// Game keeps its state in statics, so the tests run one at a time, each on a new world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
  public GameTests()
  {
    // Replaced before InitGame, so changes one test made to players or stock are gone in the next.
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

  [Fact]
  public void PlayerAdminAddsFindsListsAndDeletes()
  {
    Assert.Equal("OK", Game.iplayadm.AddPlayer("Dan", "ddd", 100m, (int)PlayerRole.Shopper));
    Assert.Equal(7, Game.iplayadm.Count);
    // A new player goes at the end, index 6 after the six from InitGame.
    Assert.Same(Game.iplayadm.FindPlayer("Dan"), Game.iplayadm.GetPlayers()[6]);
    Assert.Equal("OK", Game.iplayadm.DeletePlayer("Dan"));
    Assert.Null(Game.iplayadm.FindPlayer("Dan"));
    Assert.Equal(6, Game.iplayadm.GetPlayers().Count);
  }

  [Fact]
  public void PlayerAdminRefusesBadRoleDuplicateUnknownAndEmpty()
  {
    Assert.Equal("Illegal role id", Game.iplayadm.AddPlayer("Dan", "ddd", 100m, 3));
    // A refused duplicate leaves the existing Ann a Shopper, not the new Vendor.
    Assert.Equal("Already on list", Game.iplayadm.AddPlayer("Ann", "zzz", 1m, (int)PlayerRole.Vendor));
    Assert.IsType<Shopper>(Game.iplayadm.FindPlayer("Ann"));
    Assert.Equal(6, Game.iplayadm.Count);
    Assert.Equal("Player not found", Game.iplayadm.DeletePlayer("Nobody"));
    foreach (string name in new[] { "Ann", "Bob", "Carl", "Toyland", "Petworld", "Foodstore" })
      Game.iplayadm.DeletePlayer(name);
    // Once the list is empty, that message comes instead of "Player not found".
    Assert.Equal("List is empty", Game.iplayadm.DeletePlayer("Ann"));
  }

  [Fact]
  public void LoginAndLogout()
  {
    Player play;
    Assert.Equal("Player not found", Game.iplay.Login("Nobody", "x", out play));
    Assert.Equal("Illegal password", Game.iplay.Login("Bob", "x", out play));
    // A failed login hands back null, not the player.
    Assert.Null(play);
    Assert.Equal("OK", Game.iplay.Login("Bob", "bbb", out play));
    Assert.True(play.Active);
    Assert.Equal("Player already active", Game.iplay.Login("Bob", "bbb", out play));
    Assert.Null(play);
    Assert.Equal("OK", Game.iplay.Logout("Bob"));
    Assert.False(Game.iplayadm.FindPlayer("Bob").Active);
    Assert.Equal("Player inactive", Game.iplay.Logout("Bob"));
    Assert.Equal("Player not found", Game.iplay.Logout("Nobody"));
  }

  [Fact]
  public void BalancesChangeAndANegativeOneDisqualifies()
  {
    decimal bal;
    // ChangeBalance adds the amount: Bob's 5000 - 200 = 4800.
    Assert.Equal("OK", Game.iplay.ChangeBalance("Bob", -200m));
    Assert.Equal("OK", Game.iplay.GetBalance("Bob", out bal));
    Assert.Equal(4800m, bal);
    Assert.Equal("Player not found", Game.iplay.GetBalance("Nobody", out bal));
    // On an unknown name the balance comes back as 0.
    Assert.Equal(0m, bal);
    Assert.Equal("Player not found", Game.iplay.ChangeBalance("Nobody", 1m));

    StringWriter output = new StringWriter();
    TextWriter console = Console.Out;
    // Disqualification is printed, so the console is captured here and restored in finally even if
    // an assert throws.
    Console.SetOut(output);
    try {
      Assert.Equal("OK", Game.iplay.SetBalance("Carl", -5m));
      // 4800 - 5000 = -200, so Bob is disqualified too; the balance still changes, as the check
      // below shows.
      Game.iplay.ChangeBalance("Bob", -5000m);
    } finally {
      Console.SetOut(console);
    }
    Assert.Contains("Player Carl has been disqualified", output.ToString());
    Assert.Contains("Player Bob has been disqualified", output.ToString());
    Game.iplay.GetBalance("Bob", out bal);
    Assert.Equal(-200m, bal);
  }

  [Fact]
  public void VendorUrlsAreAddedFoundAndDeleted()
  {
    Assert.Equal("Player is not a vendor", Game.ivendadm.AddUrl("Ann", "ann.com"));
    Assert.Equal("OK", Game.ivendadm.AddUrl("Petworld", "pets.com"));
    Assert.Equal("pets.com", Game.ivendadm.FindUrl("Petworld"));
    Assert.Same(Game.iplayadm.FindPlayer("Petworld"), Game.vendata.FindVendor("pets.com"));
    Assert.Equal("OK", Game.ivendadm.DeleteUrl("Petworld"));
    Assert.Null(Game.ivendadm.FindUrl("Petworld"));
    Assert.Null(Game.vendata.FindVendor("pets.com"));
    Assert.Equal("Player is not a vendor", Game.ivendadm.DeleteUrl("Ann"));
    Assert.Equal("Player is not a vendor", Game.ivendadm.DeleteUrl("Nobody"));
  }

  [Fact]
  public void ProductListKeepsProducts()
  {
    IProductList prods = ((Vendor)Game.iplayadm.FindPlayer("Petworld")).Products;
    Assert.Equal("OK", prods.AddProduct("fruit basket", 5, 12.00m));
    Assert.Equal("OK", prods.ChangeQuantity("fruit basket", 3));
    // Quantity and price change by the amount given: 5 + 3 = 8 and 12.00 - 2.00 = 10.00.
    Assert.Equal("OK", prods.ChangePrice("fruit basket", -2.00m));
    Product basket = prods.FindProduct("fruit basket");
    Assert.Equal(8, basket.Quantity);
    Assert.Equal(10.00m, basket.Price);
    Assert.Equal(3, prods.GetProducts().Count);
    Assert.Equal("OK", prods.DeleteProduct("fruit basket"));
    Assert.Null(prods.FindProduct("fruit basket"));
  }

  [Fact]
  public void ProductListRefusesBadPriceDuplicateUnknownAndEmpty()
  {
    IProductList prods = ((Vendor)Game.iplayadm.FindPlayer("Petworld")).Products;
    Assert.Equal("Price must be positive", prods.AddProduct("fruit basket", 5, 0m));
    Assert.Equal("Item dog bone is already on list", prods.AddProduct("dog bone", 1, 1m));
    Assert.Equal(15.00m, prods.FindProduct("dog bone").Price);
    Assert.Equal("Item not found", prods.DeleteProduct("zebra"));
    Assert.Equal("Item not found", prods.ChangeQuantity("zebra", 1));
    // ChangePrice says "Not found" where the others say "Item not found".
    Assert.Equal("Not found", prods.ChangePrice("zebra", 1m));
    prods.DeleteProduct("dog bone");
    prods.DeleteProduct("cat carrier");
    // With both of Petworld's products gone, the empty list is reported before the name is looked
    // up.
    Assert.Equal("List is empty", prods.DeleteProduct("dog bone"));
  }

  [Fact]
  public void ShoppingListCountsNeeds()
  {
    Shopper ann = (Shopper)Game.iplayadm.FindPlayer("Ann");
    IItemList items = ann.Items;
    Assert.Equal(3, items.Count);
    // Changes the need by the amount given: 60 - 10 = 50.
    Assert.Equal("OK", items.ChangeQuantity("dog bone", -10));
    Assert.Equal(50, items.FindItem("dog bone").Quantity);
    Assert.Equal("Item dog bone is already on list", items.AddItem("dog bone", 1));
    Assert.Equal("OK", items.AddItem("cat carrier", 2));
    Assert.Equal("OK", items.DeleteItem("airplane toy"));
    Assert.Equal("Item not found", items.DeleteItem("airplane toy"));
    // GetShoppingList returns the very list Items keeps, not a copy.
    Assert.Same(items.GetItems(), ann.GetShoppingList());
    Assert.Equal(3, ann.GetShoppingList().Count);
  }

  [Fact]
  public void WholesalerAndVendorSell()
  {
    decimal price;
    Assert.Equal("OK", Game.whole.Sell("dog bone", 100, out price));
    Assert.Equal(5.00m, price);
    Assert.Equal(9900, Game.iprods.FindProduct("dog bone").Quantity);
    // 9901 is one more than the 9900 left after the sale above.
    Assert.Equal("Insufficient quantity", Game.whole.Sell("dog bone", 9901, out price));
    Assert.Equal("Product not found", Game.whole.Sell("zebra", 1, out price));
    Assert.Equal(0m, price);

    Vendor food = (Vendor)Game.iplayadm.FindPlayer("Foodstore");
    Assert.Equal("OK", food.Sell("fruit basket", 10, out price));
    Assert.Equal(15.00m, price);
    Assert.Equal(490, food.Products.FindProduct("fruit basket").Quantity);
    // Selling credits the vendor: 10 fruit baskets at 15.00 adds 150 to 15000.
    Assert.Equal(15150m, food.Balance);
    Assert.Equal("Insufficient quantity", food.Sell("fruit basket", 491, out price));
    Assert.Equal("Product not found", food.Sell("zebra", 1, out price));
  }

  [Fact]
  public void VendorBuysFromWholesalerAndShopperBuysFromVendor()
  {
    Player play;
    Game.iplay.Login("Toyland", "ttt", out play);
    Game.CurrentVendor = (Vendor)play;
    Assert.Equal("OK", Game.VendorBuy("beanie baby", 100));
    Assert.Equal(9900, Game.iprods.FindProduct("beanie baby").Quantity);
    Assert.Equal(600, Game.CurrentVendor.Products.FindProduct("beanie baby").Quantity);
    // 100 at the wholesaler's price cost 1500, 15000 - 1500 = 13500; Toyland's stock goes from 500
    // to 600.
    Assert.Equal(13500m, Game.CurrentVendor.Balance);
    // Toyland doesn't stock dog bone, so nothing moves from the wholesaler and the balance stays
    // at 13500.
    Assert.Equal("Item not found", Game.VendorBuy("dog bone", 100));
    Assert.Equal(10000, Game.iprods.FindProduct("dog bone").Quantity);
    Assert.Equal(13500m, Game.CurrentVendor.Balance);

    Game.iplay.Login("Ann", "aaa", out play);
    Game.CurrentShopper = (Shopper)play;
    Game.CurrentVendor = Game.vendata.FindVendor("toyland.com");
    Assert.Equal("OK", Game.ShopperBuy("beanie baby", 20));
    // 20 beanie babies cost Ann 500, which goes to Toyland: 13500 + 500 = 14000, and her need
    // drops from 200 to 180.
    Assert.Equal(4500m, Game.CurrentShopper.Balance);
    Assert.Equal(14000m, Game.CurrentVendor.Balance);
    Assert.Equal(180, Game.CurrentShopper.Items.FindItem("beanie baby").Quantity);
    // A buy of something not on the shopping list still goes through; the message only warns.
    Assert.Equal("You bought an item not on your shopping list!", Game.ShopperBuy("elephant gun", 1));
    Assert.Equal("Insufficient quantity", Game.ShopperBuy("elephant gun", 1000));
    // The single elephant gun cost 55, 4500 - 55; the buy of 1000 took nothing.
    Assert.Equal(4445m, Game.CurrentShopper.Balance);
  }
}
