using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;   // Required for use of IList
public class Game
{
  public const decimal StartBalance = 5000;
  public static IPlayer players = new PlayerDb();
  public static Shopper CurrentShopper;  // Makes CurrentShopper visible to the GameDriver class below.
  public static Vendor CurrentVendor;      // Makes CurrentVendor visible to the GameDriver class below.
  public static Wholesaler Supplier = new Wholesaler();  // Initializes Supplier

  /// <summary>
  /// Allows a logged in shopper to buy from a specific vendor
  /// </summary>
  /// <param name="prodName"></param>
  /// <param name="qty"></param>
  /// <returns></returns>
  public static string ShopperBuy(string prodName, int qty)  // Handles Shopper selecting a quantity of product.
  {
    decimal price;  // the unit price returned by the vendor

    // ShopperBuy checks this itself even though Vendor.Sell repeats it, so a zero or negative
    // quantity never reaches the vendor or the balance.
    if (qty <= 0)
      return "Quantity must be positive";

    string ans = CheckFunds(CurrentShopper.Name, CurrentVendor.Products, prodName, qty);
    if (ans != "OK")
      return ans;

    // First, Game talks to CurrentVendor.
    ans = CurrentVendor.Sell(prodName, qty, out price);
    if (ans != "OK")
      return ans;

    // Second, Game talks to PlayerDb
    ans = players.ChangeBalance(CurrentShopper.Name, -qty * price);
    // An early return here or below does not undo the earlier steps. The vendor's stock and
    // proceeds stay changed.
    if (ans != "OK")
      return ans;

    // Third, Game talks to CurrentShopper
    // The shopping list holds quantities still wanted, so a purchase counts it down. A product not
    // on the list is still bought, and the shopper is told so.
    ans = CurrentShopper.Items.ChangeQuantity(prodName, -qty);
    if (ans == "Not found")
      return "You bought an item not on your shopping list!";
    if (ans != "OK")
      return ans;

    return "OK";
  }

  /// <summary>
  /// Allows a Vendor to buy from the Supplier
  /// </summary>
  /// <param name="prodName"></param>
  /// <param name="qty"></param>
  /// <returns></returns>
  public static string VendorBuy(string prodName, int qty)  // Handles Vendor selecting a quantity of raw material
  {
    decimal price;

    if (qty <= 0)
      return "Quantity must be positive";

    // The stock bought goes to the vendor's own product row, so the vendor must list the product.
    if (CurrentVendor.Products.FindProduct(prodName) == null)
      return "Product not found";
    string ans = CheckFunds(CurrentVendor.Name, Supplier.Products, prodName, qty);
    if (ans != "OK")
      return ans;

    // First, Game talks to Supplier
    ans = Supplier.Sell(prodName, qty, out price);
    if (ans != "OK")
      return ans;

    // Second, Game talks to to PlayerDb
    ans = players.ChangeBalance(CurrentVendor.Name, -qty * price);
    if (ans != "OK")
      return ans;

    // Third, Game talks to CurrentVendors
    // This only updates an existing product row for the current vendor, checked above.
    ans = CurrentVendor.Products.ChangeQuantity(prodName, qty);
    if (ans != "OK")
      return ans;
    else
      return "OK";
  }

  /// <summary>
  /// Refuses a purchase that costs more than the buyer's balance, before any stock or money moves.
  /// A product the seller lacks, or has too few of, is left for its Sell to refuse.
  /// </summary>
  private static string CheckFunds(string buyer, ProductDb seller, string prodName, int qty)
  {
    Product prod = seller.FindProduct(prodName);
    decimal bal;
    players.GetBalance(buyer, out bal);
    if (prod != null && prod.Quantity >= qty && qty * prod.Price > bal)
      return "Insufficient funds";
    return "OK";
  }
}

public class GameDriver
{
  static InputWrapper iw = new InputWrapper(); //  Declares and instantiates a InputWrapper object

