/*
 * Writes DEBUG-level log lines describing one LDAP directory connection attempt held in an
 * LdapConnectionLog, covering the LDAPS attempt (with certificate and negotiated SSL details) and
 * the plain LDAP attempt. LogLdapConnection logs the LDAPS part first and adds the plain LDAP part
 * only when LDAPS did not succeed, while LogLdapConfigurationTest logs both parts, LDAP first.
 * Every line goes through LogSystemEntry, which picks a log section when the record carries one.
 * The certificate serial number and thumbprint are written only as returned by
 * IDataEncryption.Encrypt.
 */
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.Logging;
using PrineMex.Utilities.Encryption;

namespace PrineMex.BL.ActiveDirectory;

public class LdapConnectionLogger : ILdapConnectionLogger
{
    private readonly IDataEncryption dataEncryption;

    public LdapConnectionLogger(IDataEncryption dataEncryption)
    {
        // Rejecting null here makes a missing encryptor fail at construction rather than at the
        // first certificate that gets logged.
        this.dataEncryption = dataEncryption ?? throw new ArgumentNullException(nameof(dataEncryption));
    }

    /// <summary>
    /// For example, with LdapsSuccess true only the LDAPS lines are written. With it false, the
    /// plain LDAP lines follow the LDAPS lines.
    /// </summary>
    public void LogLdapConnection(LdapConnectionLog ldapConnectionLog)
    {
        LogSystemLdapConnection(ldapConnectionLog);

        if (!ldapConnectionLog.LdapsSuccess)
        {
            LogLdapConnectionFailure(ldapConnectionLog);
        }
    }

    /// <summary>
    /// Logs connection to AD.
    /// </summary>
    public void LogLdapConfigurationTest(LdapConnectionLog ldapConnectionLog)
    {
        // Both parts are logged whatever the outcome, and the LDAP lines come before the LDAPS
        // lines.
        LogLdapConnectionFailure(ldapConnectionLog);
        LogSystemLdapConnection(ldapConnectionLog);
    }

    private void LogSystemLdapConnection(LdapConnectionLog e)
    {
        // This line is written even when LDAPS was not tried, so every call leaves at least one
        // entry.
        LogSystemEntry(e.LogSection, $"Domain details [Domain: {e.Domain}, LdapsTried: {e.LdapsTried}, LDAP full path: {e.LdapFullPath}]");

        if (e.LdapsSkipped)
        {
            LogSystemEntry(e.LogSection, $"Server [Domain: {e.Domain}, SkipLdap: Permanently skipped LDAPS, port: {e.LdapsPort}]");
        }

        // Returning here also skips the certificate and SSL details, even if the record holds
        // them.
        if (!e.LdapsTried)
        {
            return;
        }

        LogSystemEntry(e.LogSection, $"Connection test [Domain: {e.Domain}, LDAPS port: {e.LdapsPort}, LdapsSuccess: {e.LdapsSuccess}]");

        // The error code is nested under the error text. A code whose error text is null or empty
        // is never written.
        if (!e.LdapsSuccess && !string.IsNullOrEmpty(e.LdapsError))
        {
            LogSystemEntry(e.LogSection, $"Error [Domain: {e.Domain}, {e.LdapsError}]");

            if (!string.IsNullOrEmpty(e.LdapsErrorCode))
            {
                LogSystemEntry(e.LogSection, $"Error code [Domain: {e.Domain}, Code: {e.LdapsErrorCode}]");
            }
        }

        // Certificate and SSL details are logged for any tried attempt, whether or not it
        // succeeded.
        LogCertificateInfo(e);
        LogLdapsSslInfo(e);
    }

