using System;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Net;
using PrineMex.Domain;
using Ralvorix.Scanning;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Strings;

#pragma warning disable S3881

namespace PrineMex.BL.ActiveDirectory;

/// <summary>
/// Represents a LDAP connection.
/// </summary>
[CLSCompliant(false)]
public class LsLdapConnection : IDisposable
{
    private LdapConnection _connection;
    /// <summary>
    /// Bind tries these in this order unless a specific type is requested.
    /// </summary>
    private readonly AuthType[] _authenticationPriority = { AuthType.Kerberos, AuthType.Ntlm, AuthType.Negotiate };

    /// <summary>
    /// Initializes a new instance of the <see cref="LsLdapConnection"/> class.
    /// </summary>
    /// <param name="ldapConnectionCreator">The LDAP connection creator.</param>
    /// <param name="lsDomain">The domain.</param>
    /// <param name="domainNetbiosName">The Netbios name of the domain to connect to.</param>
    /// <param name="domainDnsName">The dns name of the domain to connect to.</param>
    /// <param name="credentials">The credentials to use.</param>
    /// <param name="userList">The list of users.</param>
    /// <param name="scanConfig">The scan configuration.</param>
    /// <param name="logSection">The log category.</param>
    /// <param name="scanningErrorType">The type of scanning error.</param>
    /// <param name="error">The error.</param>
    /// <param name="successCredential">The success credential.</param>
    /// <param name="successCredentialDisplayName">The display name of the success credential.</param>
    /// <param name="interrupted">if set to <c>true</c> [interrupted].</param>
    /// <param name="authTypeUsed">The authentication type to use.</param>
    /// <exception cref="System.ArgumentException">Thrown if the domain is null.</exception>
    public LsLdapConnection(
        ILdapConnectionCreator ldapConnectionCreator,
        PrineMex.Utilities.BaseClasses.Domain lsDomain,
        string domainNetbiosName,
        string domainDnsName,
        List<ICredential> credentials,
        List<ICredential> userList,
        IScanConfig scanConfig,
        LogSection logSection,
        ScanningErrorType scanningErrorType,
        ref string error,
        ref NetworkCredential successCredential,
        ref string successCredentialDisplayName,
        bool interrupted = false,
        AuthType authTypeUsed = AuthType.Anonymous)
    {
        if (lsDomain == null)
        {
            throw new ArgumentException("Domain is null!");
        }

        _connection = null;
        Exception exception = null;

        AuthType? authenticationSuccessType = null;

        // Credentials are tried in order. The loop stops at the first success, on the listed
        // account or security errors, and on any unexpected error. Credentials matching the "49"
        // or "0x80090308" texts are added to userList and the next one is tried.
        foreach (var cred in credentials)
        {
            if (interrupted)
            {
                break;
            }

            // Entries with an empty username are skipped without creating a connection.
            if (!string.IsNullOrEmpty(cred.Username))
            {
                Logger.LogSection(logSection, LogLevel.Debug, $"Connecting to {domainNetbiosName} with {cred.DisplayName}...");

                _connection = ldapConnectionCreator.GetLdapConnection(logSection, domainDnsName, domainNetbiosName, cred.Username, cred.Password.SecureStringToString());

                // The domain carries the credential being tried; GetNetworkCredentialFromDomain
                // reads it from there on the next line.
                lsDomain.Username = cred.Username;
                lsDomain.Password = cred.Password;

                NetworkCredential successCredentialLocal = null;

                if (!string.IsNullOrEmpty(lsDomain.Username))
                {
                    successCredentialLocal = GetNetworkCredentialFromDomain(lsDomain);

                    _connection.Credential = successCredentialLocal;

                    exception = null;
                    BindLdapConnection(domainDnsName, cred.DisplayName, logSection, ref exception, ref authenticationSuccessType, authTypeUsed);
                }
                else
                {
                    Logger.LogSection(logSection, LogLevel.Debug, $"NOT Connected to {domainNetbiosName} (dns:{lsDomain.DnsName}) with {cred.DisplayName}...");

                    Dispose();
                    continue;
                }

                if (exception == null)
                {
                    successCredential = successCredentialLocal;
                    successCredentialDisplayName = cred.DisplayName;
                    Logger.LogSection(LogSection.ActiveDirectory, LogLevel.Debug, $"Starting getting ldap information from {domainNetbiosName} (dns:{lsDomain.DnsName}) with authentication type {authenticationSuccessType} using {cred.DisplayName}...");
                    scanConfig.CredentialManager.SetCorrectCredentialForDomain(lsDomain.NetbiosName, CredentialFamily.ActiveDirectory, cred.Id);
                    break;
                }

                // These checks match substrings of the message text, and "49" can also match
                // inside other numbers in the message; an error here ends the loop and is reported
                // through error.
                if (exception.Message.ToLowerInvariant().Contains("28777") || exception.Message.ToLowerInvariant().Contains("0x80090302"))
                {
                    error = exception.Message;
                    Dispose();
                    break;
                }

                if (exception.Message.ToLowerInvariant().Contains("49") || exception.Message.ToLowerInvariant().Contains("0x80090308"))
                {
                    if (!userList.Contains(cred))
                    {
                        userList.Add(cred);
                    }

                    Dispose();
                }
                else
                {
                    // No specific error (wrong password, invalid credentical) but a weird error
                    Logger.LogSection(logSection, LogLevel.Debug, exception, "Unexpected error while connecting to ldap");
                    Dispose();
                    break;
                }
            }
        }

        // If every attempt failed or none was made, the domain credentials are cleared and an
        // unauthenticated connection takes their place, so Connection is never left null here.
        if (_connection == null)
        {
            lsDomain.Username = null;
            lsDomain.Password = null;

            _connection = ldapConnectionCreator.GetLdapConnection(logSection, domainDnsName, domainNetbiosName, null, null);
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LsLdapConnection"/> class.
    /// </summary>
    /// <param name="ldapConnectionCreator">The LDAP connection creator.</param>
    /// <param name="lsDomain">The domain.</param>
    /// <param name="domainDnsName">The dns name of the domain to connect to.</param>
    /// <param name="credential">The credential to use.</param>
    /// <param name="credentialName">The name of the credential.</param>
    /// <param name="logSection">The log section.</param>
    /// <param name="exception">The exception.</param>
    /// <param name="authenticationSuccessType">Type of the authentication success.</param>
    /// <param name="authTypeUsed">The authentication type to use.</param>
    public LsLdapConnection(
        ILdapConnectionCreator ldapConnectionCreator,
        PrineMex.Utilities.BaseClasses.Domain lsDomain,
        string domainDnsName,
        NetworkCredential credential,
        string credentialName,
        LogSection logSection,
        ref Exception exception,
        ref AuthType? authenticationSuccessType,
        AuthType authTypeUsed = AuthType.Anonymous)
    {
        // An explicit credential takes precedence over the one stored on the domain. With neither,
        // the connection is created and bound without credentials.
        var credentialToUse = credential ?? (lsDomain == null ? null : GetNetworkCredentialFromDomain(lsDomain));

        _connection = ldapConnectionCreator.GetLdapConnection(logSection, domainDnsName ?? string.Empty, lsDomain?.NetbiosName, credentialToUse.GetUsernameWithDomain(), credentialToUse?.Password);

        if (credentialToUse != null)
        {
#pragma warning disable S3966
            _connection.Credential = credentialToUse;
#pragma warning restore S3966
        }

        BindLdapConnection(domainDnsName, credentialName, logSection, ref exception, ref authenticationSuccessType, authTypeUsed);
    }

    /// <summary>
    /// Gets the LDAP connection.
    /// </summary>
    /// <value>The connection.</value>
    public LdapConnection Connection => _connection;

    private static System.Net.NetworkCredential GetNetworkCredentialFromDomain(PrineMex.Utilities.BaseClasses.Domain e)
    {
        System.Net.NetworkCredential networkCredential = new System.Net.NetworkCredential();

        if (e?.Username == null)
        {
            networkCredential.UserName = null;
            networkCredential.SecurePassword = null;
        }
        else if (e.Username.Contains('\\'))
        {
            var usernameSplit = e.Username.Split('\\');
            networkCredential.Domain = usernameSplit[0];
            networkCredential.UserName = usernameSplit[1];
            networkCredential.SecurePassword = e.Password;
        }
        else
        {
            networkCredential.UserName = e.Username;
            networkCredential.SecurePassword = e.Password;
        }

        return networkCredential;
    }

    private void BindLdapConnection(string domainDnsName, string credentialDisplayName, LogSection logSection, ref Exception exception, ref AuthType? authenticationSuccessType, AuthType authType = AuthType.Anonymous)
    {
        foreach (var authenticationTypeToUse in _authenticationPriority)
        {
            // Check autenthicationType
            if ((authType != AuthType.Anonymous) && (authenticationTypeToUse != authType))
            {
                continue;
            }

            _connection.AuthType = authenticationTypeToUse;
            var connectionDescription = $"{domainDnsName} (authtype:{authenticationTypeToUse}) using {credentialDisplayName}";
            try
            {
                _connection.Bind();

                // On success the exception is cleared so callers can use a null exception to test
                // for a bind.
                exception = null;
                authenticationSuccessType = authenticationTypeToUse;
                Logger.LogSection(logSection, LogLevel.Debug, $"ConnectionSuccess: {connectionDescription}");

                break;
            }
            catch (Exception e)
            {
                Logger.LogSection(logSection, LogLevel.Debug, $"ConnectionFailed: {connectionDescription}");
                // Only the first failure is kept, because later fallback types tend to give less
                // telling errors; an exception set before the call is never overwritten.
                if (exception == null)
                {
                    exception = e;
                }
            }
        }
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        if (_connection != null)
        {
            try
            {
                _connection.Dispose();
                GC.SuppressFinalize(this);
            }
            catch (Exception e)
            {
                Logger.DBG("exception " + e);
            }

            // The field is set to null even when disposal threw, so Dispose can be called
            // repeatedly and the constructor's null check later triggers the anonymous fallback.
            _connection = null;
        }
    }
}