  public static void Main()
  {
    Console.WriteLine("Enter command, quit to exit");
    string cmd = iw.getString(": "); //  Prompts for and receives user input, assigned to string, cmd.

    // A null from getString at end of input ends the loop, and so the program.
    while (cmd != null && !cmd.Equals("quit"))
    {
      if (cmd.Equals("shopper"))
      {
        Console.WriteLine("Please login");
        string name = iw.getString("name: ");
        string pwd = iw.getString("password: ");
        Player play;
        // A successful Login has already set Active in the database. Every branch that rejects the
        // player afterwards must log them out again, or the next login fails with "Player already
        // active".
        string ans = Game.players.Login(name, pwd, out play);
        if (ans == "OK")
        {
          // An exact type comparison, so only a Shopper itself passes and a subclass would not.
          if (play.GetType() == typeof(Shopper)) // compares the actual type with the desired type
          {
            // Every shopper login resets the stored balance to StartBalance. The in-memory copy is
            // set as well, because play was read before the update.
            ans = Game.players.SetBalance(name, Game.StartBalance);
            play.Balance = Game.StartBalance;
            if (ans == "OK")
            {
              Console.WriteLine("Welcome, {0}", play.Name);
              Console.WriteLine("Your balance is {0}", play.Balance);

              ShopperDriver.Loop((Shopper)play);
            }
            else
              Console.WriteLine(ans);
          }
          else
          {
            Console.WriteLine("Not a shopper");
            ans = Game.players.Logout(name);
            if (ans == "OK")
              Console.WriteLine("Logged out");
            else
              Console.WriteLine(ans);
          }
        }
        else
          Console.WriteLine(ans);
      }
      else if (cmd.Equals("vendor"))
      {
        Console.WriteLine("Please login");
        string name = iw.getString("name: ");
        string pwd = iw.getString("password: ");
        Player play;
        string ans = Game.players.Login(name, pwd, out play);
        if (ans == "OK")
        {
          // An exact type comparison, as in the shopper branch above.
          if (play.GetType() == typeof(Vendor))  // compares the actual type with the desired type
          {
            Console.WriteLine("Welcome, {0}", play.Name);
            Console.WriteLine("Your balance is {0}", play.Balance);

            VendorDriver.Loop((Vendor)play);
          }
          else
          {
            Console.WriteLine("Not a vendor");
            ans = Game.players.Logout(name);
            if (ans == "OK")
              Console.WriteLine("Logged out");
            else
              Console.WriteLine(ans);
          }
        }
        else
          Console.WriteLine(ans);
      }
      else if (cmd.Equals("player"))
        PlayerAdmin.Loop();

      else if (cmd.Equals("product"))
        ProductAdmin.Loop();

      else
        help();

      cmd = iw.getString(": ");
    }
  } // end of Main()

//////////////////////
// help
//////////////////////
  private static void help()
  {
    Console.WriteLine("The following commands are available:");
    Console.WriteLine("\tshopper -- shopper driver");
    Console.WriteLine("\tvendor  -- vendor driver");
    Console.WriteLine("\tplayer  -- player admin");
    Console.WriteLine("\tproduct -- product admin");
    Console.WriteLine("\tquit    -- exit the program");
  }
} // end of GameDriver class

/// <summary>
/// Shortcut for console input.
/// </summary>
class InputWrapper
{
  public int getInt(string prompt)
  {
    Console.Write(prompt);
    string input = Console.ReadLine();
    // Convert throws on text that is not a number. The admin and shopper loops catch this, but
    // Main does not.
    return Convert.ToInt32(input);
  }

  public double getDouble(string prompt)
  {
    Console.Write(prompt);
    string input = Console.ReadLine();
    // Convert throws on text that is not a number.
    return Convert.ToDouble(input);
  }

  public decimal getDecimal(string prompt)
  {
    Console.Write(prompt);
    string input = Console.ReadLine();
    // Convert throws on text that is not a number.
    return Convert.ToDecimal(input);
  }

  public string getString(string prompt)
  {
    Console.Write(prompt);
    string input = Console.ReadLine();
    // Returns null at end of input, which ends each command loop.
    return input;
  }
} // end of InputWrapper

/// <summary>
/// This Item class replaces the ScrapbookItem class.
/// Items listed on a group of player shopping lists.
/// </summary>
public class Item
{

  public string Name;
  public int Quantity;
  public Item(string n, int qty)
  {
    Name = n;
    Quantity = qty;
  }

  public string Show()
  {
    // Left-aligns the name in 15 columns and right-aligns the quantity in 10. For example, "dog
    // bone" and 60 take up 27 characters.
    return string.Format("{0, -15}  {1,10}", Name, Quantity);
  }
} // end of Item

/// <summary>
/// This ItemList class manages each player's shopping list.
/// The shopping list contains a list of Items.
/// </summary> 
public class ItemList : IItemList, IItems
{
  private ArrayList m_list = new ArrayList();

  public int Count
  {
    get { return m_list.Count; }
  }
  public string AddItem(string name, int qty)
  {
    // Names are unique within a list. A duplicate is refused and the existing quantity is left as
    // it is.
    if (FindItem(name) != null)
      return "Item " + name + " is already on list";
    else
    {
      Item entry = new Item(name, qty);
      m_list.Add(entry);
      return "OK";
    }
  }

  public string DeleteItem(string name)
  {
    // The empty check comes first so an empty list reports "List is empty" rather than "Item not
    // found".
    if (Count == 0) return "List is empty";

    Item entry = FindItem(name);
    if (entry == null) return "Item not found";

    m_list.Remove(entry);
    return "OK";
  }

  /// <param name="name">The Item or product name</param>
  /// <returns>The Item with that name, or null if there is none.</returns>
  public Item FindItem(string name)
  {
    foreach (Item entry in m_list)
      if (entry.Name == name)
        return entry;
    return null;
  }

  public string ChangeQuantity(string name, int delta)
  {
    Item entry = FindItem(name);
    if (entry == null) return "Not found";
    // There is no lower bound, so the quantity can become zero or negative.
    entry.Quantity = entry.Quantity + delta;
    return "OK";
    
  }

  public IList GetItems()
  {
    // Returns the live internal list rather than a copy, so callers can change it.
    return m_list;
  }
} // end of ItemList

/// <summary>
/// The Player class represents a person. 
/// </summary>
public class Player
{
  public string Name;
  protected decimal m_balance;
  public bool Active;
  public string m_password;

  public decimal Balance
  {
    get { return m_balance; }
    set { m_balance = value; }
  }

  public Player()
  {
    //empty
  }

  public Player(string n, string pwd, decimal bal)
  {
    Name = n;
    m_password = pwd;
    m_balance = bal;
    Active = false;
  }

  public Player(string n, string pwd, decimal bal, bool isActive)
  {
    Name = n;
    m_password = pwd;
    m_balance = bal;
    Active = isActive;
  }

