/*
 * Runs a WMI query and lazily yields one string property from each returned management object,
 * skipping blank values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.Wmi;
#nullable enable

namespace PrineMex.SA;

[SupportedOSPlatform("windows")]
public partial class SccmServiceAgent : ISccmServiceAgent
{
    /// <summary>
    /// As an iterator, it does nothing until enumeration starts, and the disposer lives until the
    /// caller finishes or disposes the enumerator.
    /// </summary>
    private static IEnumerable<string> ExecuteQuery(ObjectQuery objectQuery, string propertyToLog)
    {
        using (var disposer = new ManagementObjectDisposer())
        {
            foreach (var currentPropertyValue in disposer.Get(objectQuery?.QueryString)
                .OfType<ManagementObject>()
                .Select(searcher => searcher.GetPropertyValue<string>(propertyToLog)))
            {
                // Null, empty and whitespace-only values are dropped, so the caller never receives
                // a blank entry.
                if (string.IsNullOrWhiteSpace(currentPropertyValue))
                {
                    continue;
                }

                yield return currentPropertyValue;
            }
        }
    }
}
