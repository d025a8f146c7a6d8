/*
 * Declares a single-endpoint test returning an LdapConnectionResult, with an optional nullable
 * LogSection. It also declares a batch test that maps LdapConfiguration entries to
 * LdapConfigurationServer results using a credential manager.
 */
using System.Collections.Generic;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Logging;
using Ralvorix.Scanning;

namespace PrineMex.IBL.ActiveDirectory;

public interface ILdapConnectionTester
{
    LdapConnectionResult TestLdapConnection(string domain, int port, string username, string password, bool isSecure, LogSection? logSection = null);
    List<LdapConfigurationServer> TestLdapConfigurations(List<LdapConfiguration> ldapConfigurations, string serverName, ICredentialManager credentialManager);
}