  /// <summary>
  /// The CheckPassword() method query whether the input string in the 
  /// Player constructor and the database are a match. 
  /// </summary>
  /// <param name="pwd"></param>
  /// <returns>Boolean true or false</returns>
  public bool CheckPassword(string pwd)
  {
    // Exact, case-sensitive comparison with the stored password.
    if (pwd == m_password)
      return true;
    else
      return false;
  }

  public virtual string Show()  //virtual methods can be redefined in a derived class
  {
    string state;
    if (Active)
      state = "Active";
    else
      state = "Not Active";
    // Balance is printed unformatted here, unlike the currency format used in ShopperDriver.
    return Name + "\t" + Balance + "\t" + state;
  }

  public virtual string Prompt()
  {  //virtual methods can be redefined in a derived class
    return "> ";
  }
} // end of Player

/// <summary>
/// The PlayerDb class acts as the database manager. It contains various methods 
/// for adding, withdrawing and inquiring on player balances. Also access to
/// retreiving the list of players and an admin to add new players, delete active 
/// players and inquiry an active player.
/// </summary>
public class PlayerDb : IPlayerAdmin, IPlayer
{
  /// <summary>
  /// This static member allows any other class to access it via the class name.
  /// </summary>
  public static OleDbConnection conn;

  // This method displays the current state of the database connection.
  public void ShowOpen(string label)
  {
    Console.WriteLine(label + " : Database state: " + conn.State);
  }

  public static string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;" +
      "Data Source=Game.mdb";
  private IVendorAdmin m_vendorAdmin;
  public PlayerDb()
  {
    // Replaces the connection shared by all PlayerDb instances.
    conn = new OleDbConnection();
    conn.ConnectionString = connStr;
    m_vendorAdmin = new VendorData();
  }

  public int Count
  {
    get
    {
      string sql = "select count(*) from Players";
      OleDbCommand cmd = new OleDbCommand(sql, conn);
      conn.Open();
      // Jet returns count(*) as a 32-bit integer, which is why the direct cast works.
      int count = (int)cmd.ExecuteScalar();  // extracts the count
      conn.Close();
      return count;
    }
  }

  /// <summary>
  /// Add a player to the database.
  /// </summary>
  /// <param name="name"></param>
  /// <param name="pwd"></param>
  /// <param name="bal"></param>
  /// <param name="roleId"></param>
  /// <returns></returns>
  public string AddPlayer(string name, string pwd, decimal bal, int roleId)
  {
    // We are using the OleDb provider, so the parameters are unnamed

    string sql = "insert into Players values (?, ?, ?, False, ?)";
    OleDbCommand cmd = new OleDbCommand(sql, conn);
    // OleDb binds the parameters by order, not by name, so the order of Add calls must match the
    // order of the ? marks.
    cmd.Parameters.Add("@Name", name);
    cmd.Parameters.Add("@Password", pwd);
    cmd.Parameters.Add("@Balance", bal);
    cmd.Parameters.Add("@RoleId", roleId);
    conn.Open();
    int rows;
    // A name already on file makes the insert throw; the shared connection is closed all the same.
    try
    {
      rows = cmd.ExecuteNonQuery();  // no rows are produced
    }
    finally
    {
      conn.Close();
    }
    // For example, when the insert affects no row this returns "0 rows updated".
    if (rows == 1)
      return "OK";
    else
      return (rows + " rows updated");
  }

  /// <summary>
  /// Return a player, given its name
  /// </summary>
  /// <param name="name"></param>
  /// <returns></returns>
  public Player FindPlayer(string name)
  {
    // We are using the OleDb provider, so the parameters are unnamed

    string sql = "select * from Players where Name = ?";
    OleDbCommand cmd = new OleDbCommand(sql, conn);
    cmd.Parameters.Add("@Name", name);
    conn.Open();
    IDataReader dr = cmd.ExecuteReader();
    Player play;
    // Only the first matching row is used.
    if (dr.Read())  // we expect no more than one row
    {
      string pwd = (string)dr["Password"];
      decimal bal = (decimal)dr["Balance"];
      bool isActive = (bool)dr["Active"];
      // Any role other than Shopper or Vendor gives null, which callers report as "Player not
      // found".
      PlayerRole role = (PlayerRole)dr["RoleId"];
      if (role == PlayerRole.Shopper)
        play = new Shopper(name, pwd, bal, isActive);
      else
      if (role == PlayerRole.Vendor)
        play = new Vendor(name, pwd, bal, isActive, m_vendorAdmin.FindUrl(name));
      else
        play = null;
    }
    else
      play = null;
    dr.Close();
    conn.Close();
    return play;
  }

  /// <summary>
  /// Delete a player from the database.
  /// </summary>
  /// <param name="name"></param>
  /// <returns></returns>
  public string DeletePlayer(string name)
  {
    // Count opens and closes the connection itself, so it has to be read before conn is opened
    // below.
    if (Count == 0)
      return "List is empty";

    string sql = "delete from Players where Name = ?";
    OleDbCommand cmd = new OleDbCommand(sql, conn);
    cmd.Parameters.Add("@Name", name);
    conn.Open();
    int rows = cmd.ExecuteNonQuery();  // no rows returned
    conn.Close();
    if (rows == 1)
      return "OK";
    else
      return (rows + " rows updated");
  }

