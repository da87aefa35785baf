/*
 * Interfaces through which Game and VendorData reach the lists: items, products, player
 * administration, login and balances, vendor urls, the vendor name and the disqualification event.
 * PlayerList implements the player, vendor-url and event interfaces, while ProductList implements
 * the product list and vendor name. Operations report their outcome as a string, "OK" on success
 * or a message otherwise.
 */
using System.Collections;

/// <summary>
/// Signature of the Disqualified event; the args carry the player's name and the balance at the
/// moment it went negative.
/// </summary>
public delegate void PlayerEventHandler (object sender, PlayerEventArgs ev);

public interface IItems {
  int Count {get;}
  string AddItem (string name, int qty);
  string DeleteItem (string name);			
  Item FindItem (string name);				 
  /// <summary>
  /// The delta is added to the current quantity, so a negative value removes stock.
  /// </summary>
  string ChangeQuantity(string name, int delta);
}

public interface IProducts 
{
	int Count {get;}
	string AddProduct (string name, int qty, decimal price);
	string DeleteProduct (string name);
	Product FindProduct(string name);
	string ChangeQuantity(string name, int delta);
	/// <summary>
	/// The delta is added to the current price; it is not the new price.
	/// </summary>
	string ChangePrice(string name, decimal delta);
	
}

public interface IItemList : IItems {
  IList GetItems();
}

public interface IProductList : IProducts {
  IList GetProducts();
}

public interface IPlayerAdmin {
  int Count {get;}
  string AddPlayer (string name, string pwd, decimal bal, int roleId);
  Player FindPlayer (string name);
  string DeletePlayer (string name);
  IList GetPlayers();
}

public interface IPlayer {
  string Login (string name, string pwd, out Player play);
  string Logout (string name);
  string ChangeBalance (string name, decimal delta);
  string GetBalance (string name, out decimal bal);
  string SetBalance (string name, decimal bal);
}

  public interface IVendorName {
    string VendorName {get; set;}
  }

public interface IVendorAdmin
{
	string FindUrl(string name);
	string AddUrl(string name, string url);
	string DeleteUrl(string name);
}

public interface IVendorInfo {
	Vendor FindVendor(string url);
}

public interface IPlayerEvents {
	event PlayerEventHandler Disqualified;
}
