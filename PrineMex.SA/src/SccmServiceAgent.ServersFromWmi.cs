/*
 * Runs a WMI query at the given path and lazily yields each non-blank site server value from its
 * results.
 */
using System;
using System.Collections.Generic;
using System.Management;
using PrineMex.ISA;
using PrineMex.Domain.Protocol.SCCM;
using PrineMex.Utilities.Wmi;

namespace PrineMex.SA
{
    public partial class SccmServiceAgent : ISccmServiceAgent
    {

		private IEnumerable<string> GetSccmServersFromWmi(string wmiPath)
		{
			// Being in an iterator, the searcher stays open until enumeration ends or the caller
			// disposes the enumerator.
			using (var serverLocationSearcher = new ManagementObjectSearcher(wmiPath, serverLocationQuery))
			{
				foreach (var result in serverLocationSearcher.Get())
				{
					var siteServers = WmiUtils.GetPropertyValue<string>(result, Constants.WmiFields.SITESERVER);
					// Results whose site server field is null, empty or whitespace are skipped,
					// not yielded.
					if (String.IsNullOrWhiteSpace(siteServers))
						continue;
					yield return siteServers;
				}
			}
		}
    }
}
