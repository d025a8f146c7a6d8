/*
 * Lazily runs a WMI query against the given scope and yields one string property from each
 * returned object, skipping blank values.
 */
using System.Collections.Generic;
using System.Management;
using PrineMex.ISA;
using PrineMex.Utilities.Wmi;

namespace PrineMex.SA
{
    public partial class SccmServiceAgent : ISccmServiceAgent
    {
        private static IEnumerable<string> GetComputerName(string scope)
        {
            // Nothing runs until the caller iterates; the searcher is disposed when iteration ends
            // or stops early.
            using (var searcher = new ManagementObjectSearcher(scope, ComputerQuery))
            {
                foreach (var obj in searcher.Get())
                {
                    var value = WmiUtils.GetPropertyValue<string>(obj, ds.akr(179411022));
                    // Null, empty or whitespace values are dropped, so the result may be empty.
                    if (string.IsNullOrWhiteSpace(value))
                      continue;
                    yield return value;
                }
            }
        }
    }
}
