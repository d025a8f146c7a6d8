using System.Management;
using System.Runtime.Versioning;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.Wmi;

namespace PrineMex.SA;

/// <summary>
/// Retrieves the SCCM site codes of the local site provider
/// </summary>
[SupportedOSPlatform("windows")]
public partial class SccmServiceAgent: ISccmServiceAgent
{
    private static ObjectQuery SccmSiteQuery =>
        new("SELECT SiteCode FROM SMS_ProviderLocation WHERE ProviderForLocalSite = True");

    public IEnumerable<string> GetSiteNames()
    {
        // Iterator: the query runs only on enumeration, and the manager stays alive until the
        // caller finishes or disposes the enumerator.
        using var manager = new ManagementObjectDisposer();
        var collection = manager.Get(SccmSiteQuery.QueryString);

        foreach (var site in collection)
        {
            var siteCode = site.GetPropertyValue<string>("SiteCode");
            // Blank codes are dropped rather than returned.
            if (string.IsNullOrWhiteSpace(siteCode))
                continue;
            yield return siteCode;
        }
    }
}
