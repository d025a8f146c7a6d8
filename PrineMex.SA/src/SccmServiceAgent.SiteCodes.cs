/*
 * Runs the SccmSiteQuery WMI query against the given scope and lazily yields each SiteCode that is
 * not null, empty or whitespace.
 */
using Ralvorix.PowerShell;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Wmi;
using Microsoft.CSharp.RuntimeBinder;
using System.Collections.Generic;
using System.Management;
using System.Management.Automation;

namespace PrineMex.SA
{
    /// <summary>
    /// Service agent for SCCM
    /// </summary>
    public partial class SccmServiceAgent : ISccmServiceAgent
    {
        /// <summary>
        /// As an iterator, the query runs only once enumeration starts, and the searcher is
        /// disposed when enumeration ends or the enumerator is disposed.
        /// </summary>
        private static IEnumerable<string> EnumerateSiteCodes(ManagementScope manScope)
        {
            using (var mos = new ManagementObjectSearcher(manScope, SccmServiceAgent.SccmSiteQuery))
            {
                foreach (var moi in mos.Get())
                {
                    var site = WmiUtils.GetPropertyValue<string>(moi, "SiteCode");
                    // Blank codes are skipped, so the sequence may be empty.
                    if (!string.IsNullOrWhiteSpace(site))
                    {
                        yield return site;
                    }
                }
            }
        }
    }
}
