/*
 * Lazily yields each non-blank username from the WMI objects returned by the session data query;
 * the disposer stays alive until enumeration finishes or the enumerator is disposed.
 */
using System.Management;
using System.Runtime.Versioning;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.Wmi;

namespace PrineMex.SA;

[SupportedOSPlatform("windows")]
public partial class SccmServiceAgent : ISccmServiceAgent
{
    public IEnumerable<string> GetActiveSccmUsernames()
    {
        using var wmiObjDis = new ManagementObjectDisposer();

        foreach (var sessionData in wmiObjDis.Get(SessionDataQuery?.QueryString, null, null))
        {
            // nameof(username) supplies the property name "username".
            string username = sessionData.GetPropertyValue<string>(nameof(username));

            // Null, empty or whitespace-only names are skipped rather than yielded.
            if (string.IsNullOrWhiteSpace(username))
            {
                continue;
            }

            yield return username;
        }
    }
}
