/*
 * Builds, once per process, a map from the first six characters of each usable line of the
 * "MacVendors" CSV resource to the vendor name in that line's last tab-separated field, and
 * answers lookups through TryGetValue. The static constructor fills a local dictionary and assigns
 * it only at the end. A missing resource therefore yields an empty map, and an exception while
 * parsing keeps the entries added before it and logs the error.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Logging;

#endregion

namespace PrineMex.Helper
{
    public static class MacVendors
    {
        private static readonly Dictionary<string, string> _macVendors;
        static MacVendors()
        {
            var vendors = new Dictionary<string, string>();


            try
            {
                var macVendorsRaw = CsvData.CsvData.GetObject("MacVendors");
                string macVendors;
                if (macVendorsRaw != null)
                {
                    macVendors = macVendorsRaw.ToString();
                    // A fixed count of leading characters is cut off before the text is split into
                    // lines.
                    macVendors = macVendors.Substring(323, macVendors.Length - 323);
                    // Blank lines, lines starting with four tabs and lines whose third character
                    // is '-' are left out.
                    foreach (
                        var vendor in
                            from vendor in macVendors.Split('\n')
                            where !string.IsNullOrWhiteSpace(vendor) && !vendor.StartsWith("\t\t\t\t") && vendor.Substring(2, 1) != "-"
                            select vendor)
                    {
                        // For a repeated prefix the newer name replaces the stored one when it is
                        // at least as long, so "Foo" followed by "Foo Inc" keeps "Foo Inc".
                        if (vendors.ContainsKey(vendor.Substring(0, 6)))
                        {
                            string macvendor = string.Empty;
                            if (vendors.TryGetValue(vendor.Substring(0, 6), out macvendor) &&
                                !string.IsNullOrWhiteSpace(macvendor) &&
                                macvendor.Length <= vendor.Split('\t').Last().Trim().Length)
                            {
                                vendors.Remove(vendor.Substring(0, 6));
                                vendors.Add(vendor.Substring(0, 6), vendor.Split('\t').Last().Trim());
                            }
                        }
                        else
                        {
                            vendors.Add(vendor.Substring(0, 6), vendor.Split('\t').Last().Trim());
                        }
                    }
                }
                Logger.Info(string.Format("{0} vendor mac's loaded", vendors.Count));
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "Error during load mac vendors");
            }

            _macVendors = vendors;
        }



        /// <summary>
        /// The key must match the stored six-character prefix exactly, including case.
        /// </summary>
        public static bool TryGetValue(string mac, out string vendor)
        {
            return _macVendors.TryGetValue(mac, out vendor);
        }
    }
}
