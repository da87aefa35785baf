/*
 * Item pairs a name with a quantity. ItemList keeps Items in an ArrayList, unique by exact,
 * case-sensitive name, and finds them with a linear scan. Adding, deleting and changing quantity
 * return "OK" or a message instead of throwing. Product and ProductList build on these two types.
 */
using System;
using System.Collections;


public class Item {
  public string Name;
  public int Quantity;

  public Item(string n, int qty) {
    Name = n;
    Quantity = qty;
  }

  public override string ToString() {
    // Name is left-aligned in 15 columns and the quantity right-aligned in 6.
    return String.Format
	  ("{0, -15}   {1, 6:D}", Name, Quantity);
  }

}

// List of Items
public class ItemList: IItemList {
	
  /// <summary>
  /// Protected so ProductList can return this same list from GetProducts.
  /// </summary>
  protected ArrayList m_list;
  public ItemList() {m_list = new ArrayList();}

  public int Count {
    get {return m_list.Count;}
  }

  /// <summary>
  /// Lets subclasses add an already built Item, such as a Product, under the same duplicate-name
  /// rule.
  /// </summary>
  protected string AddItem (Item itm) {
	if (FindItem(itm.Name) != null)
	  return "Item "+itm.Name+" is already on list";
	else {
	  m_list.Add(itm);
	  return "OK";
	}
  }

  public string AddItem(string name, int qty) {
	if (FindItem(name)!=null)
	  return "Item "+name+" is already on list";
	else {
	  Item itm = new Item(name, qty);
	  m_list.Add(itm);
	  return "OK";
	}
  }

  public string DeleteItem (string name) {
	 // An empty list reports "List is empty" ahead of "Item not found".
	 if (Count == 0)
	   return "List is empty";
	 Item itm = FindItem(name);
	 if (itm == null)
	   return "Item not found";
	 else {
	   m_list.Remove(itm);
	   return "OK";
	 }
  }

  public Item FindItem (string name) {
	foreach (Item itm in m_list) {
	  if (itm.Name == name)
	    return itm;
	}
	return null;
  }

  /// <summary>
  /// No bounds check is made, so a quantity can go below zero.
  /// </summary>
  public string ChangeQuantity (string name, int delta) {
    Item itm = FindItem(name);
	if (itm == null)
	  return "Item not found";
	else {
	  itm.Quantity += delta;
	  return "OK";
	}
  }

  /// <summary>
  /// Returns the internal ArrayList itself, so callers that change it change this list.
  /// </summary>
  public IList GetItems() {
	return m_list;
  }
}
