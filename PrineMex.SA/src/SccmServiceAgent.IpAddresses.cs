/*
 * Lazily queries each SMS_R_SYSTEM record in the given WMI scope and yields its IPAddresses value
 * as one string, skipping blank ones.
 */
using System.Collections.Generic;
using System.Management;
using PrineMex.ISA;
using PrineMex.Utilities.Wmi;

namespace PrineMex.SA
{
    public partial class SccmServiceAgent : ISccmServiceAgent
    {
        private static IEnumerable<string> GetIPAddresses(string scope)
        {
            // Because this is an iterator, the query runs only on first enumeration, and the
            // searcher is disposed when enumeration ends or the enumerator is disposed.
            using (var deployedAssets = new ManagementObjectSearcher(scope, "SELECT * FROM SMS_R_SYSTEM"))
            {
                foreach (var item in deployedAssets.Get())
                {
                    string IpAddresses = WmiUtils.GetPropertyValue<string>(item, "IPAddresses");

                    if (string.IsNullOrWhiteSpace(IpAddresses))
                    {
                        continue;
                    }

                    yield return IpAddresses;
                }
            }
        }
    }
}
