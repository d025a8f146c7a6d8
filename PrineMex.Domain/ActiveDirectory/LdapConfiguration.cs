using System.Runtime.InteropServices;

namespace PrineMex.Domain.ActiveDirectory
{
    [ComVisible(false)]
    public class LdapConfiguration
    {
        public int LdapId { get; set; }
        public string Description { get; set; }
        public string Dns { get; set; }
        public string Netbios { get; set; }
        public int? LdapPort { get; set; }
        public int? LdapsPort { get; set; }
        public DateTime LastChanged { get; set; }
        public List<LdapConfigurationServer> LdapConfigurationServers { get; set; } = new List<LdapConfigurationServer>();
    }
}
