/*
 * Scans a Configuration Manager site server over WMI and collects its sites, the managed devices
 * in each site and their hardware, OS, software and network details into an SccmScanResult. The
 * public Scan and RescanAsset methods both go through a private Scan that tries each usable
 * credential in turn and stops once one completes. That per-credential Scan connects to root\sms
 * and either discovers the site namespaces or uses a given site code, then ScanSite runs. ScanSite
 * builds a per-site dictionary of assets keyed by resource ID and passes it through a fixed
 * sequence of enrichment queries. Every query is narrowed by ConstructResourceQueryString, and
 * most failures become log entries or entries in ScanningTargetErrors rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Sccm;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;
using EnumerationOptions = System.Management.EnumerationOptions;

namespace PrineMex.SA
{
    [System.Runtime.Versioning.SupportedOSPlatform(@"windows")]
    public partial class SccmServiceAgent : ISccmServiceAgent
    {
        // The WMI queries are made on use (here and in .3): off Windows System.Management throws, and as static fields
        // they made the agent's type fail to load, so the service could not construct it.
        private static ObjectQuery PcManufacturerAndModelNumberOfProcessorsQuery => new ObjectQuery(@"SELECT * FROM Win32_ComputerSystem");

        private static readonly Regex IpAddressRegEx = new Regex(
            @"(\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3})",
            RegexOptions.Compiled,
            TimeSpan.FromMilliseconds(200));

        /// <summary>
        /// Maps the numeric SMS_Site Status to display text. GetSccmSite reads this table and falls
        /// back to the entry for 0 when a status code is not listed.
        /// </summary>
        private static readonly IDictionary<uint, string> SiteStatus = new Dictionary<uint, string>
        {
            { 0, @"Active" },
            { 1, @"Upgrade" },
            { 2, @"Recover" },
            { 3, @"Recover: All Site Components" },
            { 4, @"Deleting" },
            { 5, @"Delete Failed" }
        };

        /// <summary>
        /// Every message from this agent goes to the SccmScan log section, so all scan diagnostics
        /// stay in one place whatever level they are logged at.
        /// </summary>
        private static void Log(string message, Exception? exception, LogLevel logLevel)
        {
            Logger.LogSection(LogSection.SccmScan, logLevel, exception, message);
        }

        /// <summary>
        /// Writes the WMI error code and, when present, the extended error object rendered as MOF
        /// text. Callers log their own context message first and then call this for the WMI detail.
        /// </summary>
        private static void Log(ManagementException exception, LogLevel logLevel)
        {
            Log(
                $"[WMI Error]: {exception.ErrorCode}{Environment.NewLine}[WMI Information]: {exception.ErrorInformation?.GetText(TextFormat.Mof)}",
                exception,
                logLevel);
        }

        /// <summary>
        /// Rescans a single known device. It pre-seeds the result with a site that carries
        /// siteCode, so ScanSite finds that site and skips the SMS_Site lookup. A resourceId above
        /// zero then narrows every per-site query to that one device.
        /// </summary>
        public SccmScanResult RescanAsset(string target, string siteCode, long resourceId, List<SystemCredential>? credentials)
        {
            SccmScanResult scanResult = new SccmScanResult();

            scanResult.SccmServer = new Domain.Sccm.SccmServer { ServerName = target };
            scanResult.SccmServer.SccmSites.Add(new SccmSite { Code = siteCode });

            // Passing no skip list means ScanSite replaces the null with an empty list, so every
            // scan item is polled.
            Scan(scanResult, target, credentials, siteCode, resourceId, null);

            return scanResult;
        }

        /// <summary>
        /// Full scan of a server. A site code of null makes the credential scan enumerate every
        /// site_ namespace, and a resource ID of 0 leaves the queries unfiltered, so all assets in
        /// every site are collected.
        /// </summary>
        public SccmScanResult Scan(string target, List<SystemCredential>? credentials, List<SccmScanItem>? scanItemsToSkip = null)
        {
            return Scan(new SccmScanResult { SccmServer = new Domain.Sccm.SccmServer { ServerName = target } }, target, credentials, null, 0, scanItemsToSkip);
        }

        /// <summary>
        /// Checks whether a single credential can connect to the target on the WMI
        /// namespace used during scanning.
        /// </summary>
        public CredentialCheckOutcome IsValidCredential(string targetName, SystemCredential credential)
        {
            string namespacePath = $@"\\{targetName}\root\sms";

            Exception? connectionException;
            ManagementStatus wmiStatus;

            try
            {
                // ManagementScopeDisposer is expected to record connection failures in Error,
                // ConnectException and ErrorCode rather than throw them. The catch below still
                // covers anything it or GetConnectionOptions throws.
                using (var scope = new ManagementScopeDisposer(namespacePath, GetConnectionOptions(credential)))
                {
                    if (!scope.Error)
                    {
                        return CredentialCheckOutcome.Success;
                    }

                    connectionException = scope.ConnectException;
                    wmiStatus = scope.ErrorCode;
                }
            }
            catch (Exception exception)
            {
                connectionException = exception;
                // An exception that is not a ManagementException has no WMI status, so it maps to
                // Failed. DescribeConnectFailure then falls through to the HRESULT checks.
                wmiStatus = (exception as ManagementException)?.ErrorCode ?? ManagementStatus.Failed;
            }

            // The failed check is logged only at Trace, because callers get the outcome object.
            // The extended error information of a ManagementException is disposed before the
            // outcome is built.
            Log($"Connection check negative for {credential.Name} on {namespacePath}", connectionException, LogLevel.Trace);

            (connectionException as ManagementException)?.ErrorInformation?.Dispose();
            return DescribeConnectFailure(wmiStatus, connectionException, namespacePath);
        }

        /// <summary>
        /// Classifies a failed connection in two passes. First it checks the WMI status, then the
        /// HRESULT of the innermost exception. For example, a status of Failed with an innermost
        /// HResult of 0x8007052E gives InvalidCredentials. A status of AccessDenied gives
        /// AccessError without looking at the exception at all.
        /// </summary>
        internal static CredentialCheckOutcome DescribeConnectFailure(
            ManagementStatus wmiStatus,
            Exception? exception,
            string namespacePath)
        {
            switch (wmiStatus)
            {
                case ManagementStatus.AccessDenied:
                    return new CredentialCheckOutcome(
                        CredentialCheckResult.AccessError,
                        "Access is denied");

                case ManagementStatus.InvalidNamespace:
                    return new CredentialCheckOutcome(
                        CredentialCheckResult.UnknownFailure,
                        $"WMI namespace not valid ({namespacePath})");

                case ManagementStatus.LocalCredentials:
                    return new CredentialCheckOutcome(
                        CredentialCheckResult.UnknownFailure,
                        "Credentials cannot be used for local connections");

                case ManagementStatus.ServerTooBusy:
                case ManagementStatus.Timedout:
                    return new CredentialCheckOutcome(
                        CredentialCheckResult.TargetUnreachable,
                        "WMI server too busy or connection timed out");
            }

            // With no exception there is no HRESULT to inspect, so any status not handled above
            // gets a generic message naming the namespace.
            if (exception == null)
            {
                return new CredentialCheckOutcome(
                    CredentialCheckResult.UnknownFailure,
                    $"WMI connection failed on {namespacePath}");
            }

            // HResult is a signed int, so it is cast to uint to compare with the hex constants.
            // For example, E_ACCESSDENIED arrives as a negative int and only equals 0x80070005u
            // after the cast. The innermost exception is used because the WMI wrapper often
            // carries the COM or Win32 code only on an inner exception.
            switch ((uint)ExceptionExtension.GetInnermostException(exception).HResult)
            {
                case 0x80070005u: // E_ACCESSDENIED
                    return new CredentialCheckOutcome(
                        CredentialCheckResult.AccessError,
                        "Access is denied");

                case 0x80070035u: // ERROR_BAD_NETPATH
                case 0x80070043u: // ERROR_BAD_NET_NAME
                    return new CredentialCheckOutcome(
                        CredentialCheckResult.TargetUnreachable,
                        $"Target host not found at {namespacePath}");

                case 0x8007052Eu: // ERROR_LOGON_FAILURE
                    return new CredentialCheckOutcome(
                        CredentialCheckResult.InvalidCredentials,
                        "Remote authentication failed, username or password may be incorrect");

                case 0x8007052Fu: // ERROR_ACCOUNT_RESTRICTION
                    return new CredentialCheckOutcome(
                        CredentialCheckResult.AccessError,
                        "Account restrictions prevent this user from signing in");

                case 0x800706BAu: // RPC_S_SERVER_UNAVAILABLE
                    return new CredentialCheckOutcome(
                        CredentialCheckResult.TargetUnreachable,
                        "WMI service not available on host");

                case 0x800706BEu: // RPC_S_CALL_FAILED
                    return new CredentialCheckOutcome(
                        CredentialCheckResult.TargetUnreachable,
                        "Remote procedure call failed");

                // Unrecognised codes still return a result, carrying the innermost exception's
                // message as the description.
                default:
                    return new CredentialCheckOutcome(
                        CredentialCheckResult.UnknownFailure,
                        ExceptionExtension.GetInnermostExceptionMessage(exception));
            }
        }

        /// <summary>
        /// Validates the inputs, then tries the credentials in list order. A blank target or an
        /// empty or null credential list returns at once with one error message and no WMI call.
        /// </summary>
        private static SccmScanResult Scan(
            SccmScanResult sccmScanResult,
            string target,
            List<SystemCredential>? credentials,
            string? siteCode,
            long resourceId,
            List<SccmScanItem>? scanItemsToSkip)
        {
            if (string.IsNullOrWhiteSpace(target))
            {
                Log("No target provided", null, LogLevel.Trace);

                sccmScanResult.ScanningTargetErrors.Add("SCCM group can not be empty. Please try again.");
                return sccmScanResult;
            }

            if (credentials == null || credentials.Count == 0)
            {
                Log("No Credentials Found", null, LogLevel.Trace);

                sccmScanResult.ScanningTargetErrors.Add("No credentials were found for server. See Audit log for more info.");
                return sccmScanResult;
            }

            foreach (SystemCredential credential in credentials)
            {
                // A credential missing either username or password is skipped silently. If every
                // credential is skipped, the result ends up with only the "Valid credentials not
                // found" message.
                if (string.IsNullOrEmpty(credential.Username) || string.IsNullOrEmpty(credential.Password))
                {
                    continue;
                }

                // Each attempt writes into the same result object. Error messages from failed
                // credentials therefore accumulate alongside the data from the credential that
                // finally succeeds.
                Scan(sccmScanResult, target, credential, siteCode, resourceId, scanItemsToSkip);

                // ValidCredentialFound is set only when the per-credential Scan reaches the end of
                // its try block. The first credential that gets that far ends the loop, and later
                // credentials are never tried.
                if (sccmScanResult.ValidCredentialFound)
                {
                    break;
                }
            }

            // The leading newline separates this summary line from any per-credential error
            // messages already added.
            if (!sccmScanResult.ValidCredentialFound)
            {
                sccmScanResult.ScanningTargetErrors.Add($"{Environment.NewLine}Valid credentials not found for {target}.");
            }

            return sccmScanResult;
        }

        /// <summary>
        /// Runs the scan for one credential. It connects to root\sms, reads the provider location
        /// to fill in the server name and domain, and finds the site codes to visit. It then hands
        /// off to ScanSite. Any exception is recorded in ScanningTargetErrors and leaves
        /// ValidCredentialFound false, so the caller moves on to the next credential.
        /// </summary>
        private static void Scan(SccmScanResult sccmScanResult, string target, SystemCredential credential, string? siteCode, long onResourceId, List<SccmScanItem>? scanItemsToSkip)
        {
            Log($"Scanning {target} with cred {credential.Name}, {credential.Username}", null, LogLevel.Trace);

            try
            {
                // The same options object, including its SecureString password, is reused for
                // every scope opened during this attempt.
                var connectionOptions = GetConnectionOptions(credential);

                Log($"Searching server on host {target}", null, LogLevel.Trace);

                using (var managementScopeDisposer = new ManagementScopeDisposer($@"\\{target}\root\sms", connectionOptions))
                {
                    // If no provider row has a machine name, the server name the caller passed in
                    // is kept and no domain is set.
                    var sccmServer = GetSccmSite(managementScopeDisposer.Scope);

                    if (sccmServer != null)
                    {
                        sccmScanResult.SccmServer.Domain = sccmServer.Domain;
                        sccmScanResult.SccmServer.ServerName = sccmServer.ServerName;
                    }

                    Log($"Searching sites on host {target}", null, LogLevel.Trace);

                    var namespaces = new List<string>();

                    // With no site code the agent lists the site_* namespaces under root. With a
                    // code, only that one site is visited.
                    if (string.IsNullOrWhiteSpace(siteCode))
                    {
                        using (var rootSmsScopeDisposer = new ManagementScopeDisposer($@"\\{target}\root", connectionOptions))
                        {
                            // ToList forces the lazy namespace enumeration to finish while the
                            // root scope is still open. Enumerating after the using block would
                            // query a scope that has already been disposed.
                            namespaces = GetSccmNamespaces(rootSmsScopeDisposer.Scope).ToList();
                        }
                    }
                    else
                    {
                        namespaces = new List<string>(1) { siteCode };
                    }

                    ScanSite(namespaces, target, sccmScanResult, connectionOptions, siteCode, onResourceId, scanItemsToSkip);
                    // ScanSite catches its own exceptions, so the credential counts as valid once
                    // the connection and the namespace discovery above have succeeded. This holds
                    // even if some or all site queries later fail.
                    sccmScanResult.ValidCredentialFound = true;
                }
            }
            catch (ManagementException exception)
            {
                Log($"Exception scanning target {target}, on credential {credential.Name}, {credential.Username}", exception, LogLevel.Warning);

                // Two entries are written: one with the target and credential context, and one
                // with the WMI error code and MOF detail.
                Log(exception, LogLevel.Warning);
                sccmScanResult.ScanningTargetErrors.Add(ExceptionExtension.GetInnermostExceptionMessage(exception));

                // The extended error information is disposed only after it has been logged,
                // because the Log overload above reads it.
                exception.ErrorInformation?.Dispose();
            }
            catch (Exception exception)
            {
                Log($"Exception scanning target {target}, on credential {credential.Name}, {credential.Username}", exception, LogLevel.Warning);

                sccmScanResult.ScanningTargetErrors.Add(ExceptionExtension.GetInnermostExceptionMessage(exception));
            }
        }

        /// <summary>
        /// Builds the site list, then scans each site. For each site it opens that site's namespace
        /// and loads the base asset rows into a fresh dictionary keyed by resource ID. The
        /// enrichment queries then only fill in assets already in that dictionary. Everything runs
        /// inside one try block, so an exception that escapes a step ends the scan of the remaining
        /// sites and is recorded as a target error.
        /// </summary>
        private static void ScanSite(
            List<string> namespaces,
            string target,
            SccmScanResult sccmScanResult,
            ConnectionOptions connectionOptions,
            string? siteCode,
            long onResourceId,
            List<SccmScanItem>? scanItemsToSkip)
        {
            Dictionary<long, SccmAsset>? sccmAssets;

            // The enrichment methods call Contains on the skip list, so a null is replaced with an
            // empty list here to mean "skip nothing".
            if (scanItemsToSkip == null)
            {
                scanItemsToSkip = new List<SccmScanItem>();
            }

            try
            {
                foreach (var namespaceScope in namespaces)
                {
                    Log($"Searching server {namespaceScope}", null, LogLevel.Trace);

                    // When RescanAsset seeded a site with the given code, this lookup finds it and
                    // no SMS_Site query is made for that namespace.
                    var sccmSite = sccmScanResult.SccmServer.SccmSites.FirstOrDefault(s => s.Code == siteCode);

                    if (sccmSite == null)
                    {
                        using (var managementScopeDisposer = new ManagementScopeDisposer($@"\\{target}\root\SMS\site_{namespaceScope}", connectionOptions))
                        {
                            using (var listDisposer = new ManagementObjectDisposer())
                            {
                                // Backslashes are escaped before quotes, so the backslash added in
                                // front of a quote is not doubled again. For example, O'B becomes
                                // O\'B for the WQL string literal.
                                var escapedSiteCode = namespaceScope.Replace(@"\", @"\\").Replace("'", @"\'");

                                // Every SMS_Site row returned is added, so one namespace can
                                // contribute more than one site entry.
                                foreach (ManagementBaseObject siteObject in listDisposer.Get($@"SELECT * FROM SMS_Site WHERE SiteCode = '{escapedSiteCode}'", managementScopeDisposer.Scope))
                                {
                                    sccmSite = GetSccmSite(siteObject);
                                    sccmScanResult.SccmServer.SccmSites.Add(sccmSite);
                                }
                            }
                        }
                    }
                }

                // Duplicate site entries, as judged by SccmSite's own equality and hashing, are
                // collapsed before the per-site scan. This stops a site added more than once from
                // being scanned more than once.
                sccmScanResult.SccmServer.SccmSites = new HashSet<SccmSite>(sccmScanResult.SccmServer.SccmSites).ToList();

                foreach (var sccmSite in sccmScanResult.SccmServer.SccmSites)
                {
                    using (var managementScopeDisposer = new ManagementScopeDisposer($@"\\{target}\root\SMS\site_{sccmSite.Code}", connectionOptions))
                    {
                        Log($"Determining dependencies for site {sccmSite.Code}", null, LogLevel.Trace);

                        // The dictionary is new for each site, so a resource ID seen in two sites
                        // is stored separately under each site.
                        sccmAssets = new Dictionary<long, SccmAsset>();

                        // The base query joins discovery data with client summary and system
                        // resource data; COALESCE supplies 0 or '-' where a device has no client
                        // summary row. The {0} placeholder receives the WHERE clause built from
                        // onResourceId, so a rescan reads just one device.
                        ScanResource(ConstructResourceQueryString(@"SELECT DISTINCT System_DISC.ItemKey AS ResourceID, System_DISC.AD_Site_Name0 AS ResourceDomainORWorkgroup, System_DISC.Name0 AS Name, System_DISC.Operating_System_Name_and0 AS OperatingSystemNameandVersion, System_DISC.AD_Object_Type_Name0 AS ResourceType, System_DISC.Resource_Domain_OR_Workgr0 AS FullDomainName, SMS_R_System.ClientVersion, SMS_R_System.CPUType, SMS_R_System.CreationDate, SMS_R_System.Decommissioned, SMS_R_System.DistinguishedName, SMS_R_System.MACAddresses, SMS_R_System.MachineID, SMS_R_System.CoAssignedSites, SMS_R_System.ADSiteName, SMS_R_System.AgentName, SMS_R_System.ClientEdition, SMS_R_System.Resource_Names0, SMS_R_System.Build, SMS_R_System.Ddrtemplate_Key, System_DISC.SMSUniqueIdentifier00 AS SMSUniqueIdentifier, SMS_R_System.SecurityGroupName, COALESCE(SMS_G_System_CH_ClientSummary.ClientActiveStatus, 0) AS ClientActiveStatus, COALESCE(SMS_G_System_CH_ClientSummary.ClientVersion, '-') AS ClientSummaryClientVersion, COALESCE(SMS_G_System_CH_ClientSummary.HasInventory, 0) AS HasInventory FROM dbo.v_RA_System_AllDistinctAssets AS System_DISC LEFT OUTER JOIN ( SELECT SMS_G_System_CH_ClientSummary.ResourceID, IIF(COALESCE(SMS_G_System_CH_ClientSummary.ResourceID, 0) = 0, 0, 1) AS ClientActiveStatus, SMS_G_System_CH_ClientSummary.ClientVersion, IIF(COALESCE(SMS_G_System_CH_ClientSummary.HardwareId, 0) = 0, 0, 1) AS HasInventory FROM SMS_G_System_CH_ClientSummary ) AS SMS_G_System_CH_ClientSummary ON System_DISC.ItemKey = SMS_G_System_CH_ClientSummary.ResourceID LEFT OUTER JOIN SMS_R_System ON System_DISC.ItemKey = SMS_R_System.ResourceID{0}", onResourceId, null), managementScopeDisposer.Scope, onResourceId, sccmAssets);

                        // A site with no assets, or one where the rescanned device was not found,
                        // skips all enrichment queries and adds nothing to the site.
                        if (sccmAssets.Count <= 0)
                        {
                            continue;
                        }

                        Log($"Polling data for site {sccmSite.Code}", null, LogLevel.Trace);

                        // The order matters. The computer system query always runs, while the
                        // others honour the skip list. Asset types are set only after the hardware
                        // and OS data is in place, both software passes run before network
                        // adapters, and IP addresses are set last from the adapters gathered just
                        // before.
                        ScanConfigurationManagerComputerSystem(managementScopeDisposer.Scope, onResourceId, sccmAssets);
                        ScanConfigurationManagerMemory(managementScopeDisposer.Scope, onResourceId, sccmAssets, scanItemsToSkip, sccmSite.Code);
                        ScanConfigurationManagerBios(managementScopeDisposer.Scope, onResourceId, sccmAssets, scanItemsToSkip, sccmSite.Code);
                        ScanConfigurationManagerOperatingSystem(managementScopeDisposer.Scope, onResourceId, sccmAssets, scanItemsToSkip, sccmSite.Code);
                        ScanConfigurationManagerProcessor(managementScopeDisposer.Scope, onResourceId, sccmAssets, scanItemsToSkip, sccmSite.Code);
                        ScanTopConfigurationManagerHardwareInventory(sccmAssets);
                        // Software is fetched twice: once from the 32-bit add/remove programs
                        // class and once from the 64-bit one. Each entry is tagged with the flag
                        // of the pass that found it.
                        ScanInstalledSoftware(managementScopeDisposer.Scope, sccmAssets, onResourceId, false, scanItemsToSkip, sccmSite.Code);
                        ScanInstalledSoftware(managementScopeDisposer.Scope, sccmAssets, onResourceId, true, scanItemsToSkip, sccmSite.Code);
                        ScanNetworkAdapters(managementScopeDisposer.Scope, onResourceId, sccmAssets, scanItemsToSkip, sccmSite.Code);
                        ScanIpAddresses(sccmAssets);
                        // The assets are attached to the site only after every enrichment step has
                        // finished for this site.
                        sccmSite.SccmAssets.AddRange(sccmAssets.Values);
                    }
                }
            }
            catch (ManagementException exception)
            {
                Log($"SCCM Management exception on host {target}", exception, LogLevel.Warning);

                Log(exception, LogLevel.Warning);
                sccmScanResult.ScanningTargetErrors.Add(ExceptionExtension.GetInnermostExceptionMessage(exception));
                exception.ErrorInformation?.Dispose();
            }
            catch (Exception exception)
            {
                Log($"SCCM Management exception on host {target}", exception, LogLevel.Warning);

                sccmScanResult.ScanningTargetErrors.Add(ExceptionExtension.GetInnermostExceptionMessage(exception));
            }
        }

        /// <summary>
        /// Sets each asset's primary IP address and its numeric form, using the network adapters
        /// gathered earlier. Each asset has its own try block, so one bad address is logged and
        /// does not stop the rest.
        /// </summary>
        private static void ScanIpAddresses(Dictionary<long, SccmAsset> sccmAssets)
        {
            foreach (var sccmAsset in sccmAssets.Values)
            {
                try
                {
                    sccmAsset.IpAddress = sccmAsset.GetIpAddress();

                    if (!string.IsNullOrWhiteSpace(sccmAsset.IpAddress))
                    {
                        // The numeric form is computed only for a non-blank address, so an asset
                        // with no usable address keeps its default IpNumeric.
                        sccmAsset.IpNumeric = IpTools.IPtoIPnumeric(sccmAsset.IpAddress);
                    }
                }
                catch (Exception exception)
                {
                    Log($"Error while adding multiple IP addresses for sccmAsset {sccmAsset.FullDomainName}", exception, LogLevel.Warning);
                }
            }
        }

        /// <summary>
        /// Turns each base query row into an SccmAsset and adds it under its resource ID. When a
        /// resource ID repeats, the first row is kept and later rows are only logged. An exception
        /// on one row is logged with that row's ResourceID and the loop continues with the next
        /// row.
        /// </summary>
        private static void ScanResource(string queryString, ManagementScope managementScope, long onResourceId, Dictionary<long, SccmAsset> sccmAssets)
        {
            using (var managementObject = new ManagementObjectDisposer())
            {
                foreach (ManagementBaseObject sysOsAdvClientComBlob in managementObject.Get(queryString, managementScope))
                {
                    SccmAsset sccmAsset;

                    try
                    {
                        sccmAsset = GetSccmAsset(sysOsAdvClientComBlob);

                        if (sccmAssets.ContainsKey(sccmAsset.ResourceId))
                        {
                            Log($"Skipping {onResourceId}, {sccmAsset.Name}. Already added by {sccmAssets[sccmAsset.ResourceId].Name}", null, LogLevel.Info);
                        }
                        else
                        {
                            sccmAssets.Add(sccmAsset.ResourceId, sccmAsset);
                        }
                    }
                    catch (ManagementException managementException)
                    {
                        var resourceId = WmiUtils.GetPropertyValue<uint>(sysOsAdvClientComBlob, "ResourceID");

                        // A row whose ResourceID reads as 0 is dropped without any log entry.
                        if (resourceId > 0)
                        {
                            Log($"Exception on while getting resource {resourceId}", managementException.InnerException, LogLevel.Warning);
                            Log(managementException, LogLevel.Warning);
                        }

                        managementException.ErrorInformation?.Dispose();
                    }
                    catch (Exception exception)
                    {
                        var resourceId = WmiUtils.GetPropertyValue<uint>(sysOsAdvClientComBlob, "ResourceID");

                        if (resourceId > 0)
                        {
                            Log($"Exception on while getting resource {resourceId}", exception, LogLevel.Warning);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds WMI connection options from a credential: impersonation with default
        /// authentication, and the password copied into a SecureString. The 20-minute timeout gives
        /// slow queries against large sites time to finish.
        /// </summary>
        private static ConnectionOptions GetConnectionOptions(SystemCredential credential)
        {
            var connectionOptions = new ConnectionOptions
            {
                Impersonation = ImpersonationLevel.Impersonate,
                Authentication = AuthenticationLevel.Default,
                Username = credential.Username,
                SecurePassword = MyStrings.StringToSecureString(credential.Password)
            };

            connectionOptions.Timeout = TimeSpan.FromMinutes(20);

            return connectionOptions;
        }

        /// <summary>
        /// Sets each asset's type with its own DetermineAssetType. ScanSite calls this after the
        /// computer system, memory, BIOS, OS and processor steps, so any values those set are in
        /// place.
        /// </summary>
        private static void ScanTopConfigurationManagerHardwareInventory(Dictionary<long, SccmAsset> sccmAssets)
        {
            foreach (var sccmAsset in sccmAssets)
            {
                sccmAsset.Value.AssetType = sccmAsset.Value.DetermineAssetType();
            }
        }

        /// <summary>
        /// Copies the inventoried OS caption, name, service pack, manufacturer, version and serial
        /// onto matching assets. Rows whose resource ID is not in the dictionary are ignored.
        /// resourceId tracks the last row read so a failure log can name it.
        /// </summary>
        private static void ScanConfigurationManagerOperatingSystem(ManagementScope managementScope, long onResourceId, IReadOnlyDictionary<long, SccmAsset> sccmAssets, List<SccmScanItem> scanItemsToSkip, string siteCode)
        {
            if (scanItemsToSkip.Contains(SccmScanItem.OperatingSystem))
            {
                return;
            }

            Log($"Polling operating system for Site:{siteCode}", null, LogLevel.Trace);

            // resourceId starts at onResourceId, so a failure before any row is read logs the
            // rescanned device, or no ID at all during a full scan.
            long resourceId = onResourceId;
            try
            {
                var queryString = ConstructResourceQueryString("SELECT * FROM SMS_G_System_OPERATING_SYSTEM{0}", onResourceId, null);

                using (var managementObjectDisposer = new ManagementObjectDisposer())
                {
                    foreach (var managementBaseObject in managementObjectDisposer.Get(queryString, managementScope))
                    {
                        resourceId = WmiUtils.GetPropertyValue<uint>(managementBaseObject, "ResourceID");

                        if (sccmAssets.TryGetValue(resourceId, out var sccmAsset))
                        {
                            sccmAsset.OsCaption = WmiUtils.GetPropertyValue<string>(managementBaseObject, "Caption");
                            sccmAsset.OsName = WmiUtils.GetPropertyValue<string>(managementBaseObject, "Name");
                            sccmAsset.CsdVersion = WmiUtils.GetPropertyValue<string>(managementBaseObject, "CSDVersion");
                            sccmAsset.OsManufacturer = WmiUtils.GetPropertyValue<string>(managementBaseObject, "Manufacturer");
                            sccmAsset.OsVersion = WmiUtils.GetPropertyValue<string>(managementBaseObject, "Version");
                            sccmAsset.OsSerialNumber = WmiUtils.GetPropertyValue<string>(managementBaseObject, "SerialNumber");
                        }
                    }
                }
            }
            catch (ManagementException exception)
            {
                LogException(exception, "Exception while gettings SCCM operating System", resourceId);

                Log(exception, LogLevel.Warning);
                exception.ErrorInformation?.Dispose();
            }
            catch (Exception exception)
            {
                LogException(exception, "Exception while gettings SCCM operating System", resourceId);
            }
        }

        /// <summary>
        /// Copies manufacturer, model and processor count onto matching assets. This step has no
        /// skip-list check, so it runs on every site that has assets.
        /// </summary>
        private static void ScanConfigurationManagerComputerSystem(ManagementScope managementScope, long onResourceId, IReadOnlyDictionary<long, SccmAsset> sccmAssets)
        {
            long resourceId = onResourceId;
            try
            {
                var queryString = ConstructResourceQueryString("SELECT * FROM SMS_G_System_COMPUTER_SYSTEM{0}", onResourceId, null);

                using (var managementObjectDisposer = new ManagementObjectDisposer())
                {
                    foreach (var managementBaseObject in managementObjectDisposer.Get(queryString, managementScope))
                    {
                        resourceId = WmiUtils.GetPropertyValue<uint>(managementBaseObject, "ResourceID");

                        if (sccmAssets.TryGetValue(resourceId, out var sccmAsset))
                        {
                            sccmAsset.PcManufacturer = WmiUtils.GetPropertyValue<string>(managementBaseObject, "Manufacturer");
                            sccmAsset.PcModel = WmiUtils.GetPropertyValue<string>(managementBaseObject, "Model");

                            var numberOfProcessors = WmiUtils.GetPropertyValue<uint>(managementBaseObject, "NumberOfProcessors");
                            // A processor count of 0, which is also what a missing value reads as,
                            // leaves the asset's existing NumberOfProcessors alone.
                            if (numberOfProcessors != 0)
                            {
                                sccmAsset.NumberOfProcessors = Convert.ToInt32(numberOfProcessors);
                            }
                        }
                    }
                }
            }
            catch (ManagementException exception)
            {
                LogException(exception, "Exception while gettings SCCM computer System", resourceId);
                Log(exception, LogLevel.Warning);
                exception.ErrorInformation?.Dispose();
            }
            catch (Exception exception)
            {
                LogException(exception, "Exception while gettings SCCM computer System", resourceId);
            }
        }

        /// <summary>
        /// Sets TotalPhysicalMemory to the inventoried value divided by 1024 using integer
        /// division. For example, 8388608 becomes 8192, and 1500 becomes 1. A value of 0 is treated
        /// as missing and leaves the field unchanged.
        /// </summary>
        private static void ScanConfigurationManagerMemory(ManagementScope managementScope, long onResourceId, IReadOnlyDictionary<long, SccmAsset> sccmAssets, List<SccmScanItem> scanItemsToSkip, string siteCode)
        {
            if (scanItemsToSkip.Contains(SccmScanItem.Memory))
            {
                return;
            }

            Log($"Polling memory for Site:{siteCode}", null, LogLevel.Trace);

            long resourceId = onResourceId;
            try
            {
                var queryString = ConstructResourceQueryString("SELECT * FROM SMS_G_System_X86_PC_MEMORY{0}", onResourceId, null);

                using (var managementObjectDisposer = new ManagementObjectDisposer())
                {
                    foreach (var managementBaseObject in managementObjectDisposer.Get(queryString, managementScope))
                    {
                        resourceId = WmiUtils.GetPropertyValue<uint>(managementBaseObject, "ResourceID");

                        if (sccmAssets.TryGetValue(resourceId, out var sccmAsset))
                        {
                            var totalPhysicalMemory = WmiUtils.GetPropertyValue<ulong>(managementBaseObject, "TotalPhysicalMemory");
                            if (totalPhysicalMemory != 0)
                            {
                                sccmAsset.TotalPhysicalMemory = Convert.ToInt64(totalPhysicalMemory / 1024);
                            }
                        }
                    }
                }
            }
            catch (ManagementException exception)
            {
                LogException(exception, "Exception while gettings SCCM memory", resourceId);

                Log(exception, LogLevel.Warning);
                exception.ErrorInformation?.Dispose();
            }
            catch (Exception exception)
            {
                LogException(exception, "Exception while gettings SCCM memory", resourceId);
            }
        }

        /// <summary>
        /// Copies the BIOS serial number onto matching assets unless Bios is in the skip list. Rows
        /// for unknown resource IDs are ignored.
        /// </summary>
        private static void ScanConfigurationManagerBios(ManagementScope managementScope, long onResourceId, IReadOnlyDictionary<long, SccmAsset> sccmAssets, List<SccmScanItem> scanItemsToSkip, string siteCode)
        {
            if (scanItemsToSkip.Contains(SccmScanItem.Bios))
            {
                return;
            }

            Log($"Polling Computer system for Site:{siteCode}", null, LogLevel.Trace);

            long resourceId = onResourceId;
            try
            {
                var queryString = ConstructResourceQueryString("SELECT * FROM SMS_G_System_PC_BIOS{0}", onResourceId, null);

                using (var managementObjectDisposer = new ManagementObjectDisposer())
                {
                    foreach (var managementBaseObject in managementObjectDisposer.Get(queryString, managementScope))
                    {
                        resourceId = WmiUtils.GetPropertyValue<uint>(managementBaseObject, "ResourceID");

                        if (sccmAssets.TryGetValue(resourceId, out var sccmAsset))
                        {
                            sccmAsset.BiosSerialNumber = WmiUtils.GetPropertyValue<string>(managementBaseObject, "SerialNumber");
                        }
                    }
                }
            }
            catch (ManagementException exception)
            {
                LogException(exception, "Exception while gettings  System OTHER", resourceId);

                Log(exception, LogLevel.Warning);
                exception.ErrorInformation?.Dispose();
            }
            catch (Exception exception)
            {
                LogException(exception, "Exception while gettings  System OTHER", resourceId);
            }
        }

        /// <summary>
        /// Copies processor speed, core count and manufacturer onto matching assets. A zero speed
        /// or core count is treated as missing. With several processor rows for one device, each
        /// row overwrites the previous one, so the last row read wins.
        /// </summary>
        private static void ScanConfigurationManagerProcessor(ManagementScope managementScope, long onResourceId, IReadOnlyDictionary<long, SccmAsset> sccmAssets, List<SccmScanItem> scanItemsToSkip, string siteCode)
        {
            if (scanItemsToSkip.Contains(SccmScanItem.CPU))
            {
                return;
            }

            Log($"Polling Processor for Site:{siteCode}", null, LogLevel.Trace);

            long resourceId = onResourceId;
            try
            {
                var queryString = ConstructResourceQueryString("SELECT * FROM SMS_G_System_PROCESSOR{0}", onResourceId, null);

                using (var managementObjectDisposer = new ManagementObjectDisposer())
                {
                    foreach (var managementBaseObject in managementObjectDisposer.Get(queryString, managementScope))
                    {
                        resourceId = WmiUtils.GetPropertyValue<uint>(managementBaseObject, "ResourceID");

                        if (sccmAssets.TryGetValue(resourceId, out var sccmAsset))
                        {
                            var normSpeed = WmiUtils.GetPropertyValue<uint>(managementBaseObject, "NormSpeed");
                            if (normSpeed != 0)
                            {
                                sccmAsset.NormSpeed = Convert.ToInt32(normSpeed);
                            }

                            var numberOfCores = WmiUtils.GetPropertyValue<uint>(managementBaseObject, "NumberOfCores");
                            if (numberOfCores != 0)
                            {
                                sccmAsset.NumberOfCores = Convert.ToInt32(numberOfCores);
                            }

                            sccmAsset.CpuManufacturer = WmiUtils.GetPropertyValue<string>(managementBaseObject, "Manufacturer");
                        }
                    }
                }
            }
            catch (ManagementException exception)
            {
                LogException(exception, "Exception while gettings SCCM processor", resourceId);

                Log(exception, LogLevel.Warning);
                exception.ErrorInformation?.Dispose();
            }
            catch (Exception exception)
            {
                LogException(exception, "Exception while gettings SCCM processor", resourceId);
            }
        }

        /// <summary>
        /// Builds an adapter record from one configuration row, keeping only the first IPv4-looking
        /// address and the first subnet from the address lists. Index is the unsigned WMI value
        /// converted to int.
        /// </summary>
        private static SccmNetworkAdapter GetSccmNetworkAdapter(ManagementBaseObject sysOsAdvClientComBlob)
        {
            var index = WmiUtils.GetPropertyValue<uint>(sysOsAdvClientComBlob, @"Index");

            var sccmNetworkAdapter = new SccmNetworkAdapter
            {
                MacAddress = WmiUtils.GetPropertyValue<string>(sysOsAdvClientComBlob, @"MACAddress"),
                IpAddress = GetIpAddresses(sysOsAdvClientComBlob, @"IPAddress"),
                IpSubnet = GetIpAddresses(sysOsAdvClientComBlob, @"IPSubnet"),
                ServiceName = WmiUtils.GetPropertyValue<string>(sysOsAdvClientComBlob, @"ServiceName"),
                Index = Convert.ToInt32(index)
            };

            return sccmNetworkAdapter;
        }

        private static string? GetIpAddresses(ManagementBaseObject sysOsAdvClientComBlob, string propertyName)
        {
            var addressList = WmiUtils.GetPropertyValue<string>(sysOsAdvClientComBlob, propertyName);

            if (string.IsNullOrWhiteSpace(addressList))
            {
                return addressList;
            }

            var match = IpAddressRegEx.Match(addressList);

            if (!match.Success)
            {
                return null;
            }

            return match.Value;
        }

        /// <summary>
        /// Lists the site namespaces under root and strips the prefix to get site codes. For
        /// example, site_ABC gives ABC. Replace removes every "site_" occurrence, not just the
        /// leading one. The method is lazy, so the query runs, and its disposer stays alive, only
        /// while the caller enumerates.
        /// </summary>
        private static IEnumerable<string> GetSccmNamespaces(ManagementScope rootSmsManagementScope)
        {
            const string queryString = @"SELECT * FROM __Namespace WHERE Name LIKE 'site_%'";

            using (var managementObject = new ManagementObjectDisposer())
            {
                foreach (ManagementBaseObject baseObject in managementObject.Get(queryString, rootSmsManagementScope))
                {
                    var nameSpace = baseObject["Name"] as string;

                    if (!string.IsNullOrWhiteSpace(nameSpace))
                    {
                        yield return nameSpace.Replace("site_", string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first SMS_ProviderLocation row that has a non-blank MachineName, or null if
        /// there is none. Domain is MachineName cut off at its last dot via MyStrings.Left, and a
        /// name with no dot is kept whole. ServerName is taken from NamespacePath, not from
        /// MachineName.
        /// </summary>
        private static SccmServer? GetSccmSite(ManagementScope smsManagementScope)
        {
            const string queryString = @"SELECT * FROM SMS_ProviderLocation";

            using (var managementObject = new ManagementObjectDisposer())
            {
                foreach (ManagementBaseObject managementBaseObject in managementObject.Get(queryString, smsManagementScope))
                {
                    var d = WmiUtils.GetPropertyValue<string>(managementBaseObject, @"MachineName") ?? string.Empty;

                    if (!string.IsNullOrWhiteSpace(d))
                    {
                        var startIndex = d.LastIndexOf(".", StringComparison.Ordinal);

                        if (startIndex > -1)
                        {
                            d = MyStrings.Left(d, startIndex);
                        }

                        return new SccmServer
                        {
                            ServerName = WmiUtils.GetPropertyValue<string>(managementBaseObject, @"NamespacePath") ?? string.Empty,
                            Domain = d
                        };
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Maps one SMS_Site row to an SccmSite. A status not in SiteStatus is reported as the text
        /// for 0, and a build number of 0 leaves BuildNumber unset.
        /// </summary>
        private static SccmSite GetSccmSite(ManagementBaseObject sysOsAdvClientComBlob)
        {
            var buildNumber = WmiUtils.GetPropertyValue<uint>(sysOsAdvClientComBlob, @"BuildNumber");
            var sccmSite = new SccmSite
            {
                Code = WmiUtils.GetPropertyValue<string>(sysOsAdvClientComBlob, @"SiteCode"),
                Name = WmiUtils.GetPropertyValue<string>(sysOsAdvClientComBlob, @"SiteName"),
                Status = SiteStatus.TryGetValue(WmiUtils.GetPropertyValue<uint>(sysOsAdvClientComBlob, @"Status"), out var statusText)
                    ? statusText
                    : SiteStatus[0],
                Version = WmiUtils.GetPropertyValue<string>(sysOsAdvClientComBlob, @"Version")
            };

            if (buildNumber != 0)
            {
                sccmSite.BuildNumber = Convert.ToInt32(buildNumber);
            }

            return sccmSite;
        }

        /// <summary>
        /// Builds a software entry from one product row, or returns null when neither ProductName
        /// nor Name has text. ProductName takes priority over Name. The display name is cleaned
        /// with the trimmed version string.
        /// </summary>
        private static SccmSoftware? GetSccmSoftware(ManagementBaseObject productManagementObject, bool is64Bit)
        {
            var resolveVersionNumber = WmiUtils.GetPropertyValue<string>(productManagementObject, "Version")?.Trim();
            var productName = WmiUtils.GetPropertyValue<string>(productManagementObject, "ProductName")?.Trim();
            var name = WmiUtils.GetPropertyValue<string>(productManagementObject, "Name")?.Trim();
            var displayName = string.Empty;

            if (!string.IsNullOrEmpty(productName))
            {
                displayName = productName;
            }
            else if (!string.IsNullOrEmpty(name))
            {
                displayName = name;
            }

            if (string.IsNullOrWhiteSpace(displayName))
            {
                Log("No product name available for software", null, LogLevel.Trace);

                return null;
            }

            var sccmSoftware = new SccmSoftware
            {
                Is64Bit = is64Bit.ToString(),
                DisplayName = MyStrings.CleanSoftwareName(displayName, resolveVersionNumber),
                Publisher = WmiUtils.GetPropertyValue<string>(productManagementObject, "Publisher")?.Trim(),
                Version = resolveVersionNumber
            };

            var inventoryDate = WmiUtils.GetPropertyValue<string>(productManagementObject, "InventoryDate");

            // InventoryDate must be exactly eight digits in year-month-day order, parsed with the
            // invariant culture. Any other length or layout leaves InstallDate unset instead of
            // throwing.
            if (!string.IsNullOrEmpty(inventoryDate) && DateTime.TryParseExact(inventoryDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var localInstallDate))
            {
                sccmSoftware.InstallDate = localInstallDate;
            }

            return sccmSoftware;
        }

        /// <summary>
        /// Maps one base query row to an SccmAsset. HasClient is true only when the HasClient
        /// property reads exactly 1. ClientEdition is set only when the raw property value is boxed
        /// as a uint, so any other type or a null leaves it unset.
        /// </summary>
        private static SccmAsset GetSccmAsset(ManagementBaseObject ecmClientHealth)
        {
            var sccmAsset = new SccmAsset
            {
                ResourceId = WmiUtils.GetPropertyValue<uint>(ecmClientHealth, "ResourceID"),
                FullDomainName = WmiUtils.GetPropertyValue<string>(ecmClientHealth, @"FullDomainName"),
                Name = WmiUtils.GetPropertyValue<string>(ecmClientHealth, "Name"),
                OperatingSystemNameandVersion = WmiUtils.GetPropertyValue<string>(ecmClientHealth, "OperatingSystemNameandVersion"),
                ResourceDomainORWorkgroup = WmiUtils.GetPropertyValue<string>(ecmClientHealth, "ResourceDomainORWorkgroup"),
                ClientVersion = WmiUtils.GetPropertyValue<string>(ecmClientHealth, "ClientVersion"),
                CpuType = WmiUtils.GetPropertyValue<string>(ecmClientHealth, "CPUType"),
                HasClient = WmiUtils.GetPropertyValue<uint>(ecmClientHealth, "HasClient") == 1
            };

            object obj = ecmClientHealth.GetPropertyValue("ClientEdition");
            if (obj is uint clientEdition)
            {
                sccmAsset.ClientEdition = Convert.ToInt32(clientEdition);
            }

            var creationDate = WmiUtils.GetPropertyValue<string>(ecmClientHealth, "CreationDate");
            // Only the first 14 characters, the year through seconds, are parsed, and the string
            // must be longer than 14 characters. For WMI datetime strings this drops the
            // fractional seconds and UTC offset that follow. A string of exactly 14 characters is
            // not parsed.
            if (!string.IsNullOrWhiteSpace(creationDate) && creationDate.Length > 14 && DateTime.TryParseExact(creationDate.Substring(0, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate))
            {
                sccmAsset.CreationDate = parsedDate;
            }

            return sccmAsset;
        }

        /// <summary>
        /// Pulls installed software for every asset in batches of 200 resource IDs, which keeps
        /// each IN list bounded. resourceId is passed by reference so a failure log names the last
        /// row read. Any exception stops the remaining batches for this bitness.
        /// </summary>
        private static void ScanInstalledSoftware(ManagementScope managementScope, IReadOnlyDictionary<long, SccmAsset> sccmAssets, long onResourceId, bool is64Bit, List<SccmScanItem> scanItemsToSkip, string siteCode)
        {
            if (scanItemsToSkip.Contains(SccmScanItem.Software))
            {
                return;
            }

            Log($"Polling {(is64Bit ? "64-bit" : "32-bit")} installed software for Site:{siteCode}", null, LogLevel.Trace);

            long resourceId = onResourceId;
            try
            {
                var chunks = Utils.Chunk<KeyValuePair<long, SccmAsset>>(sccmAssets, 200);
                int processedCount = 0;

                foreach (var chunk in chunks)
                {
                    ScanInstalledSoftwareChunk(managementScope, chunk, onResourceId, is64Bit, ref resourceId);

                    // The progress count steps by 200 and is capped at the asset count. For
                    // example, 450 assets log 200, 400 and then 450.
                    processedCount += 200;
                    if (processedCount > sccmAssets.Count)
                    {
                        processedCount = sccmAssets.Count;
                    }

                    Log($"Polled software of {processedCount} / {sccmAssets.Count} assets", null, LogLevel.Trace);
                }
            }
            catch (ManagementException exception)
            {
                LogException(exception, $"Exception while gettings SCCM {(is64Bit ? "x64" : "x86")} Installed software", resourceId);

                Log(exception, LogLevel.Warning);
                exception.ErrorInformation?.Dispose();
            }
            catch (Exception exception)
            {
                LogException(exception, $"Exception while gettings SCCM {(is64Bit ? "x64" : "x86")} Installed software", resourceId);
            }
        }

        /// <summary>
        /// Runs the software query for one batch and adds each returned product to its asset. When
        /// onResourceId is above zero, ConstructResourceQueryString uses that single ID and ignores
        /// the batch list.
        /// </summary>
        private static void ScanInstalledSoftwareChunk(ManagementScope managementScope, IEnumerable<KeyValuePair<long, SccmAsset>> sccmAssets, long onResourceId, bool is64Bit, ref long resourceId)
        {
            const string installedSoftware64QueryFormat = @"SELECT DISTINCT SMS_G_System_SoftwareProduct.productId, SMS_G_System_SoftwareProduct.Name, SMS_G_System_SoftwareProduct.Publisher, SMS_G_System_SoftwareProduct.ResourceID, SMS_G_System_SoftwareProduct.InventoryDate, SMS_G_System_SoftwareProduct.ProductName, SMS_G_System_SoftwareProduct.FileSize, SMS_G_System_SoftwareProduct.ProductVersion, SMS_G_System_SoftwareProduct.Version, SMS_G_System_SoftwareProduct.Language, InstalledSoftware.ResourceID FROM SMS_R_System inner join SMS_G_System_SoftwareProduct on SMS_G_System_SoftwareProduct.productid = SMS_R_System.installedSoftware inner join SMS_G_System_Add_Remove_Programs_64 on SMS_G_System_Add_Remove_Programs_64.productid = SMS_G_System_SoftwareProduct.productid inner join SMS_G_System_Installed_Software as InstalledSoftware on InstalledSoftware.productid = SMS_G_System_SoftwareProduct.productid {0}";
            const string installedSoftwareQueryFormat = @"SELECT DISTINCT SMS_G_System_SoftwareProduct.productId, SMS_G_System_SoftwareProduct.Name, SMS_G_System_SoftwareProduct.Publisher, SMS_G_System_SoftwareProduct.ResourceID, SMS_G_System_SoftwareProduct.InventoryDate, SMS_G_System_SoftwareProduct.ProductName, SMS_G_System_SoftwareProduct.FileSize, SMS_G_System_SoftwareProduct.ProductVersion, SMS_G_System_SoftwareProduct.Version, SMS_G_System_SoftwareProduct.Language, InstalledSoftware.ResourceID FROM SMS_R_System inner join SMS_G_System_SoftwareProduct on SMS_G_System_SoftwareProduct.productid = SMS_R_System.installedSoftware inner join SMS_G_System_Add_Remove_Programs on SMS_G_System_Add_Remove_Programs.productid = SMS_G_System_SoftwareProduct.productid inner join SMS_G_System_Installed_Software as InstalledSoftware on InstalledSoftware.productid = SMS_G_System_SoftwareProduct.productid {0}";

            var queryString = ConstructResourceQueryString(
                is64Bit ? installedSoftware64QueryFormat : installedSoftwareQueryFormat,
                onResourceId,
                sccmAssets.Select(pair => pair.Key));

            using (var managementObjectDisposer = new ManagementObjectDisposer())
            {
                foreach (ManagementBaseObject productManagementObject in managementObjectDisposer.Get(queryString, managementScope))
                {
                    long currentResourceId = WmiUtils.GetPropertyValue<uint>(productManagementObject, "ResourceID");
                    resourceId = currentResourceId;

                    // The asset is found by a linear search of the batch, so each row costs up to
                    // 200 comparisons.
                    AddSccmSoftware(sccmAssets.FirstOrDefault(pair => pair.Key == currentResourceId).Value, productManagementObject, is64Bit);
                }
            }
        }

        /// <summary>
        /// Adds a software entry to the asset only when GetSccmSoftware produced one with a
        /// non-blank display name. Products that return null are dropped here.
        /// </summary>
        private static void AddSccmSoftware(SccmAsset sccmAsset, ManagementBaseObject productManagementObject, bool is64Bit)
        {
            var sccmSoftware = GetSccmSoftware(productManagementObject, is64Bit);

            if (sccmSoftware != null &&
                !string.IsNullOrWhiteSpace(sccmSoftware.DisplayName))
            {
                sccmAsset.SccmSoftwares.Add(sccmSoftware);
            }
        }

        /// <summary>
        /// Collects network adapter configurations for matching assets, skipping adapters the
        /// adapter type reports as empty. The enumeration options return rows in blocks of 10 with
        /// a 20-minute timeout. This is the largest inventory class polled, so rows are streamed in
        /// blocks rather than gathered all at once.
        /// </summary>
        private static void ScanNetworkAdapters(ManagementScope managementScope, long onResourceId, IReadOnlyDictionary<long, SccmAsset> sccmAssets, List<SccmScanItem> scanItemsToSkip, string siteCode)
        {
            if (scanItemsToSkip.Contains(SccmScanItem.NetworkAdapters))
            {
                return;
            }

            Log($"Polling Network Adapters for Site:{siteCode}", null, LogLevel.Trace);

            long longResourceId = onResourceId;
            try
            {
                var queryString = ConstructResourceQueryString("SELECT * FROM SMS_G_System_NETWORK_ADAPTER_CONFIGURATION{0}", onResourceId, null);

                using (var managementObjectDisposer = new ManagementObjectDisposer())
                {
                    var enumerationOptions = new EnumerationOptions
                    {
                        ReturnImmediately = true,
                        EnumerateDeep = true,
                        DirectRead = true,
                        BlockSize = 10
                    };

                    enumerationOptions.Timeout = TimeSpan.FromMinutes(20);

                    foreach (ManagementBaseObject sysOsAdvClientComBlob in managementObjectDisposer.Get(queryString, managementScope, enumerationOptions))
                    {
                        longResourceId = WmiUtils.GetPropertyValue<uint>(sysOsAdvClientComBlob, "ResourceID");

                        if (!sccmAssets.TryGetValue(longResourceId, out var sccmAsset))
                        {
                            continue;
                        }

                        var sccmNetworkAdapter = GetSccmNetworkAdapter(sysOsAdvClientComBlob);

                        if (!sccmNetworkAdapter.IsEmpty)
                        {
                            sccmAsset.SccmNetworkAdapters.Add(sccmNetworkAdapter);
                        }
                    }
                }
            }
            catch (ManagementException exception)
            {
                LogException(exception, "Exception while gettings SCCM Network Adapters software", longResourceId);

                Log(exception, LogLevel.Warning);
                exception.ErrorInformation?.Dispose();
            }
            catch (Exception exception)
            {
                LogException(exception, "Exception while gettings SCCM Network Adapters software", longResourceId);
            }
        }

        /// <summary>
        /// Fills the {0} placeholder with a WHERE clause. A positive single ID wins, for example 42
        /// gives " WHERE ResourceID = 42". Otherwise a non-empty ID list gives " WHERE ResourceID
        /// IN (1, 2, 3)". With neither, the placeholder becomes empty and the query is unfiltered.
        /// </summary>
        private static string ConstructResourceQueryString(string queryFormat, long resourceId, IEnumerable<long>? resourceIds)
        {
            var resourceString = string.Empty;
            if (resourceId > 0)
            {
                resourceString = $@" WHERE ResourceID = {resourceId}";
            }
            else if (resourceIds != null &&
                resourceIds.Count() > 0)
            {
                resourceString = $@" WHERE ResourceID IN ({string.Join(", ", resourceIds)})";
            }

            return string.Format(queryFormat, resourceString);
        }

        /// <summary>
        /// Appends the resource ID to the message only when it is positive. For example, 17 adds "
        /// on resourceId 17", while 0 logs the message alone.
        /// </summary>
        private static void LogException(Exception exception, string message, long resourceId)
        {
            var resourceText = resourceId <= 0 ? string.Empty : $" on resourceId {resourceId}";

            Log(message + resourceText, exception, LogLevel.Warning);
        }
    }
}
