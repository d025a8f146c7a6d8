using PrineMex.Logging;

namespace PrineMex.Domain.ActiveDirectory
{
    /// <summary>
    /// What an LDAP configuration test found for one domain, over LDAP and LDAPS, for the log.
    /// </summary>
    public class LdapConnectionLog
    {
        public LogSection LogSection { get; set; }
        public string Domain { get; set; }
        public string LdapFullPath { get; set; }

        public bool LdapTried { get; set; }
        public bool LdapSkipped { get; set; }
        public bool LdapSuccess { get; set; }
        public int LdapPort { get; set; }
        public string LdapError { get; set; }
        public string LdapErrorCode { get; set; }

        public bool LdapsTried { get; set; }
        public bool LdapsSkipped { get; set; }
        public bool LdapsSuccess { get; set; }
        public int LdapsPort { get; set; }
        public string LdapsError { get; set; }
        public string LdapsErrorCode { get; set; }
        public LdapsCertificateInfo LdapsCertificateInfo { get; set; }
        public LdapsSslInfo LdapsSslInfo { get; set; }
    }
}
