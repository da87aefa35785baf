/// <summary>
/// Finds a vendor by exact url among the players reached through Game.iplayadm, so InitGame must
/// have run first; it returns the first match or null.
/// </summary>
public class VendorData : IVendorInfo {

	public Vendor FindVendor (string url) {
		foreach (Player player in Game.iplayadm.GetPlayers()) {
			if (player.GetType() == typeof(Vendor)) {
				Vendor vendor = (Vendor) player;
				if (vendor.Url == url) {
					return vendor;
				}
			}
		}
		return null;
	}

}