  /// <summary>
  /// This method gets all the players in the Players table
  /// </summary>
  /// <returns></returns>
  public IList GetPlayers()
  {
    string sql = "select * from Players";
    OleDbCommand cmd = new OleDbCommand(sql, conn);
    // The array is sized from Count before the reader opens, because Count uses the same
    // connection. The row count must not change in between, or the array and the rows will not
    // match.
    Player[] players = new Player[Count];
    conn.Open();
    IDataReader dr = cmd.ExecuteReader();  // produces rows
    int ix = 0;

    while (dr.Read())
    {
      Player play;
      string name = (string)dr["Name"];
      string pwd = (string)dr["Password"];
      decimal bal = (decimal)dr["Balance"];
      bool isActive = (bool)dr["Active"];
      PlayerRole role = (PlayerRole)dr["RoleId"];
      if (role == PlayerRole.Shopper)
        play = new Shopper(name, pwd, bal, isActive);
      else
        if (role == PlayerRole.Vendor)
        {
          // A vendor with no url row is given an empty url instead of null.
          string url = m_vendorAdmin.FindUrl(name);
          if (url == null)
          {
            url = "";
          }
          play = new Vendor(name, pwd, bal, isActive, url);
        }
        else
        {
          // Rows with an unknown role become a plain Player here, whereas FindPlayer returns null
          // for them.
          play = new Player(name, pwd, bal, isActive);
        }
      players[ix++] = play;
    }
    dr.Close();
    conn.Close();
    return players;
  }

  /// <summary>
  /// Finds the player by name, checks the password and marks the
  /// player as active in the database.
  /// </summary>
  /// <param name="name"></param>
  /// <param name="pwd"></param>
  /// <param name="play"></param>
  /// <returns></returns>
  public string Login(string name, string pwd, out Player play) // play is being sent as an out param to the parent or Game class!!
  {
    // Find the player name and check the password
    play = FindPlayer(name);
    // Each failure returns before SetActive, so a rejected login leaves Active unchanged.
    if (play == null)
      return "Player not found";
    if (!play.CheckPassword(pwd)) // if false
      return "Illegal password";
    // Only one session per player is allowed. A crashed session leaves Active set until someone
    // runs logout.
    if (play.Active)
      return "Player already active";
    // The returned play object still holds Active as false, because it was read before this
    // update.
    return SetActive(name, true);
  }

  private string SetActive(string name, bool isActive)
  {
    // We are using the OleDb provider, so the parameters are unnamed
    string sql = "update Players set Active = ? where Name = ?";
    OleDbCommand cmd = new OleDbCommand(sql, conn);
    cmd.Parameters.Add("@Active", isActive);
    cmd.Parameters.Add("@Name", name);
    conn.Open();
    int rows = cmd.ExecuteNonQuery();
    conn.Close();
    if (rows == 1)
      return "OK";
    else
      return (rows + " rows updated");
  }

  /// <summary>
  /// This method adds delta to the player's balance in the database.
  /// </summary>
  /// <param name="name"></param>
  /// <param name="delta"></param>
  /// <returns></returns>
  public string ChangeBalance(string name, decimal delta)
  {
    // We are using the OleDb provider, so the parameters are unnamed

    string sql = "update Players set Balance = Balance + ? where Name = ?";
    // The addition happens in SQL, so the delta is applied against the stored value and not
    // against a cached Balance.
    OleDbCommand cmd = new OleDbCommand(sql, conn);
    cmd.Parameters.Add("@Delta", delta);
    cmd.Parameters.Add("@Name", name);
    conn.Open();
    int rows = cmd.ExecuteNonQuery();
    conn.Close();

    if (rows == 1)
      return "OK";
    else
      return (rows + " rows updated");
  }

  public string GetBalance(string name, out decimal bal)
  {
    // We are using the OleDb provider, so the parameters are unnamed
    string sql = "select Balance from Players where Name = ?";
    OleDbCommand cmd = new OleDbCommand(sql, conn);
    cmd.Parameters.Add("@Name", name);
    conn.Open();
    bal = 0;
    // ExecuteScalar gives null when no row matches the name.
    object val = cmd.ExecuteScalar();  // extracts the balance
    conn.Close();
    if (val == null)
      return "Player not found";
    bal = (decimal)val;
    return "OK";
  }

  /// <summary>
  /// This method is used primarily in the GameDriver
  /// </summary>
  /// <param name="name"></param>
  /// <param name="bal"></param>
  /// <returns></returns>
  public string SetBalance(string name, decimal bal)
  {
    // We are using the OleDb provider, so the parameters are unnamed
    string sql = "update Players set Balance = ? where Name = ?";
    OleDbCommand cmd = new OleDbCommand(sql, conn);
    cmd.Parameters.Add("@Balance", bal);
    cmd.Parameters.Add("@Name", name);
    conn.Open();
    int rows = cmd.ExecuteNonQuery();
    conn.Close();
    if (rows == 1)
      return "OK";
    else
      return (rows + " rows updated");
  }

  public string Logout(string name)
  {
    // Logout checks the stored Active flag, so logging out an already inactive player returns
    // "Player inactive" and not "OK".
    Player play = FindPlayer(name);
    if (play == null)
      return "Player not found";
    if (play.Active)
      return SetActive(name, false);
    return "Player inactive";
  }

}  // end of PlayerDb class

