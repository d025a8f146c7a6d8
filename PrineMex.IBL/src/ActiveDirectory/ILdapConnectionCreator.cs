/*
 * Declares factories for three System.DirectoryServices connection kinds: a Protocols
 * LdapConnection, a DirectoryEntry and an AccountManagement PrincipalContext. Each takes a
 * LogSection and a path. Credentials and container are optional and default to null. The
 * authentication option defaults to Negotiate, or to Secure for the DirectoryEntry.
 */
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.Protocols;
using PrineMex.Logging;

namespace PrineMex.IBL.ActiveDirectory;

public interface ILdapConnectionCreator
{
    LdapConnection GetLdapConnection(LogSection logSection, string path, string netbios = null, string username = null, string password = null, AuthType authType = AuthType.Negotiate);
    DirectoryEntry GetDirectoryEntry(LogSection logSection, string path, string netbios = null, string username = null, string password = null, string container = null, AuthenticationTypes authenticationTypes = AuthenticationTypes.Secure);
    PrincipalContext GetPrincipalContext(LogSection logSection, string path, string username = null, string password = null, string container = null, ContextOptions contextOptions = ContextOptions.Negotiate);
}
