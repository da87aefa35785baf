using System;
using System.Collections;

// One round of the game kept in memory: a vendor buys from the wholesaler, then a shopper buys
// from that vendor, found by its url.
public class Example {
  public static void Main() {
    Game.InitGame();
    Player play;

    Console.WriteLine("Toyland logs in: {0}", Game.iplay.Login("Toyland", "ttt", out play));
    Game.CurrentVendor = (Vendor) play;
    Console.WriteLine("Toyland buys 100 beanie babies: {0}", Game.VendorBuy("beanie baby", 100));

    Console.WriteLine("Ann logs in: {0}", Game.iplay.Login("Ann", "aaa", out play));
    Game.CurrentShopper = (Shopper) play;
    Game.CurrentVendor = Game.vendata.FindVendor("toyland.com");
    Console.WriteLine("Ann visits toyland.com: {0}", Game.CurrentVendor.Name);
    Console.WriteLine("Ann buys 20 beanie babies: {0}", Game.ShopperBuy("beanie baby", 20));

    Show("Players:", Game.iplayadm.GetPlayers());
    Show("Wholesaler:", Game.whole.GetProducts());
    Show("Toyland:", Game.CurrentVendor.GetProducts());
    Show("Ann's shopping list:", Game.CurrentShopper.GetShoppingList());
  }

  private static void Show(string title, IList list) {
    Console.WriteLine(title);
    foreach (object entry in list)
      Console.WriteLine(entry);
  }
}