    private void LogCertificateInfo(LdapConnectionLog e)
    {
        // A missing certificate writes nothing, not even a placeholder line.
        if (e.LdapsCertificateInfo is null)
        {
            return;
        }

        LogSystemEntry(e.LogSection, $"Connection certificate [Domain: {e.Domain}, FriendlyName: {e.LdapsCertificateInfo.FriendlyName}]");
        LogSystemEntry(e.LogSection, $"Connection certificate [Domain: {e.Domain}, Issuer: {e.LdapsCertificateInfo.Issuer}]");
        LogSystemEntry(e.LogSection, $"Connection certificate [Domain: {e.Domain}, Subject: {e.LdapsCertificateInfo.Subject}]");
        LogSystemEntry(e.LogSection, $"Connection certificate [Domain: {e.Domain}, Valid from: {e.LdapsCertificateInfo.NotBefore}]");
        LogSystemEntry(e.LogSection, $"Connection certificate [Domain: {e.Domain}, Valid to: {e.LdapsCertificateInfo.NotAfter}]");
        LogSystemEntry(e.LogSection, $"Connection certificate [Domain: {e.Domain}, Has private key: {e.LdapsCertificateInfo.HasPrivateKey}]");
        LogSystemEntry(e.LogSection, $"Connection certificate [Domain: {e.Domain}, Signature algorithm: {e.LdapsCertificateInfo.SignatureAlgorithm}]");
        // The serial number and the thumbprint below appear only as the output of Encrypt, never
        // in the form held by the record.
        LogSystemEntry(e.LogSection, $"Connection certificate [Domain: {e.Domain}, Serial number: {this.dataEncryption.Encrypt(e.LdapsCertificateInfo.SerialNumber)}]");
        LogSystemEntry(e.LogSection, $"Connection certificate [Domain: {e.Domain}, Thumbprint: {this.dataEncryption.Encrypt(e.LdapsCertificateInfo.Thumbprint)}]");
        LogSystemEntry(e.LogSection, $"Connection certificate [Domain: {e.Domain}, Is verified: {e.LdapsCertificateInfo.IsVerified}]");
    }

    private void LogLdapsSslInfo(LdapConnectionLog e)
    {
        // As with the certificate, a null SSL record writes no lines.
        if (e.LdapsSslInfo is null)
        {
            return;
        }

        LogSystemEntry(e.LogSection, $"Negotiated algorithm [Domain: {e.Domain}, Algorithm Identifier: {e.LdapsSslInfo.AlgorithmIdentifier}]");
        LogSystemEntry(e.LogSection, $"Negotiated algorithm [Domain: {e.Domain}, Cipher Strength: {e.LdapsSslInfo.CipherStrength}]");
        LogSystemEntry(e.LogSection, $"Negotiated algorithm [Domain: {e.Domain}, Exchange Strength: {e.LdapsSslInfo.ExchangeStrength}]");
        LogSystemEntry(e.LogSection, $"Negotiated algorithm [Domain: {e.Domain}, Hash: {e.LdapsSslInfo.Hash}]");
        LogSystemEntry(e.LogSection, $"Negotiated algorithm [Domain: {e.Domain}, Hash Strength: {e.LdapsSslInfo.HashStrength}]");
        LogSystemEntry(e.LogSection, $"Negotiated algorithm [Domain: {e.Domain}, Key Exchange Algorithm: {e.LdapsSslInfo.KeyExchangeAlgorithm}]");
        LogSystemEntry(e.LogSection, $"Negotiated algorithm [Domain: {e.Domain}, Protocol: {e.LdapsSslInfo.Protocol}]");
    }

    private void LogLdapConnectionFailure(LdapConnectionLog e)
    {
        // Mirrors the LDAPS logging for the plain LDAP fields, but logs no certificate or SSL
        // details.
        LogSystemEntry(e.LogSection, $"Domain details [Domain: {e.Domain}, LdapTried: {e.LdapTried}, LDAP full path: {e.LdapFullPath}]");

        if (e.LdapSkipped)
        {
            LogSystemEntry(e.LogSection, $"Server [Domain: {e.Domain}, SkipLdap: Permanently skipped LDAP, port: {e.LdapPort}]");
        }

        if (!e.LdapTried)
        {
            return;
        }

        LogSystemEntry(e.LogSection, $"Connection test [Domain: {e.Domain}, LDAP port: {e.LdapPort}, LdapSuccess: {e.LdapSuccess}]");
        if (!e.LdapSuccess && !string.IsNullOrEmpty(e.LdapError))
        {
            LogSystemEntry(e.LogSection, $"Error [Domain: {e.Domain}, {e.LdapError}]");

            if (!string.IsNullOrEmpty(e.LdapErrorCode))
            {
                LogSystemEntry(e.LogSection, $"Error code [Domain: {e.Domain}, Code: {e.LdapErrorCode}]");
            }
        }
    }

    /// <summary>
    /// With a section, the entry goes to that section at DEBUG with LoggingType.BOTH. Without one,
    /// it falls back to Logger.DBG.
    /// </summary>
    private void LogSystemEntry(LogSection? section, string message)
    {
        if (section.HasValue)
        {
            Logger.LogSection(section.Value, LogLevel.DEBUG, message, LoggingType.BOTH);
        }
        else
        {
            Logger.DBG(message);
        }
    }
}
