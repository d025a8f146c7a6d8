using System.Collections.Generic;

namespace LS.Models.ViewModels
{
    /// <summary>What Scanning/ScanningMethods/LdapConfigurations.aspx lists: the configurations that pass the column
    /// filters (echoed back with the filter that had the focus), and the scan servers.</summary>
    public class LdapConfigurationsViewModel
    {
        public List<LdapConfiguration> Configurations = new List<LdapConfiguration>();
        public IEnumerable<string> ServerNames = new List<string>();
        public string Selected;
        public string Description;
        public string Dns;
        public string Netbios;
        public string Ldap;
        public string Ldaps;
    }
}
