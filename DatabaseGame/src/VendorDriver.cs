/*
 * Runs a console command loop for a logged-in vendor, reading each command with a shared
 * InputWrapper and dispatching on its exact text. Commands act through Game's statics: the current
 * vendor, the player store for logout and balance, and the supplier's product list. A failing
 * command prints its exception message and the loop prompts again.
 */
using System;
using System.Collections;

public class VendorDriver {
    private static InputWrapper iw = new InputWrapper();
    /// <summary>
    /// Runs until a successful logout or the end of input; the current vendor is set here and
    /// cleared only on logout.
    /// </summary>
    public static void Loop(Vendor vend) {
        Console.WriteLine("Your inventory:"); 
        ShowList(vend.GetList());
        // Stored before the first prompt because the loop reads the vendor through
        // Game.CurrentVendor, not through the parameter.
        Game.CurrentVendor = vend;
        Console.WriteLine("Enter command, logout when done");
        string cmd = iw.getString(Game.CurrentVendor.Prompt());
        while (cmd != null) {
            try {
            if (cmd.Equals("logout")) {
                string vendName = Game.CurrentVendor.Name;
                string res = Game.players.Logout(vendName);
                // On failure the vendor stays current and the loop keeps prompting.
                if (res == "OK") {
                    Game.CurrentVendor = null;
                    Console.WriteLine("{0} has logged out", vendName);
                    // Leaving here skips the prompt at the bottom, which would otherwise call
                    // Prompt on the cleared vendor.
                    break;
                } else 
                    Console.WriteLine(res);
            } else if (cmd.Equals("buy")) {
                // Buy product from wholesaler
                string prodName = iw.getString("product name: ");
                int qty = iw.getInt("quantity: ");
                string res = Game.VendorBuy(prodName, qty);
                Console.WriteLine(res);
            } else if (cmd.Equals("add")) {
                string prodName = iw.getString("product name: ");
                // Only names the wholesaler stocks can be listed.
                Product prod = Game.Supplier.Products.FindProduct(prodName);
                if (prod != null) {
                    // A new listing starts with zero stock; price is the only value read.
                    int qty = 0;
                    decimal price = iw.getDecimal("price: ");
                    string res = Game.CurrentVendor.Products.AddProduct(prodName, qty, price);
                    Console.WriteLine(res);
                } else 
                    Console.WriteLine("Product not available at wholesale");
            } else if (cmd.Equals("delete")) {
                string prodName = iw.getString("product name: ");
                string res = Game.CurrentVendor.Products.DeleteProduct(prodName);
                Console.WriteLine(res);
            } else if (cmd.Equals("mylist")) {
                string name = Game.CurrentVendor.Name;
                decimal bal;
                string res = Game.players.GetBalance(name, out bal);
                // When the balance lookup fails the reason is printed instead of the inventory.
                if (res == "OK") {
                    Console.WriteLine("Balance = {0:C}", bal);
                    ShowList(Game.CurrentVendor.GetList());
                } else
                    Console.WriteLine(res);
            } else if (cmd.Equals("wlist")) {
                ShowList(Game.Supplier.GetList());
            } else 
                help();
            } catch (Exception e) {
                Console.WriteLine("Exception: {0}", e.Message);
            }
            // Reached after both successful and failed commands, since it sits outside the try.
            cmd = iw.getString(Game.CurrentVendor.Prompt());
        }
    }
    /// <summary>
    /// foreach casts each element to Product, so a list holding anything else throws.
    /// </summary>
    private static void ShowList(IList list) {
        foreach (Product prod in list) 
            Console.WriteLine(prod.Show());
    }
    private static void ShowItemList(IList list) {
        // Each item line is indented by three spaces.
        foreach (Item prod in list) {
            Console.Write("   ");
            Console.WriteLine(prod.Show());
        }
    }
    private static void help() {
        Console.WriteLine("The following commands are available:");
        Console.WriteLine("\tlogout  -- logout current vendor");
        Console.WriteLine("\tbuy     -- buy from wholesaler");
        Console.WriteLine("\tadd     -- add a product to product list");
        Console.WriteLine("\tdelete  -- delete a product from product list");
        Console.WriteLine("\tmylist  -- list products of current vendor");
        Console.WriteLine("\twlist   -- list products of wholesaler");
    }
}
