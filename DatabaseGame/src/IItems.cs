/// <summary>
/// Operations on named items with quantities; most results are status strings.
/// </summary>
interface IItems {
    int Count {get;}
    string AddItem(string name, int qty);
    string DeleteItem(string name);
    Item FindItem(string name);
    string ChangeQuantity(string name, int delta);
}
