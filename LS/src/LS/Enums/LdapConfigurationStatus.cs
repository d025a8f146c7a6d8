namespace LS.Enums
{
    /// <summary>
    /// The outcome of the scan server's last LDAP(S) test of a domain (tblADLDAPConfigurationServer's LdapStatus and
    /// LdapsStatus), with the service's numbers; a configuration saved on the console waits as NotTested.
    /// </summary>
    public enum LdapConfigurationStatus
    {
        NotTested = 0,
        Working = 1,
        Error = 2
    }

    public static class LdapConfigurationStatusMethods
    {
        /// <summary>The status icon, under the site's path prefix: the console's own ok/not-ok icons and its spinner.</summary>
        public static string GetIcon(LdapConfigurationStatus status)
        {
            switch (status)
            {
                case LdapConfigurationStatus.Working:
                    return "images/ok.png";
                case LdapConfigurationStatus.Error:
                    return "images/nok.png";
                default:
                    return "img/spinner.gif";
            }
        }
    }
}