/// <summary>
/// The PlayerAdmin class allows the manipulation of the player database.
/// </summary>
public class PlayerAdmin
{
  static InputWrapper iw = new InputWrapper();
  /// <summary>
  /// This builds a second PlayerDb, which replaces the shared static connection used by
  /// Game.players as well.
  /// </summary>
  static PlayerDb players = new PlayerDb();
  static IVendorAdmin m_vendorAdmin = new VendorData();

  public static void Loop()
  {
    Console.WriteLine("Enter command, quit to exit");
    string cmd = iw.getString("player> ");

    while (cmd != null && !cmd.Equals("quit"))
    {
      try
      {
        if (cmd.Equals("login"))
        {
          string name = iw.getString("name: ");
          string pwd = iw.getString("password: ");
          Player play;
          string ans = players.Login(name, pwd, out play);
          if (ans == "OK")
          {
            Console.WriteLine("Welcome, {0}", play.Name);
            Console.WriteLine("Your balance is {0}", play.Balance);
          }
          else
            Console.WriteLine(ans);
        }

        else
        if (cmd.Equals("logout"))
        {
          string name = iw.getString("name: ");
          string ans = players.Logout(name);
          if (ans == "OK")
            Console.WriteLine("{0} has logged out", name);
          else
            Console.WriteLine(ans);
        }

        else
        if (cmd.Equals("add"))
        {
          string name = iw.getString("name: ");
          string pwd = iw.getString("password: ");
          decimal bal = iw.getDecimal("balance: ");
          // The number typed is stored as RoleId. Only 1 and 2 are read back as Shopper and
          // Vendor.
          int role = iw.getInt("role (Shopper = 1, Vendor = 2): ");
          string ans = players.AddPlayer(name, pwd, bal, role);
          if (ans == "OK")
          {
            Console.WriteLine("{0} has been added", name);
            // The url row is only added after the player row is inserted, so a vendor whose insert
            // failed gets no url.
            if (role == (int)PlayerRole.Vendor)
            {
              string url = iw.getString("url: ");
              ans = m_vendorAdmin.AddUrl(name, url);
              if (ans == "OK")
                Console.WriteLine("Url has been added");
              else
                Console.WriteLine(ans);
            }

          }
          else
            Console.WriteLine(ans);
        }

        else
        if (cmd.Equals("delete"))
        {
          string name = iw.getString("name: ");
          // The player is read before the delete because the vendor role is needed afterwards,
          // once the row is gone, to decide whether to remove the url.
          Player play = players.FindPlayer(name);
          if (play == null)
          {
            Console.WriteLine("Player not found");
          }
          else
          {
            string ans = players.DeletePlayer(name);
            Console.WriteLine(ans);
            if ((ans == "OK") && (play.GetType() == typeof(Vendor)))
            {
              ans = m_vendorAdmin.DeleteUrl(name);
              Console.WriteLine(ans);
            }
          }
        }

        else
        if (cmd.Equals("find"))
        {
          string name = iw.getString("name: ");
          Player play = players.FindPlayer(name);
          if (play == null)
            Console.WriteLine("Player not found");
          else
            Console.WriteLine(play.Show());
        }

        else
        if (cmd.Equals("list"))
        {
          Console.WriteLine("Count = {0}", players.Count);
          Display(players);
        }

        else
          help();
      }
      catch (Exception ex)
      {
        Console.WriteLine("Exception: {0}", ex.Message);
      }
      cmd = iw.getString("player> ");
    }
  }

  public static void Display(PlayerDb players)
  {
    IList list = players.GetPlayers();
    foreach (Player play in list)
      Console.WriteLine(play.Show());
  }

  //////////////
  // help
  //////////////
  private static void help()
  {
    Console.WriteLine("The following commands are available:");
    Console.WriteLine("\tlogin   -- login a player");
    Console.WriteLine("\tlogout  -- logout a player");
    Console.WriteLine("\tadd     -- add a new player");
    Console.WriteLine("\tdelete  -- delete a player");
    Console.WriteLine("\tlist    -- list player information");
    Console.WriteLine("\tquit    -- exit the program");
  }
} // end of PlayerAdmin

/// <summary>
/// A Product object acts as an item on a Vendors product list.
/// </summary>
public class Product : Item
{
  public decimal Price;

  public Product(string n, int qty, decimal p)
    : base(n, qty)
  {
    Price = p;
  }

  public new string Show()
  {
    // This hides Item.Show instead of overriding it. Through an Item reference, the price column
    // is not shown.
    return base.Show() + string.Format("  {0,10:C}", Price);
  }
} // end of Product

/// <summary>
/// The ProductDb class allows the creation and management of the individual
/// item/product lists of each Vendor.
/// </summary>
public class ProductDb : IProductList, IProducts, IVendorName
{
  public static string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;" +
         "Data Source=Game.mdb";

  /// <summary>
  /// This private member is created when an instance of ProductDb is
  /// instantiated.
  /// </summary>
  private string m_vendorName;
  public string VendorName
  {
    get { return m_vendorName; }
    set { m_vendorName = value; }
  }

  /// <summary>
  /// This is shared by every ProductDb, and each one is built per vendor, including every Vendor
  /// object. The newest instance replaces the connection for all of them.
  /// </summary>
  public static OleDbConnection conn;


  public ProductDb(string vendorName)
  {
    m_vendorName = vendorName;
    conn = new OleDbConnection();
    conn.ConnectionString = connStr;
  }



