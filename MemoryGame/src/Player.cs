/*
 * Abstract base for shoppers and vendors, holding the name, password, balance and active flag.
 * PlayerList sets Active on login and logout and adjusts Balance. Subclasses override Prompt to
 * tag their role at the front of ToString.
 */
using System;

public abstract class Player {
  public string Name;
  
  private decimal m_balance;
  
  public  decimal Balance {
    get {return m_balance;}
	set {m_balance = value;}
  }

  public bool Active;
  public string m_password;

  public Player() {}
  
  public Player(string n, string pwd, decimal bal) {
	Name = n;
	m_password = pwd;
    m_balance = bal;
	// New players start logged out until PlayerList.Login sets Active.
	Active = false;
  }

   public Player(string n, string pwd, decimal bal, bool isActive) {
	Name = n;
	m_password = pwd;
    m_balance = bal;
	Active = isActive;
  }
   
   /// <summary>
   /// Exact, case-sensitive comparison.
   /// </summary>
   public bool CheckPassword(string pwd) {		
	    if (pwd == m_password)
			return true;
	    else
			return false;
   }

  public override string ToString() {
	string state;
	if (Active) 
		state = "Active    ";
	else
		state = "Not Active"; 

	// Prompt, then the name left-aligned in 10 columns, the balance as currency in 10 columns, and
	// the state.
	return Prompt() + "   " + String.Format("{0, -10}  {1, 10:C}", Name, Balance) + "   " + state;
  }

  public virtual string Prompt() {
    return "> ";
  }

}
