/// <summary>
/// Player session and balance operations keyed by name, returning status strings; PlayerRole
/// numbers the shopper and vendor roles.
/// </summary>
public interface IPlayer {
    string Login(string name, string pwd, out Player play);
    string Logout(string name);
    string ChangeBalance(string name, decimal delta);
    string GetBalance(string name, out decimal bal);
    string SetBalance(string name, decimal bal);
}

public enum PlayerRole {
        Shopper = 1,
        Vendor = 2
}
