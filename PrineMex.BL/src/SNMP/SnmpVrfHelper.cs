/*
 * Collects VRF names by walking one SNMP table column through the SnmpProvider, falling back to a
 * second column when the first returns nothing. Values are trimmed, blank ones are dropped, and
 * names are returned in walk order.
 */
using System;
using System.Collections.Generic;
using SnmpSharpNet;
using PrineMex.Logging;
using PrineMex.Domain;

namespace PrineMex.BL.SNMP;

public static class SnmpVrfHelper
{
    public static List<string> DiscoverVrfNames(SnmpProvider provider)
    {
        var vrfNames = new List<string>();
        try
        {
            // ipVpnMplsL3VpnVrfName  OID: 1.3.6.1.2.1.10.166.11.1.2.2.1.1
            
            // Standard RFC-4382 Name
            var vrfResults = provider.Walk("1.3.6.1.2.1.10.166.11.1.2.2.1.1", string.Empty, 20);
            
            // The fallback runs only when the first walk returns zero results; if it returns only
            // blank values, the list stays empty.
            if (vrfResults.Count == 0)
            {
                // Fallback to RD if Name is missing
                vrfResults = provider.Walk("1.3.6.1.2.1.10.166.11.1.2.2.1.2", string.Empty, 20);
            }

            foreach (var vrf in vrfResults)
            {
                string val = vrf.Value?.ToString()?.Trim();
                if (!string.IsNullOrWhiteSpace(val))
                {
                    vrfNames.Add(val);
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure is logged, and whatever names were gathered so far are returned, so
            // callers get a list rather than an exception.
            Logger.LogSection(LogSection.ScanWip, LogLevel.Trace, "Failed to walk for VRF names: " + ex.Message, LoggingType.PersistentDatabase);
        }

        return vrfNames;
    }
}