  public int Count
  {
    get
    {
      string sql = "select count(*) from Products where VendorName = ?";
      OleDbCommand cmd = new OleDbCommand(sql, conn);
      cmd.Parameters.Add("@VendorName", VendorName);
      conn.Open();
      int count = (int)cmd.ExecuteScalar();  // extracts the count
      conn.Close();
      return count;
    }
  }

  public string AddProduct(string name, int qty, decimal price)
  {
    // The price must be above zero. The quantity is not checked.
    if (price <= 0)
      return "Price must be positive";
    // The values are positional: VendorName, ProductName, Quantity, Price.
    string sql = "insert into Products values (?, ?, ?, ?)";
    OleDbCommand cmd = new OleDbCommand(sql, conn);
    cmd.Parameters.Add("@VendorName", VendorName);
    cmd.Parameters.Add("@ProductName", name);
    cmd.Parameters.Add("@Quantity", qty);
    cmd.Parameters.Add("@Price", price);
    conn.Open();
    int rows;
    // A product the vendor already lists makes the insert throw; the shared connection is closed
    // all the same.
    try
    {
      rows = cmd.ExecuteNonQuery();  // no rows are produced
    }
    finally
    {
      conn.Close();
    }
    if (rows == 1)
      return "OK";
    else
      return (rows + " rows updated");
  }

  public string DeleteProduct(string name)
  {
    // Count covers only this vendor's products, so "List is empty" means this vendor has none.
    if (Count == 0)
      return "List is empty";
    string sql = "delete from Products where VendorName = ? and ProductName = ?";
    OleDbCommand cmd = new OleDbCommand(sql, conn);
    cmd.Parameters.Add("@VendorName", VendorName);
    cmd.Parameters.Add("@ProductName", name);
    conn.Open();
    int rows = cmd.ExecuteNonQuery();  // no rows returned
    conn.Close();
    if (rows == 1)
      return "OK";
    else
      return (rows + " rows updated");
  }

  public Product FindProduct(string name)
  {
    string sql = "select * from Products where VendorName = ? and ProductName = ?";
    OleDbCommand cmd = new OleDbCommand(sql, conn);
    cmd.Parameters.Add("@VendorName", VendorName);
    cmd.Parameters.Add("@ProductName", name);
    conn.Open();
    IDataReader dr = cmd.ExecuteReader();  // produces only one row
    Product prod;
    if (dr.Read())
    {
      string pname = (string)dr["ProductName"];
      int qty = (int)dr["Quantity"];
      decimal price = (decimal)dr["Price"];
      prod = new Product(pname, qty, price);
    }
    else
      prod = null;
    dr.Close();
    conn.Close();
    return prod;
  }

  public string ChangeQuantity(string name, int delta)
  {
    // The delta is added in SQL. A negative delta lowers stock and is not floored at zero.
    string sql = "update Products set Quantity = " +
                 "Quantity + ? where VendorName = ? and ProductName = ?";
    OleDbCommand cmd = new OleDbCommand(sql, conn);
    cmd.Parameters.Add("@Delta", delta);
    cmd.Parameters.Add("@VendorName", VendorName);
    cmd.Parameters.Add("@ProductName", name);
    conn.Open();
    int rows = cmd.ExecuteNonQuery();
    conn.Close();
    if (rows == 1)
      return "OK";
    else
      return (rows + " rows updated");
  }

  public string ChangePrice(string name, decimal delta)
  {
    // Adds delta to the current price rather than setting it. For example, a price of 10.00 with a
    // delta of -2.50 becomes 7.50. Nothing stops the price from reaching zero or going below it.
    string sql = "update Products set Price = " +
                 "Price + ? where VendorName = ? and ProductName = ?";
    OleDbCommand cmd = new OleDbCommand(sql, conn);
    cmd.Parameters.Add("@Delta", delta);
    cmd.Parameters.Add("@VendorName", VendorName);
    cmd.Parameters.Add("@ProductName", name);
    conn.Open();
    int rows = cmd.ExecuteNonQuery();
    conn.Close();
    if (rows == 1)
      return "OK";
    else
      return (rows + " rows updated");
  }

  public IList GetProducts()
  {
    string sql = "select * from Products where VendorName = ?";
    OleDbCommand cmd = new OleDbCommand(sql, conn);
    cmd.Parameters.Add("@VendorName", VendorName);
    // The array is sized before the reader opens, because Count opens the same connection.
    Product[] products = new Product[Count];
    conn.Open();
    IDataReader dr = cmd.ExecuteReader();  // produces rows
    int ix = 0;
    while (dr.Read())
    {
      string pname = (string)dr["ProductName"];
      int qty = (int)dr["Quantity"];
      decimal price = (decimal)dr["Price"];
      products[ix++] = new Product(pname, qty, price);
    }
    dr.Close();
    conn.Close();
    return products;
  }
}  // end of ProductDb class

