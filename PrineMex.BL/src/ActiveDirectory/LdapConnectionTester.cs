/*
 * Tests whether LDAP and LDAPS connections to directory servers work with the stored credentials,
 * and records the outcome. TestLdapConfigurations runs on each configuration's entry for one
 * server. It calls the private overload, once for the plain port and once for the secure port.
 * That overload tries each Windows credential in turn and calls the public TestLdapConnection for
 * every attempt. Each attempt binds once and fills an LdapConnectionResult; on the secure path
 * this includes certificate and cipher details. The results are written into a copy of the server
 * entry and sent through the injected logger.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Ralvorix.Scanning;
using PrineMex.Domain;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.Enums;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.Logging;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.ActiveDirectory
{
    /// <summary>
    /// This service performs tests against LDAP configurations servers to determine and save their status
    /// </summary>
    public class LdapConnectionTester : ILdapConnectionTester
    {
        /// <summary>
        /// Receives one LdapConnectionLog per configuration that has an entry for the requested
        /// server, whether or not either test succeeded.
        /// </summary>
        private readonly ILdapConnectionLogger _ldapConnectionLogger;

        /// <summary>
        /// Initializes a new instance of the <see cref="LdapConnectionTester"/> class.
        /// </summary>
        /// <param name="ldapConnectionLogger">The ldap connection logger.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when ldapConnectionLogger is null.
        /// </exception>
        public LdapConnectionTester(ILdapConnectionLogger ldapConnectionLogger)
        {
            // A null logger fails here, at construction, rather than on the first logged
            // configuration test.
            _ldapConnectionLogger = ldapConnectionLogger ?? throw new ArgumentNullException(nameof(ldapConnectionLogger));
        }

        /// <summary>
        /// Tests the LDAP connection to a server using the specified credentials and security protocol.
        /// </summary>
        /// <param name="domain">The domain of the server to connect to.</param>
        /// <param name="port">The port of the server to connect to.</param>
        /// <param name="username">The username for authentication.</param>
        /// <param name="password">The password for authentication.</param>
        /// <param name="isSecure">A value indicating whether to use a secure connection.</param>
        /// <param name="logSection">The log section for logging purposes.</param>
        /// <returns>The result of the LDAP connection test.</returns>
        public LdapConnectionResult TestLdapConnection(string domain, int port, string username, string password, bool isSecure, LogSection? logSection = null)
        {
            // IsTested is set before any attempt, so a result from this method counts as tested
            // even when the bind throws; only IsSuccess and Status tell success from failure.
            var result = new LdapConnectionResult
            {
                IsTested = true
            };

            var networkCredential = CredentialUtils.CreateNetworkCredential(username, password);

            try
            {
                // The host and port form a single "host:port" identifier, so
                // LdapDirectoryIdentifier gets no separate port argument.
                var connectionString = $"{domain}:{port}";

                using (var ldapConnection = new LdapConnection(new LdapDirectoryIdentifier(connectionString), networkCredential))
                {
                    if (isSecure)
                    {
                        ldapConnection.SessionOptions.SecureSocketLayer = true;
                        // The callback accepts the server only when the chain verifies and the
                        // certificate names the requested domain; it records
                        // the certificate details into the result either way, so a rejected
                        // certificate still appears in the log.
                        ldapConnection.SessionOptions.VerifyServerCertificate = (_, certificate) =>
                        {
                            var serverCertificate = new X509Certificate2(certificate);
                            var isVerified = serverCertificate.Verify() && serverCertificate.MatchesHostname(domain);

                            SetCertificateInfo(result, serverCertificate, isVerified);

                            return isVerified;
                        };
                    }

                    // Bind is the only network step; any failure, including a certificate the
                    // callback rejects, surfaces as an exception caught below.
                    ldapConnection.Bind();

                    if (isSecure)
                    {
                        // SSL details are read only after a bind that did not throw, so a failed
                        // LDAPS attempt may carry CertificateInfo but never SslInfo.
                        SetLdapsSslInfo(result, ldapConnection);
                    }
                }

                // Reached only when Bind returned, so Working and IsSuccess are set together and
                // never for a failed attempt.
                result.IsSuccess = true;
                result.Status = LdapConfigurationStatus.Working;
            }
            catch (Exception ex)
            {
                // The exact runtime type is compared, so only a plain LdapException supplies
                // ErrorCode; any other exception leaves ErrorCode unset and only Error is filled.
                if (ex.GetType() == typeof(LdapException))
                {
                    result.ErrorCode = ((LdapException)ex).ErrorCode.ToString();
                }

                result.Error = ex.Message.Trim();
                result.Status = LdapConfigurationStatus.NotWorking;

                // For example, host "dc" on port 636 with user "svc" and code "81" gives "Unable
                // to connect to ldap via dc:636, svc, Errorcode: 81"; with no code the suffix is
                // left off.
                var message = $"Unable to connect to ldap via {domain}:{port}, {username}";
                message += !string.IsNullOrEmpty(result.ErrorCode)
                    ? ", Errorcode: " + result.ErrorCode
                    : string.Empty;

                // With a log section the message goes to that section at debug level without the
                // exception; otherwise it goes to the debug log together with the exception.
                if (logSection != null)
                {
                    PrineMex.Logging.Logger.LogSection((LogSection)logSection, LogLevel.Debug, message);
                }
                else
                {
                    PrineMex.Logging.Logger.DBG(ex, message);
                }
            }

            return result;
        }

        /// <summary>
        /// Tests the LDAP (Lightweight Directory Access Protocol) configurations.
        /// </summary>
        /// <param name="ldapConfigurations">The list of LDAP configurations to test.</param>
        /// <param name="serverName">The name of the server corresponding to the configuration (if any).</param>
        /// <param name="credentialManager">The credential manager.</param>
        /// <returns>The updated list of LDAP configuration servers with their status.</returns>
        public List<LdapConfigurationServer> TestLdapConfigurations(List<LdapConfiguration> ldapConfigurations, string serverName, ICredentialManager credentialManager)
        {
            var returnValues = new List<LdapConfigurationServer>();
            // Each configuration is handled on its own; those without an entry for serverName are
            // skipped and add nothing to the returned list or the logger.
            foreach (var ldapConfiguration in ldapConfigurations)
            {
                Logger.DBG($"Checking: {ldapConfiguration.Description}(Dns:{ldapConfiguration.Dns}, "
                    + $"Netbios:{ldapConfiguration.Netbios}, "
                    + $"LDAP port:{ldapConfiguration.LdapPort}, LDAPS port:{ldapConfiguration.LdapsPort}");

                // Only the first entry whose ServerName matches exactly is tested.
                var ldapConfigurationServer = ldapConfiguration.LdapConfigurationServers.FirstOrDefault(x => x.ServerName == serverName);

                if (ldapConfigurationServer == null)
                {
                    Logger.DBG("VariousQueries.ldapConfigurationServerNULLError " + serverName);
                    continue;
                }

                // Results are written to a copy, so the caller's configuration objects are left as
                // they were and only the returned list holds new values.
                var tempLdapConfigurationServer = CloneLdapConfigurationServer(ldapConfigurationServer);

                var ldapConnectionLog = new LdapConnectionLog
                {
                    Domain = ldapConfiguration.Dns
                };

                // initialize and run the test
                var ldapTestResult = TestLdapConnection(ldapConfiguration.Netbios, ldapConfiguration.Dns, ldapConfiguration.LdapPort, false, credentialManager);

                // With no LDAP port the private overload returns a result without attempting a
                // bind; the HasValue test below also keeps the int cast from failing.
                if (ldapTestResult.IsTested)
                {
                    var ldapPort = ldapConfiguration.LdapPort;
                    if (ldapPort.HasValue)
                    {
                        // Status and error fields on the copy are overwritten only for ports that
                        // were tested; an untested port keeps the values copied from the original
                        // entry.
                        tempLdapConfigurationServer.LdapConfigurationStatus = ldapTestResult.Status;
                        tempLdapConfigurationServer.LdapError = ldapTestResult.Error;

                        ldapConnectionLog.LdapTried = ldapTestResult.IsTested;
                        ldapConnectionLog.LdapSuccess = ldapTestResult.IsSuccess;
                        ldapConnectionLog.LdapPort = (int)ldapConfiguration.LdapPort;
                        ldapConnectionLog.LdapError = ldapTestResult.Error;
                        ldapConnectionLog.LdapErrorCode = ldapTestResult.ErrorCode;
                    }
                }

                // The secure test runs even when the plain test failed, so both outcomes end up in
                // one log entry.
                var ldapsTestResult = TestLdapConnection(ldapConfiguration.Netbios, ldapConfiguration.Dns, ldapConfiguration.LdapsPort, true, credentialManager);
                if (ldapsTestResult.IsTested)
                {
                    var ldapsPort = ldapConfiguration.LdapsPort;
                    if (ldapsPort.HasValue)
                    {
                        tempLdapConfigurationServer.LdapsConfigurationStatus = ldapsTestResult.Status;
                        tempLdapConfigurationServer.LdapsError = ldapsTestResult.Error;

                        ldapConnectionLog.LdapsTried = ldapsTestResult.IsTested;
                        ldapConnectionLog.LdapsSuccess = ldapsTestResult.IsSuccess;
                        ldapConnectionLog.LdapsPort = (int)ldapConfiguration.LdapsPort;
                        ldapConnectionLog.LdapsError = ldapsTestResult.Error;
                        ldapConnectionLog.LdapsErrorCode = ldapsTestResult.ErrorCode;
                        // Certificate details can be present here even for a failed LDAPS test,
                        // because the validation callback records them before the bind decides.
                        ldapConnectionLog.LdapsCertificateInfo = ldapsTestResult.CertificateInfo;
                        ldapConnectionLog.LdapsSslInfo = ldapsTestResult.SslInfo;
                    }
                }

                // The check time is set for every processed entry, including one where neither
                // port was configured.
                tempLdapConfigurationServer.LastStatusCheck = DateTimeServiceHelper.GetDatabaseDateTime();
                returnValues.Add(tempLdapConfigurationServer);

                // Logging happens after the entry is added, once per processed configuration.
                _ldapConnectionLogger.LogLdapConfigurationTest(ldapConnectionLog);
            }

            return returnValues;
        }

        private static LdapConfigurationServer CloneLdapConfigurationServer(LdapConfigurationServer ldapConfigurationServer)
        {
            // Copies only the listed identity, status, error and timestamp fields into a new
            // instance.
            return new LdapConfigurationServer
            {
                LdapServerId = ldapConfigurationServer.LdapServerId,
                LdapId = ldapConfigurationServer.LdapId,
                ServerName = ldapConfigurationServer.ServerName,
                LdapStatus = ldapConfigurationServer.LdapStatus,
                LdapError = ldapConfigurationServer.LdapError,
                LdapsStatus = ldapConfigurationServer.LdapsStatus,
                LdapsError = ldapConfigurationServer.LdapsError,
                LastStatusCheck = ldapConfigurationServer.LastStatusCheck
            };
        }

        private LdapConnectionResult TestLdapConnection(string netbiosName, string dnsName, int? port, bool isSecure, ICredentialManager credentialManager)
        {
            // A null port means that protocol is not configured; the method then returns a default
            // result with no credential lookup and no network call.
            if (port.HasValue)
            {
                var errors = new List<string>();
                var errorCodes = new List<string>();

                // Only Windows-type credentials for the NetBIOS name are tried, in the order the
                // manager returns them.
                var credentials = credentialManager.GetAllCredentialsForDomain(netbiosName).Get(CredentialType.Windows);

                var credentialsAsList = credentials.ToList();

                // With no stored credential a single attempt is made with null username and
                // password, and its result is returned as it is.
                if (!credentialsAsList.Any())
                {
                    return TestLdapConnection(dnsName, port.Value, null, null, isSecure);
                }

                foreach (var credential in credentialsAsList)
                {
                    // These calls pass no log section, so every failed attempt is logged at debug
                    // level together with its exception.
                    var result = TestLdapConnection(dnsName, port.Value, credential.Username, credential.Password.SecureStringToString(), isSecure);

                    if (result.IsSuccess)
                    {
                        // The first successful credential is stored as the correct one for the
                        // domain, and the remaining credentials are not tried.
                        credentialManager.SetCorrectCredentialForDomain(netbiosName, CredentialFamily.ActiveDirectory, credential.Id);

                        return result;
                    }

                    // This error code ends the loop, because another account cannot help when the
                    // server itself cannot be reached; that error is recorded without an account
                    // name.
                    if (result.ErrorCode == Constants.LdapServerUnavailableErrorCode.ToString())
                    {
                        errors.Add(result.Error);
                        errorCodes.Add(result.ErrorCode);

                        // We should stop the loop if the server is unavailable
                        break;
                    }

                    // Other failures name the account, so the combined Error shows which
                    // credential produced each message.
                    errors.Add(result.Error + " using " + credential.DisplayName + " account");
                    errorCodes.Add(result.ErrorCode);
                }

                // Errors keep one entry per attempt while codes are de-duplicated; for example,
                // two accounts failing with the same code give two messages but that code only
                // once.
                return new LdapConnectionResult
                {
                    IsTested = true,
                    Status = LdapConfigurationStatus.NotWorking,
                    Error = string.Join(", ", errors),
                    ErrorCode = string.Join(", ", errorCodes.Distinct())
                };
            }

            return new LdapConnectionResult();
        }

        /// <summary>
        /// Runs from inside the certificate callback during Bind; each time the callback runs it
        /// replaces CertificateInfo, so the result holds the last certificate checked.
        /// </summary>
        private void SetCertificateInfo(LdapConnectionResult result, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, bool isVerified)
        {
            result.CertificateInfo = new LdapsCertificateInfo
            {
                FriendlyName = certificate.FriendlyName,
                Issuer = certificate.Issuer,
                Subject = certificate.Subject,
                NotBefore = certificate.NotBefore,
                NotAfter = certificate.NotAfter,
                HasPrivateKey = certificate.HasPrivateKey,
                SignatureAlgorithm = certificate.SignatureAlgorithm.FriendlyName,
                SerialNumber = certificate.SerialNumber,
                Thumbprint = certificate.Thumbprint,
                IsVerified = isVerified
            };
        }

        /// <summary>
        /// Reads the negotiated protocol, cipher, hash and key exchange values from the bound
        /// connection's session and stores them as strings for the LDAPS log entry.
        /// </summary>
        private void SetLdapsSslInfo(LdapConnectionResult result, LdapConnection ldapClient)
        {
            result.SslInfo = new LdapsSslInfo
            {
                AlgorithmIdentifier = ldapClient.SessionOptions.SslInformation.AlgorithmIdentifier.ToStringNullChecked(),
                CipherStrength = ldapClient.SessionOptions.SslInformation.CipherStrength.ToStringNullChecked(),
                ExchangeStrength = ldapClient.SessionOptions.SslInformation.ExchangeStrength.ToStringNullChecked(),
                Hash = ldapClient.SessionOptions.SslInformation.Hash.ToStringNullChecked(),
                HashStrength = ldapClient.SessionOptions.SslInformation.HashStrength.ToStringNullChecked(),
                KeyExchangeAlgorithm = ldapClient.SessionOptions.SslInformation.KeyExchangeAlgorithm.ToStringNullChecked(),
                Protocol = ldapClient.SessionOptions.SslInformation.Protocol.ToStringNullChecked()
            };
        }
    }
}
