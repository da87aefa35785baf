/*
 * Holds the wholesaler's stock in a ProductList named "Wholesaler", exposed through Products and
 * VendorName. Sell lowers stock and reports the unit price. Charging the buyer is left to
 * Game.VendorBuy.
 */
using System.Collections;

public class Wholesaler {
   private ProductList m_list;
   private IProductList iprods;

   public Wholesaler() {
     m_list = new ProductList("Wholesaler");
     iprods = m_list;
   }

    public string Sell(string prodName, int qty, out decimal price) {
      price = 0;
      // Asking for more than the stock on hand is refused before any change is made.
      Product itm = iprods.FindProduct(prodName);
      if (itm == null)
	return "Product not found";
      else if (itm.Quantity < qty)
	return "Insufficient quantity";
      else {
	string result = iprods.ChangeQuantity(prodName, -qty);
	if (result != "OK")
	  return result;
	// price is set only on success; the caller multiplies it by qty to charge the buyer.
	price = itm.Price; // no change to wholesaler's balance
	return "OK";
      }
    }

    public IProductList Products {
      get {return m_list;}
    }

	public IList GetProducts() {
		return iprods.GetProducts();
	}
	
	/// <summary>
	/// The same ProductList object as Products, seen only through its vendor name.
	/// </summary>
	public IVendorName VendorName {
		get {return m_list;}
	}
}
