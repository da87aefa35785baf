/*
 * Product adds a price to Item. ProductList is an ItemList of Products that also carries a vendor
 * name, and it serves both as the wholesaler's stock and as each vendor's stock. AddProduct goes
 * through ItemList's protected AddItem, so the duplicate-name rule applies to products too.
 */
using System;
using System.Collections;

  public class Product : Item {
	public decimal Price;
	public Product(string n, int qty, decimal p) : base(n,qty) {
	  Price = p;
	}
	public override string ToString () {
	  // The price is appended as currency, right-aligned in 10 columns.
	  return base.ToString() + "   " + String.Format ("{0,10:C}", Price);
	}
  }

  // List of Products
  public class ProductList : ItemList, IProductList, IVendorName {
	
	private string m_VendorName;
	public string VendorName {
		get {return m_VendorName;}
		set {m_VendorName = value;}
	}
	
	public ProductList (string name) {
		VendorName = name;
	}
	
	public string AddProduct (string name, int qty, decimal price) {
		// A zero or negative price is refused; the quantity is not checked.
		if (price <= 0.0m)
			return "Price must be positive";
		else {
			Product itm = new Product(name, qty, price);
			return AddItem(itm);
		}
	}

	public Product FindProduct(string name) {
	  // The cast assumes every entry is a Product, as AddProduct creates; a null from FindItem
	  // passes through as null.
	  return (Product)FindItem(name);
	}

	public string DeleteProduct (string name) {
	   return DeleteItem(name);
	}

	/// <summary>
	/// Hides ItemList.ChangeQuantity and simply forwards to it, to satisfy IProducts.
	/// </summary>
	public new string ChangeQuantity(string name, int delta) {
	  return base.ChangeQuantity(name, delta);
	}

	/// <summary>
	/// The delta is added, so 15.00 with -2.50 gives 12.50; nothing checks that the result stays
	/// positive.
	/// </summary>
	public string ChangePrice(string name, decimal delta) {
	  Product itm = FindProduct(name);
	  if (itm == null)
		return "Not found";
	  else {
	    itm.Price += delta;
	    return "OK";
	  }
	}

	public IList GetProducts() {
		return m_list;
	}
  }
