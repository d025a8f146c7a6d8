using System;
using System.Collections.Generic;

namespace LS.Models
{
    /// <summary>
    /// A domain's LDAP(S) connection settings (tblADLDAPConfiguration) and the scan servers that use them
    /// (tblADLDAPConfigurationServer), with the statuses of the server the page shows. A configuration with neither a DNS
    /// nor a NetBIOS name is the one of all domains.
    /// </summary>
    public class LdapConfiguration
    {
        public int LdapId { get; set; }
        public string Description { get; set; }
        public string Dns { get; set; }
        public string Netbios { get; set; }
        public int? LdapPort { get; set; }
        public int? LdapsPort { get; set; }
        public int LdapStatus { get; set; }
        public string LdapError { get; set; }
        public int LdapsStatus { get; set; }
        public string LdapsError { get; set; }
        public DateTime? LastStatusCheck { get; set; }
        public List<string> ServerNames { get; set; } = new List<string>();

        public string Servers
        {
            get { return string.Join(", ", ServerNames); }
        }

        private bool AllDomains
        {
            get { return string.IsNullOrEmpty(Dns) && string.IsNullOrEmpty(Netbios); }
        }

        public string GetDns()
        {
            return AllDomains ? "All domains" : Dns;
        }

        public string GetNetbios()
        {
            return AllDomains ? "All domains" : Netbios;
        }

        public string GetLdap()
        {
            return LdapPort.HasValue ? LdapPort.Value.ToString() : string.Empty;
        }

        public string GetLdaps()
        {
            return LdapsPort.HasValue ? LdapsPort.Value.ToString() : string.Empty;
        }
    }
}