/// <summary>
/// Represents an admin that may add and remove vendors from the 
/// database as well as adding and deleting items to that vendors list.
/// </summary>
public class ProductAdmin
{
  /// <summary>
  /// This is static, so a vendor chosen with the vendor command stays selected the next time Loop
  /// runs.
  /// </summary>
  static string VendorName = "Toyland";
  static InputWrapper iw = new InputWrapper();
  public static void Loop()
  {
    ProductDb db = new ProductDb(VendorName);
    VendorData vendorDb = new VendorData();

    Console.WriteLine("Enter command, quit to exit");
    string cmd = iw.getString("prod> ");

    while (cmd != null && !cmd.Equals("quit"))
    {
      try
      {
        if (cmd.Equals("list"))
        {
          Console.WriteLine("Vendor = {0}", VendorName);
          Console.WriteLine("Count = {0}", db.Count);
          ShowList(db.GetProducts());
        }

        else
        if (cmd.Equals("add"))
        {
          string name = iw.getString("name: ");
          int qty = iw.getInt("quantity: ");
          decimal price = iw.getDecimal("price: ");
          string ans = db.AddProduct(name, qty, price);
          Console.WriteLine(ans);
        }

        else
        if (cmd.Equals("delete"))
        {
          string name = iw.getString("name: ");
          string ans = db.DeleteProduct(name);
          Console.WriteLine(ans);
        }

        else
        if (cmd.Equals("find"))
        {
          string name = iw.getString("name: ");
          Product prod = db.FindProduct(name);
          if (prod == null)
            Console.WriteLine("Product not found");
          else
            Console.WriteLine(prod.Show());
        }

        else
        if (cmd.Equals("changeq"))
        {
          string name = iw.getString("name: ");
          int delta = iw.getInt("delta: ");
          string ans = db.ChangeQuantity(name, delta);
          Console.WriteLine(ans);
        }

        else
        if (cmd.Equals("changep"))
        {
          string name = iw.getString("name: ");
          decimal delta = iw.getDecimal("delta: ");
          string ans = db.ChangePrice(name, delta);
          Console.WriteLine(ans);
        }

        else
        if (cmd.Equals("vendor"))
        {
          string name = iw.getString("name: ");
          // Only names that have a url row count as vendors. Otherwise the current vendor stays
          // selected.
          string url = vendorDb.FindUrl(name);
          if (url == null)
            Console.WriteLine("Vendor not found");
          else
          {
            VendorName = name;
            // A new ProductDb is needed because the vendor name is fixed when it is constructed.
            db = new ProductDb(VendorName);
          }
        }

        else
          help();
      }
      catch (Exception ex)
      {
        Console.WriteLine("Exception: {0}", ex.Message);
      }

      cmd = iw.getString("prod> ");
    }
  }

  private static void ShowList(IList list)
  {
    foreach (Product prod in list)
      Console.WriteLine(prod.Show());
  }

  //////////////
  // help
  //////////////
  private static void help()
  {
    Console.WriteLine("The following commands are available:");
    Console.WriteLine("\tlist    -- list products");
    Console.WriteLine("\tadd     -- add a product");
    Console.WriteLine("\tdelete  -- delete a product");
    Console.WriteLine("\tfind    -- find a product");
    Console.WriteLine("\tchangeq -- change quantity");
    Console.WriteLine("\tchangep -- change price");
    Console.WriteLine("\tvendor  -- new vendor");
    Console.WriteLine("\tquit    -- exit the program");
  }
} // end of ProductAdmin

/// <summary>
/// The Shopper class orginates as a Player in order to store the balance
/// variable from that class. 
/// </summary>
public class Shopper : Player
{
  ItemList m_items;  // The shopper's shopping list.

  /// <summary>
  /// This constructor passes the 3 params to the base class constructor first 
  /// then it establishes an intial shoppers list of products (Items) as well
  /// and ItemList object to hold these items.
  /// </summary>
  /// <param name="name"></param>
  /// <param name="pwd"></param>
  /// <param name="bal"></param>
  public Shopper(string name, string pwd, decimal bal)
    : base(name, pwd, bal)
  {
    // Every new Shopper object starts from this same list. The list lives in memory only, so
    // purchases are counted down only for this session.
    m_items = InitShoppingList();
  }

  public Shopper(string name, string pwd, decimal bal, bool isActive)
    : base(name, pwd, bal, isActive)
  {
    m_items = InitShoppingList();
  }

  public override string Prompt()
  {
    return "S> ";
  }

  private ItemList InitShoppingList()
  {
    ItemList items = new ItemList();
    items.AddItem("airplane toy", 100);
    items.AddItem("beanie baby", 200);
    items.AddItem("dog bone", 60);
    return items;
  }

  /// <summary>
  /// This method allows you to return the shopping lists
  /// </summary>
  /// <returns></returns>

  public IList GetShoppingList()
  {
    return m_items.GetItems();
  }

  public ItemList Items
  {
    get { return m_items; }
  }
} // end of Shopper

/// <summary>
/// The ShopperDriver provides the command loop for a logged in shopper:
/// visiting vendors, buying from them and showing the shopping list.
/// </summary>
public class ShopperDriver
{
  static InputWrapper iw = new InputWrapper(); //  Declares and instantiates a InputWrapper object

