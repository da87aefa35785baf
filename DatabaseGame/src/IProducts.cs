/*
 * IProducts manages named products with quantity and price, mostly returning status strings;
 * IProductList adds GetProducts to list them.
 */
using System.Collections;

interface IProductList : IProducts {
    IList GetProducts();
}
interface IProducts {
    int Count {get;}
    string AddProduct(string name, int qty, decimal price);
    string DeleteProduct(string name);
    Product FindProduct(string name);
    string ChangeQuantity(string name, int delta);
    string ChangePrice(string name, decimal delta);
}
