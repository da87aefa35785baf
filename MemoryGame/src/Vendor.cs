/*
 * A vendor with its own ProductList, named after the vendor, and a url. Sell is the vendor's side
 * of a shopper's purchase: it lowers stock and credits the vendor through Game.players.
 */
using System.Collections;

public class Vendor : Player {
  private ProductList m_prods;
  public string Url;

  public Vendor(string name, string pwd, decimal bal)
		: base (name, pwd, bal) {
    m_prods= new ProductList(name);
  }

  public override string Prompt() {
    return "V> ";
  }

  public override string ToString () {
    return  base.ToString() + "   " + Url;
  } 
  
  public IProductList Products {
    get {return m_prods;}
  }
  
  public IList GetProducts() {
	  return m_prods.GetProducts();
  }
  
  /// <summary>
  /// Example: Toyland sells 4 "elephant gun" at 55.00, so stock goes from 500 to 496, the balance
  /// rises by 220 and price returns 55.00. Price stays 0 when the sale fails.
  /// </summary>
  public string Sell (string prodName, int qty, out decimal price) {
    	price = 0;
		Product itm = m_prods.FindProduct(prodName);
    	if (itm == null)
			return "Product not found";
    	else if (itm.Quantity < qty)
			return "Insufficient quantity";
    	else {
			string result = m_prods.ChangeQuantity(prodName, -qty);
			if (result != "OK")
				return result;
      			// vendor receives qty*price
			Game.players.ChangeBalance(Name, qty*itm.Price);
      			price = itm.Price;
      			return "OK";
		}
     }
}
