/*
 * A shopper whose shopping list starts with fixed items and quantities. Game.ShopperBuy lowers
 * these quantities as purchases are made, so each entry is the amount still wanted.
 */
using System.Collections;

public class Shopper : Player {
	
	private IItemList m_items;
	
      public Shopper (string name, string pwd, decimal bal ) : base(name, pwd, bal) {
		m_items = InitShoppingList();
	  }
	  
	  public override string Prompt() {
		return "S> ";
	  }
		
		
		/// <summary>
		/// Each shopper gets its own new list with the same three entries.
		/// </summary>
		private IItemList InitShoppingList () {
     ItemList ils = new ItemList();
     ils.AddItem("airplane toy", 100);
     ils.AddItem("beanie baby", 200);
     ils.AddItem("dog bone", 60);
     return ils;
		}
		
		public IItemList Items {
			get {return m_items;}
		}
		
		// get list of items in shopping list
		public IList GetShoppingList() {
			return m_items.GetItems();
		}
		
}
