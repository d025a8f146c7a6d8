/*
 * Declares two logging calls, each taking an LdapConnectionLog, one for connections and one for
 * configuration tests.
 */
using PrineMex.Domain.ActiveDirectory;

namespace PrineMex.IBL.ActiveDirectory
{
    public interface ILdapConnectionLogger
    {
        void LogLdapConnection(LdapConnectionLog ldapConnectionLog);
        void LogLdapConfigurationTest(LdapConnectionLog ldapConnectionLog);
    }
}
