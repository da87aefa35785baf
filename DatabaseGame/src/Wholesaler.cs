/*
 * Sells from the wholesaler's product table: Sell checks existence and stock, decrements the
 * quantity, then reports the unit price.
 */
using System.Collections;

public class Wholesaler {
    private ProductDb m_list;
    public Wholesaler() {
        m_list = new ProductDb("Wholesaler");
    }
    public string Sell(string prodName, int qty, out decimal price) {
        price = 0;
        Product prod = m_list.FindProduct(prodName);
        if (prod == null) 
            return "Product not found";
        if (prod.Quantity < qty)
            return "Insufficient quantity";
        string res = m_list.ChangeQuantity(prodName, -qty);
        if (res != "OK") 
            return res;
        // The price is per unit from the lookup, not multiplied by qty; every earlier failure
        // return leaves it 0.
        price = prod.Price;
        return "OK"; 
    }
    public IList GetList() {
        return m_list.GetProducts(); 
    }
    public ProductDb Products {
        get { return m_list; }
    }
}
