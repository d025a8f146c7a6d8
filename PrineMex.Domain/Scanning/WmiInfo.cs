using System.Management;

namespace PrineMex.Domain.Scanning
{
    /// <summary>
    /// The WMI connection of a Windows asset: the options (user, password, authority) its scopes are opened with and
    /// the cimv2 and registry (root\default) scopes a scan or deployment has opened on it.
    /// </summary>
    public class WmiInfo
    {
        public ConnectionOptions Options { get; set; }
        public ManagementScope OmsWMI { get; set; }
        public ManagementScope OmsRegistry { get; set; }
    }
}
