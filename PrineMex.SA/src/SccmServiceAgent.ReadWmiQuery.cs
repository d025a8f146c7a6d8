/*
 * Runs a WMI query against the given namespace and lazily yields one named string property from
 * each returned object, skipping values that are null, empty or whitespace.
 */
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities.Wmi;
using System.Collections;
using System.Collections.Generic;
using System.Management;

namespace PrineMex.SA
{
    public partial class SccmServiceAgent : ISccmServiceAgent
    {
        /// <summary>
        /// As an iterator, this method runs no query until enumeration starts. The searcher is
        /// disposed when enumeration finishes or the enumerator is disposed.
        /// </summary>
        public IEnumerable<string> ReadWmiQuery(string query, string propertyName, string wmiNamespace)
        {
            using (var searcher = new ManagementObjectSearcher(wmiNamespace, query))
            {
                foreach (ManagementObject managementObject in searcher.Get())
                {
                    var propertyValue = WmiUtils.GetPropertyValue<string>(managementObject, propertyName);
                    if (!string.IsNullOrWhiteSpace(propertyValue))
                    {
                        yield return propertyValue;
                    }
                }
            }
        }
    }
}