  public static void Loop(Shopper shop)
  {
    Console.WriteLine("Your shopping list:");
    ShowItemList(shop.GetShoppingList());

    // Game.ShopperBuy reads the shopper from here, so this must be set before any buy command.
    Game.CurrentShopper = shop;  // sets the shopper gloal

    Console.WriteLine("Enter command, logout when done");
    string cmd = iw.getString(Game.CurrentShopper.Prompt());

    // The loop ends with a successful logout, or at the end of input.
    while (cmd != null)
    {
      try
      {
        if (cmd.Equals("visit"))
        {
          // Find the vendor
          string url = iw.getString("url: ");
          IVendorInfo vendorDb = new VendorData();
          // CurrentVendor is static and is not cleared at logout, so a later shopper can buy from
          // the vendor visited before without visiting again.
          Game.CurrentVendor = vendorDb.FindVendor(url);
          if (Game.CurrentVendor == null)
            Console.WriteLine("Vendor not found");
          else
            Console.WriteLine("Welcome to {0}", Game.CurrentVendor.Name);
        }

        else
        if (cmd.Equals("logout"))
        {
          string name = Game.CurrentShopper.Name;
          string ans = Game.players.Logout(name);
          if (ans == "OK")
          {
            // This is cleared only after the database logout succeeds. If it fails, the shopper
            // stays in the loop.
            Game.CurrentShopper = null;
            Console.WriteLine("{0} has logged out", name);
            break;
          }
          Console.WriteLine(ans);
        }

        else
        if (cmd.Equals("buy"))
        {
          if (Game.CurrentVendor == null)
            Console.WriteLine("Please visit a vendor");
          else
          {
            string prodName = iw.getString("product name: ");
            int qty = iw.getInt("quantity: ");
            string ans = Game.ShopperBuy(prodName, qty);
            Console.WriteLine(ans);
          }
        }

        else
        if (cmd.Equals("list"))
          if (Game.CurrentVendor != null)
            ShowList(Game.CurrentVendor.GetList());
          else
            Console.WriteLine("Please visit a vendor");
        else
        if (cmd.Equals("mylist"))
          if (Game.CurrentShopper != null)
          {
            // retreive the balance from the database
            string name = Game.CurrentShopper.Name;
            decimal bal;
            string ans = Game.players.GetBalance(name, out bal);
            if (ans == "OK")
            {
              Console.WriteLine("Balance = {0:C}", bal);
              ShowItemList(Game.CurrentShopper.GetShoppingList());
            }
            else
              Console.WriteLine(ans);
          }
          else
            Console.WriteLine("There is no current shopperr");

        else
          help();
      }
      catch (Exception ex)
      {
        Console.WriteLine("Exception: {0}", ex.Message);
      }
      // This runs after every command. It relies on CurrentShopper being non-null, which holds
      // because the loop is left right after clearing it.
      cmd = iw.getString(Game.CurrentShopper.Prompt());
    }
  }

  private static void ShowList(IList list)
  {
    foreach (Product prod in list)
      Console.WriteLine(prod.Show());
  }

  private static void ShowItemList(IList list)
  {
    foreach (Item item in list)
    {
      Console.Write("   ");
      Console.WriteLine(item.Show());
    }
  }

  //////////////
  // help
  //////////////
  private static void help()
  {
    Console.WriteLine("The following commands are available:");
    Console.WriteLine("\tvisit   -- visit a vendor");
    Console.WriteLine("\tlogout  -- logout a player");
    Console.WriteLine("\tbuy     -- buy from current vendor");
    Console.WriteLine("\tlist    -- list products of current vendor");
    Console.WriteLine("\tmylist  -- show my shopping list");
  }
} //end of ShopperDriver

/// <summary>
/// The Vendor clas stores the data that defines a Vendor object.
/// </summary>
public class Vendor : Player
{
  private ProductDb m_list;

  // Human readable url. Used to find the vendor.
  public string Url;

  public Vendor(string name, string pwd, decimal bal, string vUrl)
    : base(name, pwd, bal)
  {
    Url = vUrl;
    // Building a ProductDb also replaces the shared ProductDb connection.
    m_list = new ProductDb(name);
  }

  public Vendor(string name, string pwd, decimal bal, bool isActive, string vUrl) : base(name, pwd, bal, isActive)
  {
    Url = vUrl;
    m_list = new ProductDb(name);
  }

  // Used to cast the Player object to a Vendor object.
  public Vendor(Player p, string vUrl)
  {
    // This copies the base fields one by one, because a Player object cannot be cast to Vendor.
    Name = p.Name;
    m_password = p.m_password;
    m_balance = p.Balance;
    Active = p.Active;
    Url = vUrl;
    m_list = new ProductDb(Name);
  }

  public override string Prompt()
  {
    return "V> ";
  }

  public override string Show()
  {
    return base.Show() + "\t" + Url;
  }

  /// <summary>
  /// This method is only called by the Game class. Search the
  /// vendor's product list for the appropriate quantity of the product name.
  /// </summary>
  /// <param name="prodName"></param>
  /// <param name="qty"></param>
  /// <param name="price"></param>
  /// <returns></returns>
  public string Sell(string prodName, int qty, out decimal price)
  {
    price = 0;
    if (qty <= 0)
      return "Quantity must be positive";
    Product prod = m_list.FindProduct(prodName);
    if (prod == null)
      return "Product not found";
    // Stock is compared with the quantity read just now. The update below does not check it again.
    if (prod.Quantity < qty)
      return "Insufficient quantity";

    // Reduce the Vendor's product quantities.
    string ans = m_list.ChangeQuantity(prodName, -qty);
    if (ans != "OK")
      return ans;

    // Credit the vendor with the proceeds of the sale.
    Game.players.ChangeBalance(Name, qty * prod.Price);

    // price is set only on success. Every failure path leaves it at 0.
    price = prod.Price;
    return "OK";
  }

  public IList GetList()
  {
    return m_list.GetProducts();
  }

  public ProductDb Products
  {
    get { return m_list; }
  }

} // end of Vendor
