/*
 * Drives the console game end to end: each test writes a fresh Game.mdb from Game.sql into a
 * folder of its own, feeds the game a script of typed lines, and checks both the printed text and
 * what ended up in the database. Play swaps the console's input and output for strings and runs
 * GameDriver.Main until the script's final "quit". The checks read the database afresh through
 * PlayerDb, ProductDb and VendorData, so they see only what the game stored. Game.CurrentVendor
 * and Game.CurrentShopper are statics and are cleared before each test so none inherits a login
 * from another.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

// The game keeps its state in statics and in the working directory, so the tests run one at a
// time, each on a fresh database made from Game.sql in a folder of its own.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameDriverTests : IDisposable
{
  private readonly string dir;

  public GameDriverTests()
  {
    // A new folder per test, so no test sees a database another one changed.
    dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(dir);
    // The game opens "Game.mdb" by a relative name, which resolves against the working directory,
    // so that must be this folder.
    Directory.SetCurrentDirectory(dir);
    // Pooling=False closes the file for real when this block ends, so no pooled connection still
    // holds it when Dispose deletes the folder.
    using (SqliteConnection conn = new SqliteConnection("Data Source=Game.mdb;Pooling=False"))
    {
      conn.Open();
      SqliteCommand cmd = conn.CreateCommand();
      cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Game.sql"));
      cmd.ExecuteNonQuery();
    }
    Game.CurrentVendor = null;
    Game.CurrentShopper = null;
  }

  public void Dispose()
  {
    // Leaves the folder before deleting it, so the folder being deleted is not the current
    // directory.
    Directory.SetCurrentDirectory(Path.GetTempPath());
    Directory.Delete(dir, true);
  }

  // Types the lines at the game's prompts and returns what it printed.
  private static string Play(params string[] lines)
  {
    StringWriter output = new StringWriter();
    // The trailing newline ends the last line, so the final "quit" is read like the others.
    Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));
    Console.SetOut(output);
    GameDriver.Main();
    return output.ToString();
  }

  [Fact]
  public void UnknownCommandPrintsHelpAndQuitEnds()
  {
    string output = Play("hello", "quit");
    Assert.Contains("The following commands are available:", output);
    Assert.Contains("product -- product admin", output);
  }

  private static Player FindPlayer(string name)
  {
    return new PlayerDb().FindPlayer(name);
  }

  private static decimal Balance(string name)
  {
    decimal bal;
    new PlayerDb().GetBalance(name, out bal);
    return bal;
  }

  private static Product FindProduct(string vendor, string name)
  {
    return new ProductDb(vendor).FindProduct(name);
  }

  [Fact]
  public void ShopperLoginResetsBalanceShowsListAndLogsOut()
  {
    new PlayerDb().SetBalance("Ann", 12.00m);
    string output = Play("shopper", "Ann", "aaa", "logout", "quit");
    Assert.Contains("Welcome, Ann", output);
    Assert.Contains("beanie baby", output);
    Assert.Contains("Ann has logged out", output);
    Assert.Equal(Game.StartBalance, Balance("Ann"));
    Assert.False(FindPlayer("Ann").Active);
  }

  [Fact]
  public void ShopperLoginRefusesUnknownNameWrongPasswordAndVendor()
  {
    // Three failed logins in a row, one per reason; none of them may leave either player marked
    // active.
    string output = Play("shopper", "Nobody", "x", "shopper", "Ann", "bad", "shopper", "Toyland", "ttt", "quit");
    Assert.Contains("Player not found", output);
    Assert.Contains("Illegal password", output);
    Assert.Contains("Not a shopper", output);
    Assert.Contains("Logged out", output);
    Assert.False(FindPlayer("Ann").Active);
    Assert.False(FindPlayer("Toyland").Active);
  }

  [Fact]
  public void ShopperVisitsListsAndBuys()
  {
    // Bob buys 10 airplane toys, which are on his list (mylist then shows 90 still needed), and 2
    // elephant guns, which are not, so that buy goes through with a warning.
    string output = Play("shopper", "Bob", "bbb", "visit", "toyland.com", "list",
      "buy", "airplane toy", "10", "mylist", "buy", "elephant gun", "2", "logout", "quit");
    Assert.Contains("Welcome to Toyland", output);
    Assert.Contains("elephant gun", output);
    Assert.Contains(new Item("airplane toy", 90).Show(), output);
    Assert.Contains("You bought an item not on your shopping list!", output);
    // Toyland's stock of 500 drops by what was bought: 490 and 498.
    Assert.Equal(490, FindProduct("Toyland", "airplane toy").Quantity);
    Assert.Equal(498, FindProduct("Toyland", "elephant gun").Quantity);
    // The cost moves from shopper to vendor: Toyland goes from 15000 to 15260 and Bob ends at
    // 4740, 260 each way.
    Assert.Equal(15260m, Balance("Toyland"));
    Assert.Equal(4740m, Balance("Bob"));
  }

  [Fact]
  public void ShopperBuyRefusesNoVendorUnknownUrlZeroAndTooMany()
  {
    // A buy before any visit and a visit to an unknown url are both refused; then at petworld.com
    // 0 fails as not positive and 501 as more than the 500 in stock.
    string output = Play("shopper", "Carl", "ccc", "buy", "visit", "nowhere.com", "list",
      "visit", "petworld.com", "buy", "dog bone", "0", "buy", "dog bone", "501",
      "buy", "dog bone", "334", "logout", "quit");
    Assert.Contains("Please visit a vendor", output);
    Assert.Contains("Vendor not found", output);
    Assert.Contains("Quantity must be positive", output);
    Assert.Contains("Insufficient quantity", output);
    Assert.Contains("Insufficient funds", output);
    // After all the refusals nothing has changed: stock, Carl's balance and Petworld's balance.
    Assert.Equal(500, FindProduct("Petworld", "dog bone").Quantity);
    Assert.Equal(Game.StartBalance, Balance("Carl"));
    Assert.Equal(15000m, Balance("Petworld"));
  }

  [Fact]
  public void VendorBuysFromWholesaler()
  {
    // Toyland spends 50 on 5 airplane toys, 15000 to 14950; dog bone is not among its products,
    // and the 14950 left does not cover 300 elephant guns.
    string output = Play("vendor", "Toyland", "ttt", "buy", "airplane toy", "5", "buy", "dog bone", "5",
      "buy", "elephant gun", "300", "logout", "quit");
    Assert.Contains("Your inventory:", output);
    Assert.Contains("Toyland has logged out", output);
    Assert.Equal(9995, FindProduct("Wholesaler", "airplane toy").Quantity);
    Assert.Equal(505, FindProduct("Toyland", "airplane toy").Quantity);
    Assert.Equal(14950m, Balance("Toyland"));
    Assert.Contains("Product not found", output);
    Assert.Contains("Insufficient funds", output);
    // Neither refused buy takes anything from the wholesaler's 10000.
    Assert.Equal(10000, FindProduct("Wholesaler", "dog bone").Quantity);
    Assert.Equal(10000, FindProduct("Wholesaler", "elephant gun").Quantity);
  }

  [Fact]
  public void VendorAddsDeletesAndListsProducts()
  {
    // fruit basket is added at price 20 with no stock; zebra is refused because the wholesaler
    // doesn't carry it.
    string output = Play("vendor", "Petworld", "ppp", "add", "fruit basket", "20", "add", "zebra",
      "delete", "dog bone", "mylist", "wlist", "logout", "quit");
    Assert.Contains("Product not available at wholesale", output);
    Assert.Contains("Balance = ", output);
    Assert.Contains("elephant gun", output);
    Product basket = FindProduct("Petworld", "fruit basket");
    Assert.Equal(0, basket.Quantity);
    Assert.Equal(20m, basket.Price);
    Assert.Null(FindProduct("Petworld", "dog bone"));
    Assert.Null(FindProduct("Petworld", "zebra"));
  }

  [Fact]
  public void PlayerAdminLogsInAndOut()
  {
    // The second login of Bob fails as already active, and the second logout as inactive.
    string output = Play("player", "login", "Bob", "bbb", "login", "Bob", "bbb",
      "logout", "Bob", "logout", "Bob", "quit", "quit");
    Assert.Contains("Welcome, Bob", output);
    Assert.Contains("Player already active", output);
    Assert.Contains("Bob has logged out", output);
    Assert.Contains("Player inactive", output);
    Assert.False(FindPlayer("Bob").Active);
  }

  [Fact]
  public void PlayerAdminAddsShopperAndVendorWithUrl()
  {
    // Role 1 adds a shopper; role 2 adds a vendor and then asks for its url. Adding Ann again must
    // leave her record as it was, which find shows at balance 5000.
    string output = Play("player", "add", "Dan", "ddd", "100", "1",
      "add", "Zoo", "zzz", "900", "2", "zoo.com", "add", "Ann", "x", "1", "1", "find", "Ann", "quit", "quit");
    Assert.Contains("Url has been added", output);
    Assert.Contains("Ann\t5000\tNot Active", output);
    Assert.IsType<Shopper>(FindPlayer("Dan"));
    Assert.Equal(900m, Balance("Zoo"));
    Assert.Equal("Zoo", new VendorData().FindVendor("zoo.com").Name);
  }

  [Fact]
  public void PlayerAdminFindsAndListsVendorsWithTheirUrls()
  {
    string output = Play("player", "find", "Toyland", "list", "quit", "quit");
    Assert.DoesNotContain("someurl.com", output);
    // A vendor's line ends with its url; the list counts all six players.
    Assert.Contains("Toyland\t15000\tNot Active\ttoyland.com", output);
    Assert.Contains("Count = 6", output);
    Assert.Contains("Foodstore\t15000\tNot Active\tfoodstore.com", output);
  }

  [Fact]
  public void PlayerAdminDeletesVendorAndItsUrl()
  {
    Play("player", "delete", "Petworld", "quit", "quit");
    Assert.Null(FindPlayer("Petworld"));
    // Deleting a vendor removes its url as well, and the count drops from 6 to 5.
    Assert.Null(new VendorData().FindUrl("Petworld"));
    Assert.Equal(5, new PlayerDb().Count);
  }

  [Fact]
  public void PlayerAdminAnswersUnknownNames()
  {
    string output = Play("player", "find", "Nobody", "delete", "Nobody", "login", "Nobody", "x",
      "logout", "Nobody", "what", "quit", "quit");
    // find, delete, login and logout each answer "Player not found" once; "what" prints the help,
    // and the count stays at 6.
    Assert.Equal(4, output.Split("Player not found").Length - 1);
    Assert.Contains("list    -- list player information", output);
    Assert.Equal(6, new PlayerDb().Count);
  }

  [Fact]
  public void ProductAdminKeepsAVendorsProducts()
  {
    // Product admin changes quantity and price by adding the amount given: cake starts at 4 and
    // 2.50, then 4 + 3 = 7 and 2.50 - 0.50 = 2.00.
    string output = Play("product", "vendor", "Foodstore", "list",
      "add", "cake", "4", "2.50", "changeq", "cake", "3", "changep", "cake", "-0.50", "find", "cake",
      "delete", "fruit basket", "vendor", "Toyland", "quit", "quit");
    Assert.Contains("Vendor = Foodstore", output);
    Assert.Contains("Count = 2", output);
    Product cake = FindProduct("Foodstore", "cake");
    Assert.Equal(7, cake.Quantity);
    Assert.Equal(2.00m, cake.Price);
    Assert.Contains(cake.Show(), output);
    Assert.Null(FindProduct("Foodstore", "fruit basket"));
  }

  [Fact]
  public void ProductAdminRefusesUnknownVendorProductAndPrice()
  {
    // airplane toy is already on Toyland's list, and changeq on an unknown product reports "0 rows
    // updated"; a zero price is refused, so zebra is never added.
    string output = Play("product", "vendor", "Nobody", "vendor", "Toyland", "add", "airplane toy", "1", "1",
      "find", "zebra", "changeq", "zebra", "1", "add", "zebra", "1", "0", "what", "quit", "quit");
    Assert.Contains("Vendor not found", output);
    Assert.Contains("Product not found", output);
    Assert.Contains("0 rows updated", output);
    Assert.Contains("Price must be positive", output);
    Assert.Contains("vendor  -- new vendor", output);
    Assert.Null(FindProduct("Toyland", "zebra"));
  }

  [Fact]
  public void DeleteOnAnEmptyProductListIsRefused()
  {
    // A vendor with a url but no products, so both delete paths meet an empty list.
    new PlayerDb().AddPlayer("Zoo", "zzz", 900m, (int)PlayerRole.Vendor);
    new VendorData().AddUrl("Zoo", "zoo.com");
    string output = Play("vendor", "Zoo", "zzz", "delete", "cake", "logout",
      "product", "vendor", "Zoo", "delete", "cake", "vendor", "Toyland", "quit", "quit");
    // The vendor menu and product admin each report the empty list once.
    Assert.Equal(2, output.Split("List is empty").Length - 1);
  }
}
