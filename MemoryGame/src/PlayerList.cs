/*
 * Registry of all players, kept in insertion order and found by exact name. It implements player
 * administration, login, balances, vendor urls and the Disqualified event. Any balance change that
 * leaves a balance below zero raises Disqualified with the player's name and new balance. Url
 * operations apply only to Vendor instances. Game holds the single instance, and Vendor.Sell and
 * VendorData reach it through Game.
 */
using System.Collections;

public class PlayerList : IPlayerAdmin, IPlayer, IVendorAdmin, IPlayerEvents {
  private ArrayList m_list = new ArrayList();

  public event PlayerEventHandler Disqualified;
  
  public int Count {
    get {return m_list.Count;}
  }

  public Player FindPlayer (string name) {
	foreach (Player play in m_list) {
		if (play.Name == name)
			return play;
	}
	return null;
  }
  
  /// <summary>
  /// Only roles 1 and 2 are accepted; a duplicate name is refused with "Already on list".
  /// </summary>
  public string AddPlayer (string name, string pwd, decimal bal, int roleId) {
	// Any role id other than 1 or 2 leaves play null and yields "Illegal role id".
	Player play = null;
	if (roleId == (int) PlayerRole.Shopper)
		play = new Shopper(name, pwd, bal);
	else if (roleId == (int) PlayerRole.Vendor)
		play = new Vendor(name, pwd, bal);
	
	if (play == null)
		return "Illegal role id";
	else {
	  return AddPlayer(play);
	}
  }
  
  private string AddPlayer (Player p) {
	 if (FindPlayer(p.Name) != null) 
	   return "Already on list";
	 else {
	   m_list.Add(p);
	   return "OK";
	 }
  }

  public string DeletePlayer (string name) {
	 // An empty list reports "List is empty" ahead of "Player not found".
	 if (Count == 0)
	   return "List is empty";
	 Player play = FindPlayer(name);
	 if (play == null)
	   return "Player not found";
	 else {
	   m_list.Remove(play);
	   return "OK";
	 }
  }
  
  public IList GetPlayers() {
	return m_list;
  }
  
  /// <summary>
  /// Checks run in order: the name exists, the password matches, the player is not already active.
  /// vPlayer stays null on any failure.
  /// </summary>
  public string Login(string name, string pwd, out Player vPlayer) {
	vPlayer = null;
	Player play = FindPlayer(name);
	
	if (play == null)	
		return "Player not found";
		
	else if (!play.CheckPassword(pwd))
		return "Illegal password";
	
	else if (play.Active == true)
		return "Player already active";
	
	// success
	else
	{	
		play.Active = true;
		vPlayer = play;		
		return "OK";
	}
  }
  
  public string Logout(string name) {
	Player player = FindPlayer(name);
	
	if (player == null)
		return "Player not found";
	else if (player.Active == true)
	{
		player.Active = false;
		return "OK";
	}
	else
		return "Player inactive";
  }
  
  /// <summary>
  /// The delta is always applied, and the event fires after the new balance is stored. Example: a
  /// balance of 100 with a delta of -150 becomes -50, Disqualified is raised with -50, and the
  /// result is still "OK". The player stays on the list.
  /// </summary>
  public string ChangeBalance (string name, decimal delta) {
    Player play = FindPlayer(name);
	if (play == null)
	  return "Player not found";
	else {
	  play.Balance += delta;
	  if (play.Balance < 0) Disqualified(this, new PlayerEventArgs(name, play.Balance));
	  return "OK";
	}
  }
  
  /// <summary>
  /// bal is 0 when the player is not found.
  /// </summary>
  public string GetBalance (string name, out decimal bal) {
	bal = 0;
    Player play = FindPlayer(name);
	if (play == null)
	  return "Player not found";
	else {
	  bal = play.Balance;
	  return "OK";
	}
  }
  
  public string SetBalance (string name, decimal bal) {
    Player play = FindPlayer(name);
	if (play == null)
	  return "Player not found";
	else {
	  play.Balance = bal;
	  if (play.Balance < 0) Disqualified(this, new PlayerEventArgs(name, play.Balance));
	  return "OK";
	}
  }
  
  /// <summary>
  /// Only objects whose exact type is Vendor are matched. Null comes back both for an unknown name
  /// and for a vendor with no url.
  /// </summary>
  public string FindUrl(string name) {
    foreach (Player play in m_list){
		if (play.GetType() == typeof(Vendor)) {
			Vendor vendor = (Vendor) play;
			if (vendor.Name == name) {
				return vendor.Url;
			}
		}
	}
	return null;
  }
  
  public string AddUrl (string name, string url) {
	Player play = FindPlayer(name);
	// The as-cast yields null both for an unknown name and for a shopper, so both report "Player
	// is not a vendor".
	Vendor vendor = play as Vendor;
	if (vendor != null) {
		vendor.Url = url;
		return "OK";
	}
	else
		return "Player is not a vendor";
  }
  
  /// <summary>
  /// Deleting a url sets it to null through AddUrl, with the same checks and messages.
  /// </summary>
  public string DeleteUrl(string name) {
	return AddUrl(name, null);
  }

}
