namespace Ralvorix.Lookups.MacOui
{
    /// <summary>
    /// The vendor of a MAC address by its first three bytes (OUI), from the IEEE registry's oui.txt
    /// ("XXXXXX     (base 16)		Vendor" lines) beside the program. No table is shipped: without the file no vendor
    /// is known.
    /// </summary>
    public static class Lookup
    {
        private static readonly Lazy<Dictionary<string, string>> Vendors = new(Load);

        public static bool TryGetVendor(string macAddress, out string vendor)
        {
            vendor = null;
            var hex = new string((macAddress ?? "").Where(Uri.IsHexDigit).ToArray()).ToUpperInvariant();
            return hex.Length >= 6 && Vendors.Value.TryGetValue(hex[..6], out vendor);
        }

        private static Dictionary<string, string> Load()
        {
            var vendors = new Dictionary<string, string>();
            var file = Path.Combine(AppContext.BaseDirectory, "oui.txt");
            if (!File.Exists(file))
                return vendors;
            foreach (var line in File.ReadLines(file))
            {
                var marker = line.IndexOf("(base 16)", StringComparison.Ordinal);
                if (marker < 6)
                    continue;
                vendors.TryAdd(line[..6].ToUpperInvariant(), line[(marker + 9)..].Trim());
            }
            return vendors;
        }
    }
}
