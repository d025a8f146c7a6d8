/*
 * Parses the "VendorOid" resource into a map from integer codes to vendor names, read through
 * TryGetValue. The first fifteen lines are skipped and the rest are read in order. An unindented
 * integer line opens an entry with an empty name, and a following line indented by exactly two
 * spaces sets the name of the most recently opened number. As with the MAC vendor table, a parsing
 * exception is logged and whatever was collected so far is kept.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Logging;

#endregion

namespace PrineMex.Helper
{
    public static class VenderOids
    {
        private static readonly Dictionary<int, string> _vendorOids;

        static VenderOids()
        {
            var vendors = new Dictionary<int, string>();

            try
            {
                var vendorOidString = CsvData.CsvData.GetObject("VendorOid");
                if (vendorOidString != null)
                {
                    string[] vendorOid = vendorOidString.ToString().Split('\n');

                    //vendor oid skip header
                    bool first = true;
                    // Holds the current number that name lines attach to. Before any number is
                    // seen it is 0, so a name line there writes key 0.
                    int prefix = 0;
                    foreach (
                        var vendor in
                            vendorOid.Skip(15))
                    {
                        // Only the first line after the skipped header is checked. A non-numeric
                        // value is logged, but parsing goes on.
                        if (first)
                        {
                            if(!Int32.TryParse(vendor, out var _))
                            {
                                Logger.DBG("First vendor oid was not a decimal");
                                _vendorOids = vendors;
                            }
                            first = false;
                        }
                        if (!string.IsNullOrWhiteSpace(vendor))
                        {
                            int v;
                            if (vendor.Length > 0 && vendor[0] != ' ' && Int32.TryParse(vendor, out v))
                            {
                                // A repeated number keeps its first entry and leaves prefix
                                // pointing at the previous number.
                                if (!vendors.ContainsKey(v))
                                {
                                    vendors.Add(v, string.Empty);
                                    prefix = v;
                                }
                            }
                            else if (vendor.Length > 3 && vendor[0] == ' ' && vendor[1] == ' ' && vendor[2] != ' ')
                            {
                                if (vendor.Trim() == "IBM (https://w3.ibm.com/standards)")
                                {
                                    vendors[prefix] = "IBM";
                                }
                                else
                                {
                                    // A later name line for the same number overwrites the earlier
                                    // name.
                                    vendors[prefix] = vendor.Trim();
                                }
                            }
                        }
                    }
                }
                Logger.Info(string.Format("{0} vendor oid's loaded", vendors.Count));
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "Error during load vendor oids");
            }

            _vendorOids = vendors;
        }


        /// <summary>
        /// Unknown codes return false and leave vendor null.
        /// </summary>
        public static bool TryGetValue(int vendorCode, out string vendor)
        {
            return _vendorOids.TryGetValue(vendorCode, out vendor);
        }
    }
}
