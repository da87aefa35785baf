/// <summary>
/// Exposes a readable and writable vendor name.
/// </summary>
interface IVendorName {
    string VendorName {get; set;}
}
