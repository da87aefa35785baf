/// <summary>
/// IVendorAdmin maps vendor names to URLs; IVendorInfo resolves a URL back to a Vendor.
/// </summary>
interface IVendorAdmin {
    string FindUrl(string name);
    string AddUrl(string name, string url);
    string DeleteUrl(string name);
}

interface IVendorInfo {
    Vendor FindVendor(string url);
}
