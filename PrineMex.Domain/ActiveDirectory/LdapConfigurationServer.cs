using System.Runtime.InteropServices;

namespace PrineMex.Domain.ActiveDirectory
{
    [ComVisible(false)]
    public class LdapConfigurationServer
    {
        public int LdapServerId { get; set; }
        public int LdapId { get; set; }
        public string ServerName { get; set; }
        public LdapConfigurationStatus LdapStatus { get; set; }
        public string LdapError { get; set; }
        public LdapConfigurationStatus LdapsStatus { get; set; }
        public string LdapsError { get; set; }
        public DateTime? LastStatusCheck { get; set; }
        public LdapConfigurationStatus LdapConfigurationStatus { get; set; }
        public LdapConfigurationStatus LdapsConfigurationStatus { get; set; }
    }
}
