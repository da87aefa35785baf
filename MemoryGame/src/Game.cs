/*
 * Holds the whole game state in static fields: one player list, one wholesaler, and the vendor and
 * shopper currently in play. InitGame must run before anything else. It first calls SetInterfaces,
 * which binds the interface fields to the player list and the wholesaler's product list. It then
 * seeds the wholesaler's stock, three shoppers and three vendors with their own stock and urls,
 * and subscribes the disqualification handler. VendorBuy moves stock from the wholesaler to
 * CurrentVendor and charges the vendor. ShopperBuy moves stock from CurrentVendor to
 * CurrentShopper, charges the shopper and lowers the shopper's shopping list.
 */
using System;


public class PlayerEventArgs : EventArgs {
  public string Name;
  public decimal Balance;
  public PlayerEventArgs(string name, decimal bal) {
    Name = name;
    Balance = bal;
  }
}


public enum PlayerRole {Shopper = 1, Vendor = 2}

public class Game {

   public readonly static decimal StartBalance = 5000M;
   public static PlayerList players = new PlayerList();
   public static Wholesaler whole = new Wholesaler();
   public static Vendor CurrentVendor = null;
   public static Shopper CurrentShopper = null;
   public static IPlayer iplay;
   public static IPlayerAdmin iplayadm;
   public static IVendorAdmin ivendadm;
   public static IProductList iprods;
   public static IVendorName ivendname;
   public static VendorData vendata = new VendorData();
   public static IPlayerEvents iplayev;

 public static void InitGame() {
   // Must come first, because iprods, iplayadm, ivendadm and iplayev stay null until SetInterfaces
   // assigns them.
   SetInterfaces();
   
   //products available from the wholesaler
	iprods.AddProduct("airplane toy", 10000, 10.00m);	
	iprods.AddProduct("beanie baby", 10000, 15.00m);
	iprods.AddProduct("cat carrier", 10000, 25.00m);
	iprods.AddProduct("dog bone", 10000, 5.00m);
	iprods.AddProduct("elephant gun", 10000, 50.00m);
	iprods.AddProduct("fruit basket", 10000, 10.00m);
	
	//shoppers
	iplayadm.AddPlayer("Ann", "aaa", 5000.00m, (int) PlayerRole.Shopper);
	iplayadm.AddPlayer("Bob", "bbb", 5000.00m, (int) PlayerRole.Shopper);
	iplayadm.AddPlayer("Carl", "ccc", 5000.00m, (int) PlayerRole.Shopper);

	//1st vendor - toyland
	iplayadm.AddPlayer("Toyland", "ttt", 15000.00m, (int) PlayerRole.Vendor); 
	// The cast holds because AddPlayer builds a Vendor for the Vendor role id. A vendor's listed
	// price is its resale price: an airplane toy costs 10.00 from the wholesaler and sells for
	// 15.00 here.
	Vendor vendor = (Vendor) iplayadm.FindPlayer("Toyland");
	vendor.Products.AddProduct("airplane toy", 500, 15.00m);
	vendor.Products.AddProduct("beanie baby", 500, 25.00m);
	vendor.Products.AddProduct("elephant gun", 500, 55.00m);
	// The url set here is the value VendorData.FindVendor compares against.
	ivendadm.AddUrl("Toyland", "toyland.com");

	//2nd vendor - petworld
	iplayadm.AddPlayer("Petworld", "ppp", 15000.00m, (int) PlayerRole.Vendor);
	vendor = (Vendor) iplayadm.FindPlayer("Petworld");
	vendor.Products.AddProduct("cat carrier", 500, 35.00m);
	vendor.Products.AddProduct("dog bone", 500, 15.00m);
	ivendadm.AddUrl("Petworld", "petworld.com");

	//3rd vendor - foodstore
	iplayadm.AddPlayer("Foodstore", "fff", 15000.00m, (int) PlayerRole.Vendor);
	vendor = (Vendor) iplayadm.FindPlayer("Foodstore");
	vendor.Products.AddProduct("dog bone", 500, 10.00m);
	vendor.Products.AddProduct("fruit basket", 500, 15.00m);
	ivendadm.AddUrl("Foodstore", "foodstore.com");
	
	// From here on, DisqualifiedHandler runs whenever ChangeBalance or SetBalance leaves a balance
	// below zero.
	iplayev.Disqualified += new PlayerEventHandler(DisqualifiedHandler); 
 }
 
 private static void SetInterfaces() {
	iplay = players;
	iplayadm = players;
	ivendadm = players;
	iprods = whole.Products;
	ivendname = whole.VendorName;
	iplayev = players;
 }

  /// <summary>
  /// Example: a vendor buys 10 "airplane toy". Wholesaler stock goes from 10000 to 9990 at price
  /// 10.00, the vendor's balance goes from 15000 to 14900, and the vendor's stock goes from 500 to
  /// 510. Wholesaler stock is lowered before the vendor is charged, so a failed ChangeBalance
  /// leaves it lowered.
  /// </summary>
  public static string VendorBuy(string prodName, int qty) {
    decimal price;
    // The stock bought is added to the vendor's own entry, so the vendor must list the product.
    if (CurrentVendor.Products.FindProduct(prodName) == null)
      return "Item not found";
    string result = whole.Sell(prodName, qty, out price);
    if (result != "OK")
      return result;
     // Vendor pays wholesaler: balance decreaes by qty*price
    result = players.ChangeBalance(
      CurrentVendor.Name, -qty*price);
    if (result == "OK") {
      // A positive delta adds stock to the product the vendor lists, as checked above.
      result = CurrentVendor.Products.ChangeQuantity(prodName, qty);
    }
    return result;
  }

  /// <summary>
  /// Example: Ann buys 20 "beanie baby" from Toyland at 25.00. Toyland's stock goes from 500 to 480
  /// and its balance rises by 500, Ann's balance goes from 5000 to 4500, and her list entry goes
  /// from 200 to 180.
  /// </summary>
  public static string ShopperBuy(string prodName, int qty) {
    decimal price;
    string result = CurrentVendor.Sell(prodName, qty, out price);
    if (result != "OK")
      return result;
    // Shopper pays vendor: balance decreaes by qty*price
    result = players.ChangeBalance(CurrentShopper.Name, -qty*price);
    if (result == "OK") {
      // The purchase has already gone through by this point. An item missing from the list only
      // changes the message, and buying more than listed drives the entry below zero.
      result = CurrentShopper.Items.ChangeQuantity(prodName, -qty);
      if (result == "Item not found")
        result = "You bought an item not on your shopping list!";
    }
    return result;
  }

  /// <summary>
  /// Prints the disqualified player's name and the negative balance that triggered the event,
  /// formatted as currency.
  /// </summary>
  public static void DisqualifiedHandler (object sender, PlayerEventArgs ev) {
    Console.WriteLine("Player {0} has been disqualified", ev.Name);
    Console.WriteLine("Balance = {0:C}", ev.Balance);
  }

}
