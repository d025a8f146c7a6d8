/*
 * Performs SNMPv3 Get requests against one agent with user-based security through a SnmpSharpNet
 * UdpTarget. The target and its SecureAgentParameters are kept between calls.
 * EnsureEngineSynchronized runs engine discovery on first use, or again when the engine time no
 * longer validates, and the security parameters are re-applied before every send. Get passes
 * through PerformGetRequest to SendGetRequest, which repeats a request once after time-window or
 * unknown-engine reports, or on every send when a configuration switch is on. For AES192 or AES256
 * failures the provider switches once to the CFB variants and keeps them if they work. Get turns
 * reports, error statuses and exceptions into empty dictionaries, and splits too-big Get requests
 * into one-OID requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using PrineMex.Domain;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.SNMP;
using SnmpSharpNet;

namespace PrineMex.SnmpScanning
{
    /// <summary>
    /// Owns the UdpTarget held in _snmpTraget: EnsureEngineSynchronized disposes the previous
    /// target before creating a new one, and Dispose releases the last one.
    /// </summary>
    public class SnmpV3Provider : SnmpProvider, IDisposable
    {
        private readonly IPAddress _ip;
        private readonly int _port;
        private readonly string _login;
        private readonly string _authPassword;
        private readonly string _privacyPassword;
        private readonly AuthenticationDigests _authDigest;
        /// <summary>
        /// Not readonly because the CFB fallback swaps this value and may restore it.
        /// </summary>
        private PrivacyProtocols _privacyProtocol;
        private readonly string _context;
        private UdpTarget _snmpTraget;
        private SecureAgentParameters _agentParameters;
        /// <summary>
        /// Setting this to false forces a fresh discovery, with new target and parameters, on the
        /// next EnsureEngineSynchronized.
        /// </summary>
        private bool _discoveryPerformed;
        private bool _disposed;
        /// <summary>
        /// Set only after a CFB retry succeeds; from then on IsAesFallbackEligible returns false. A
        /// failed retry leaves it false, so a later failure can try CFB again.
        /// </summary>
        private bool _aesCfbFallbackUsed;
        /// <summary>
        /// SendGetRequest looks for the first three of these report OIDs to decide on a retry;
        /// IsDecryptionError looks for the last one.
        /// </summary>
        private static readonly Oid ReportNotInTimeWindowOid = new("1.3.6.1.6.3.15.1.1.4.0");
        private static readonly Oid ReportNotInTimeWindowEngineIdOid = new("1.3.6.1.6.3.15.1.1.2.0");
        private static readonly Oid ReportUnknownEngineIdOid = new("1.3.6.1.6.3.15.1.1.3.0");
        private static readonly Oid ReportBadContextNameOid = new("1.3.6.1.6.3.15.1.1.6.0");

        /// <summary>
        /// Read once at static init. When set to "1" every request is sent a
        /// second time after the agent parameters have been re-applied.
        /// Default off.
        /// </summary>
        private static readonly bool AlwaysDoubleRequest =
            ConfigurationReader.GetIntSetting("SnmpV3AlwaysDoubleRequest", 0) == 1;

        /// <summary>
        /// IPAddress.Parse throws for text that is not an IP address. No network traffic happens
        /// here; discovery waits for the first Get or Valid.
        /// </summary>
        public SnmpV3Provider(string ip, string login,  string authPassword, string privacyPassword, string context, int timeout = 4000,
            AuthenticationDigests authDigest = AuthenticationDigests.None, PrivacyProtocols privacyProtocol = PrivacyProtocols.None, int port=161) : base(timeout)
        {
            _login = login;
            _authPassword = authPassword;
            _privacyPassword = privacyPassword;
            _ip = IPAddress.Parse(ip);
            _port = port;
            _privacyProtocol = privacyProtocol;
            _authDigest = authDigest;
            _context = context;

            Logger.LogSection(LogSection.NETWORK, LogLevel.DEBUG,
                $"Scanning SNMPv3 for {ip} creating V3 provider with user={login}, " +
                $"privacypassword={MaskSecret(privacyPassword)}, authpass={MaskSecret(authPassword)}, " +
                $"privacyprotocol={_privacyProtocol}, authdigest={authDigest}, context={_context}");
        }

        /// <summary>
        /// Example: "abc" becomes "***", and null or whitespace becomes an empty string.
        /// </summary>
        private static string MaskSecret(string value) =>
            string.IsNullOrWhiteSpace(value) ? string.Empty : new string('*', value.Length);
        
        public override SnmpVersion Version => SnmpVersion.Ver3;

        /// <summary>
        /// Copies the credentials into the given parameters. An explicit context becomes "vlan-"
        /// plus that context and wins over _context, which is used unprefixed: context "10" gives
        /// "vlan-10", while a blank context with _context "ctx" gives "ctx".
        /// </summary>
        private void ApplyDiscoveryParameters(SecureAgentParameters parameters, string context)
        {
            //context system will prepend 'vlan-' if the context is not already there in sweeppeer so we do the same for consistency
            if(!string.IsNullOrWhiteSpace(context))
                context="vlan-"+context;
            parameters.SecurityName.Set(_login);
            parameters.Authentication = _authDigest;
            parameters.AuthenticationSecret.Set(_authPassword);
            parameters.Privacy = _privacyProtocol;
            parameters.PrivacySecret.Set(_privacyPassword);
            var resolvedContext = string.IsNullOrWhiteSpace(context) ? _context : context;
            parameters.ContextName.Set(string.IsNullOrWhiteSpace(resolvedContext) ? string.Empty : resolvedContext);
        }

        private bool EnsureEngineSynchronized(string context)
        {
            // Reuses the current session only while a past discovery succeeded and the agent's
            // engine time still validates; the null check covers the case where no parameters
            // exist yet.
            if (_discoveryPerformed && _agentParameters?.ValidateEngineTime() == true)
            {
                return true;
            }

            _snmpTraget?.Dispose();
            // The last argument of UdpTarget is the retry count, so each send is retried at most
            // once by the library.
            _snmpTraget = new UdpTarget(_ip, _port, Timeout, 1);

            _agentParameters = new SecureAgentParameters();
            ApplyDiscoveryParameters(_agentParameters, context);
            Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG,
                $"SNMPv3 engine discovery starting for {_ip} with Auth={_authDigest}, Privacy={_privacyProtocol}, Context='{_agentParameters.ContextName}'");
            _discoveryPerformed = _snmpTraget.Discovery(_agentParameters);
            Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG,
                $"SNMPv3 engine discovery {(_discoveryPerformed ? "succeeded" : "failed")} for {_ip}. EngineBoots: {_agentParameters.EngineBoots}, EngineTime: {_agentParameters.EngineTime}");
            // Applied again after Discovery so the parameters carry this provider's credentials
            // and resolved context for the requests that follow.
            ApplyDiscoveryParameters(_agentParameters, context);

            if (_discoveryPerformed)
            {
                // Keys are cached only after a successful discovery. On failure this returns false
                // and leaves _discoveryPerformed false, so the next call tries discovery again.
                _agentParameters.BuildCachedSecurityKeys();
            }

            return _discoveryPerformed;
        }

        /// <summary>
        /// Never returns null: exceptions, a null answer, reports and error statuses all give an
        /// empty dictionary. Otherwise it returns the parsed bindings, or the merged result of a
        /// split.
        /// </summary>
        public override Dictionary<Oid, AsnType> Get(Pdu pdu, string context = "")
        {
            SnmpV3Packet answer;
            try
            {
                answer = PerformGetRequest(pdu, context);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, ex, $"Error getting {pdu.VbList.FirstOrDefault()} from SNMPv3 on {_ip}");
                return new Dictionary<Oid, AsnType>();
            }
            if (answer == null)
            {
                return new Dictionary<Oid, AsnType>();
            }

            if (answer.Pdu.Type == PduType.Report)
            {
                var error = SNMPV3ReportError.TranslateError(answer);
                var message = SnmpV3ErrorTranslator.MakeErrorHumanReadable(error);
                Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG,
                    $"Received report while getting {pdu.VbList.FirstOrDefault()} from SNMPv3 on {_ip}: {error}. {Environment.NewLine} {message}");
                return new Dictionary<Oid, AsnType>();
            }

            switch (answer.Pdu.ErrorStatus)
            {
                // Any status at or below the no-error value counts as success and falls through to
                // parsing.
                case <= SnmpConstants.ErrNoError:
                    break;
                case SnmpConstants.ErrTooBig:
                    // For a too-big Get the request is split. A too-big GetBulk changes the
                    // caller's PDU to GetNext in place and sends it again. Other PDU types break
                    // out and have their answer bindings parsed.
                    switch (pdu.Type)
                    {
                        case PduType.Get:
                            return GetSplit(pdu, context);
                        case PduType.GetBulk:
                            pdu.Type = PduType.GetNext;
                            return Get(pdu, context);
                    }
                    break;
                default:
                    // The error index is checked against the list size before it is used, so an
                    // out-of-range index only leaves the OID text empty.
                    var responseError = $"SNMP target {_ip} has returned error code {SnmpError.ErrorMessage(answer.Pdu.ErrorStatus)} on index {answer.Pdu.ErrorIndex}: oid {(answer.Pdu.VbList.Count > answer.Pdu.ErrorIndex && answer.Pdu.VbList[answer.Pdu.ErrorIndex] != null ? answer.Pdu.VbList[answer.Pdu.ErrorIndex].ToString() : string.Empty)}";
                    Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, responseError);
                    return new Dictionary<Oid, AsnType>();
            }

          
            return ParseVariableBindings(answer.Pdu.VbList);
        }

        /// <summary>
        /// Handles a too-big Get by size. No bindings, or a non-Get PDU, gives an empty result. A
        /// single binding cannot be split further, so it also gives an empty result. Several
        /// bindings are requested one by one through Get, and a single one that is still too big
        /// comes back here and yields nothing.
        /// </summary>
        private Dictionary<Oid, AsnType> GetSplit(Pdu pdu, string context)
        {
            Dictionary<Oid, AsnType> responseData;
            switch (pdu.VbList.Count)
            {
                case 0:
                    break;
                case 1:
                    Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG,
                        $"SNMP result on target {_ip} too big for {pdu.VbList.FirstOrDefault()}.");
                    return new Dictionary<Oid, AsnType>();
                default:    
                    if (pdu.Type == PduType.Get)
                    {
                        Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG,
                            $"SNMP result on target {_ip} too big, splitting the query.");
                        var results = new Dictionary<Oid, AsnType>();
                        foreach (var vb in pdu.VbList)
                        {
                            // Failures for individual bindings are skipped, so those OIDs simply
                            // have no entry; for a duplicate key, the later value overwrites the
                            // earlier one.
                            responseData = Get(new FixedPdu(new VbCollection() {vb}), context);
                            if (responseData == null || responseData.Count == 0)
                            {
                                continue;
                            }
                            foreach (KeyValuePair<Oid, AsnType> variableBinding in responseData)
                            {
                                results[variableBinding.Key] = variableBinding.Value;
                            }
                        }

                        return results;
                    }
                    break;
            }

            Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG,
                $"SNMP result on target {_ip} too big for empty PDU.");
            return new Dictionary<Oid, AsnType>();
        }

        /// <summary>
        /// Returns null when the engine cannot be synchronized. Parameters are re-applied on every
        /// request because the context can differ from call to call.
        /// </summary>
        private SnmpV3Packet PerformGetRequest(Pdu pdu, string context)
        {
            if (!EnsureEngineSynchronized(context))
            {
                return null;
            }

            ApplyDiscoveryParameters(_agentParameters, context);
            SnmpV3Packet answer;
            try
            {
                answer = SendGetRequest(pdu, context);
            }
            catch (SnmpException ex) when (IsAesFallbackEligible())
            {
                Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG,
                    ex,
                    $"SNMPv3 request threw for {_ip} with {_privacyProtocol}. Attempting CFB key expansion fallback.");
                return PerformGetRequestWithAesCfbFallback(pdu, context);
            }
            // A null answer also counts here, so a silent AES192 or AES256 failure triggers the
            // CFB retry as well.
            if (IsDecryptionError(answer) && IsAesFallbackEligible())
            {
                answer = PerformGetRequestWithAesCfbFallback(pdu, context);
            }

            return answer;
        }

        /// <summary>
        /// Copies the current Timeout onto the shared target before each send, so timeout changes
        /// on the provider take effect on the next request.
        /// </summary>
        private SnmpV3Packet SendGetRequest(Pdu pdu, string context)
        {
            _snmpTraget.Timeout = Timeout;
            Logger.LogSection(LogSection.GENERAL, LogLevel.CRITICAL_DEBUG, $"Performing an SNMP request for {_ip}. SNMP Version: {Version}, OID's: {string.Join(", ", pdu.VbList.Select(e => e.Oid.ToString()))}");

            var answer = _snmpTraget.Request(pdu, _agentParameters);

            // Retry once when the agent reports a time-window or unknown engine ID
            // issue, or when double requests are enabled.
            var needsBackOff = AlwaysDoubleRequest;
            if (answer != null)
            {
                needsBackOff = needsBackOff
                    || answer.Pdu.VbList.ContainsOid(ReportNotInTimeWindowOid)
                    || answer.Pdu.VbList.ContainsOid(ReportNotInTimeWindowEngineIdOid)
                    || answer.Pdu.VbList.ContainsOid(ReportUnknownEngineIdOid);
            }

            // Only one repeat is made, and its answer replaces the first one even if the repeat
            // returns null.
            if (needsBackOff)
            {
                if (answer is { Pdu.Type: PduType.Report })
                {
                    var backOffError = SNMPV3ReportError.TranslateError(answer);
                    Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG,
                        $"SNMPv3 request returned Report for {_ip}: {backOffError}. Retrying with synchronized engine time.");
                }

                ApplyDiscoveryParameters(_agentParameters, context);
                answer = _snmpTraget.Request(pdu, _agentParameters);
            }

            return answer;
        }

        /// <summary>
        /// Eligible only for AES192 or AES256, and only until a CFB retry has succeeded; once the
        /// protocol is a CFB variant, it no longer matches either value.
        /// </summary>
        private bool IsAesFallbackEligible()
        {
            if (_aesCfbFallbackUsed)
            {
                return false;
            }

            return _privacyProtocol is PrivacyProtocols.AES192 or PrivacyProtocols.AES256;
        }

        /// <summary>
        /// Throws for any other protocol. It is reached only from the fallback method, which runs
        /// only after IsAesFallbackEligible has returned true.
        /// </summary>
        private PrivacyProtocols GetCfbFallbackProtocol() => _privacyProtocol switch
        {
            PrivacyProtocols.AES192 => PrivacyProtocols.AES192_CFB,
            PrivacyProtocols.AES256 => PrivacyProtocols.AES256_CFB,
            _ => throw new InvalidOperationException($"Unexpected privacy protocol in CFB fallback: {_privacyProtocol}")
        };

        private SnmpV3Packet PerformGetRequestWithAesCfbFallback(Pdu pdu, string context)
        {
            var cfbProtocol = GetCfbFallbackProtocol();
            Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG,
                $"SNMPv3 request failed for {_ip} with {_privacyProtocol} key expansion. " +
                $"Retrying with CFB key expansion ({cfbProtocol}).");

            var originalProtocol = _privacyProtocol;

            // The protocol swap must come before re-discovery, because ApplyDiscoveryParameters
            // copies _privacyProtocol into the new parameters.
            _privacyProtocol = cfbProtocol;
            // Force re-discovery so agent parameters (engine time, security keys)
            // are rebuilt with the new privacy protocol
            _discoveryPerformed = false;

            try
            {
                // If discovery fails with CFB, the original protocol is restored;
                // _discoveryPerformed is already false from the failed discovery, so the next
                // request rediscovers.
                if (!EnsureEngineSynchronized(context))
                {
                    _privacyProtocol = originalProtocol;
                    return null;
                }

                ApplyDiscoveryParameters(_agentParameters, context);
                var cfbAnswer = SendGetRequest(pdu, context);

                // A null answer or a Report counts as a failed retry. The failed answer is still
                // returned, so Get ends with an empty dictionary.
                if (cfbAnswer == null || cfbAnswer.Pdu.Type == PduType.Report)
                {
                    Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG,
                        $"SNMPv3 CFB fallback also failed for {_ip}. Restoring original protocol.");
                    _privacyProtocol = originalProtocol;
                    // Force re-discovery to restore original AES key expansion state
                    _discoveryPerformed = false;
                }
                else
                {
                    // On success CFB stays in use for the rest of this provider's life, and no
                    // further fallback is attempted.
                    _aesCfbFallbackUsed = true;
                    Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG,
                        $"SNMPv3 CFB fallback succeeded for {_ip}. Using {cfbProtocol} for subsequent requests.");
                }

                return cfbAnswer;
            }
            catch
            {
                _privacyProtocol = originalProtocol;
                _discoveryPerformed = false;
                throw;
            }
        }

        /// <summary>
        /// Returns true for a null answer, false for any non-report PDU, and true for a report only
        /// when it carries the bad-context-name OID.
        /// </summary>
        internal static bool IsDecryptionError(SnmpV3Packet answer)
        {
            if (answer == null)
            {
                return true;
            }

            if (answer.Pdu.Type != PduType.Report)
            {
                return false;
            }

            return answer.Pdu.VbList.ContainsOid(ReportBadContextNameOid);
        }

        /// <summary>
        /// Only the first binding for each OID is kept. NoSuchObject and NoSuchInstance become null
        /// values, so the key is still present: bindings a=5, b=NoSuchInstance, a=7 give {a: 5, b:
        /// null}.
        /// </summary>
        private static Dictionary<Oid, AsnType> ParseVariableBindings(VbCollection variableBindings)
        {
            var result = new Dictionary<Oid, AsnType>(variableBindings.Count);
            foreach (var variableBinding in variableBindings)
            {
                if (result.ContainsKey(variableBinding.Oid))
                {
                    continue;
                }

                if (variableBinding.Value is NoSuchObject or NoSuchInstance)
                {
                    result.Add(variableBinding.Oid, null);
                }
                else
                {
                    result.Add(variableBinding.Oid, variableBinding.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// In FIPS-only mode, MD5 authentication is rejected before any network traffic. Otherwise
        /// this runs a one-off discovery with its own target, which is disposed afterwards, and
        /// leaves the shared target and discovery state untouched; the blank context means _context
        /// is used.
        /// </summary>
        public override bool Valid
        {
            get
            {
                if (System.Security.Cryptography.CryptoConfig.AllowOnlyFipsAlgorithms && _authDigest == AuthenticationDigests.MD5)
                {
                    Logger.LogSection(LogSection.GENERAL, LogLevel.ERROR, $"SNMPv3 authentication configuration: {_authDigest} is invalid due to AllowOnlyFipsAlgorithms: {System.Security.Cryptography.CryptoConfig.AllowOnlyFipsAlgorithms}. FIPS enabled on this server.");
                    return false;
                }

                try
                {
                    var agent = new SecureAgentParameters();
                    ApplyDiscoveryParameters(agent, string.Empty);
                    using var taget = new UdpTarget(_ip, _port,  Timeout,1);

                    return taget.Discovery(agent);
                }
                catch (Exception ex)
                {
                    Logger.LogSection(LogSection.GENERAL, LogLevel.DEBUG, ex, $"Could not validate SNMPv3 on {_ip}");
                    return false;
                }
            }
        }

        //Works for snmpv2 only!
        public override Dictionary<Oid,AsnType> GetBulk(string root,  int expectedSize = 20)
        {
            // Returns an empty dictionary for every root and size.
            return new Dictionary<Oid, AsnType>();
        }

        /// <summary>
        /// Repeated calls do nothing after the first one, which disposes the target and clears the
        /// reference.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _snmpTraget?.Dispose();
            _snmpTraget = null;
            _disposed = true;
        }
    }
}
