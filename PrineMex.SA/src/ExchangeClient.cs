/*
 * Scans an Exchange host over remote PowerShell and turns the JSON output into domain objects: a
 * server, its users, distribution groups, licences and ActiveSync devices. ScanAndParseExchange
 * tries credentials in order until ScanAndParseExchangeServer returns a server, then runs the
 * user, group, licence and mobile-device scans with that same credential. Every data scan goes
 * through Execute, which runs one script and has GroupBySplitter bucket the returned objects by
 * marker objects that carry an Fqdn property; each scan then reads its own bucket. The mailbox
 * methods stream results through MailboxScanContext callbacks instead of filling an
 * ExchangeScanResult. GetExchangeServerFqdns first confirms reachability through GetTargetFqdn,
 * Test and RunTest before it lists server names.
 */
using System.Collections;
using System.Configuration;
using System.Diagnostics;
using System.Management.Automation;
using Ralvorix.PowerShell;
using PrineMex.Domain;
using PrineMex.Domain.Exchange;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities.Strings;

namespace PrineMex.SA;

/// <summary>
/// Scans single Exchange hosts.
/// </summary>
public class ExchangeClient : PowershellClient, IExchangeClient
{
    /// <summary>
    /// Type objects cached once and passed to SetPropertiesFromPsObject by the parsers below, one
    /// for each domain type they fill.
    /// </summary>
    private static readonly Type ExchangeUserType = typeof(ExchangeUser);
    private static readonly Type ExchangeGroupType = typeof(ExchangeGroup);
    private static readonly Type ExchangeMailboxType = typeof(ExchangeMailbox);
    private static readonly Type ExchangeMailboxStatisticsType = typeof(ExchangeMailboxStatistics);
    private static readonly Type ExchangeLicenseType = typeof(ExchangeLicense);
    private static readonly Type ExchangeActiveSyncDeviceType = typeof(ExchangeActiveSyncDevice);
    /// <summary>
    /// Read once when the type is initialised, so later changes to the Exchange log level don't
    /// affect it; while false, every Log call is dropped and GetThrottlingPolicy skips its property
    /// dump.
    /// </summary>
    private static readonly bool ExchangeLogAllMessages = Logger.ShouldBeLogged(LogSection.Exchange, LogLevel.Debug);

    /// <summary>
    /// Returns a result in every case: errors go into ScanningTargetErrors rather than being
    /// thrown. Credentials are tried in list order, and the first one whose server scan yields a
    /// server object is used for all later scans.
    /// </summary>
    public ExchangeScanResult ScanAndParseExchange(string assetFqdn, List<SystemCredential> credentials)
    {
        // Setup
        Stopwatch stopWatch = Stopwatch.StartNew();
        ExchangeScanResult result = new ExchangeScanResult();
        // An empty list returns at once with a single error, and ScanTime is left unset because
        // the timing code at the end is never reached.
        if (credentials.Count == 0)
        {
            Log($"No credentials found for '{assetFqdn}', scan aborted.", LogLevel.Debug);
            result.ScanningTargetErrors.Add("No credentials found, scan aborted.");
            return result;
        }

        bool foundValidCredentials = false;
        foreach (SystemCredential credential in credentials)
        {
            Log($"Using credential {credential.Name} to access the server {assetFqdn}", LogLevel.Debug);
            // A credential missing either its username or its password is skipped without adding
            // to the result's errors; only a debug line is written.
            if (!string.IsNullOrEmpty(credential.Username) && !string.IsNullOrEmpty(credential.Password))
            {
                SecureCredentials secureCredentials = new SecureCredentials(
                    credential.Username.StringToSecureString(),
                    credential.Password.StringToSecureString());
                try
                {
                    // The PsRunner calls and the scan methods take a list, so each pass wraps its
                    // one credential in a single-element list.
                    List<SecureCredentials> credentialList = [secureCredentials];
                    Log($"Scanning Exchange on '{assetFqdn}'", LogLevel.Debug);
                    PsRunner.LogRemoteShellDetails(assetFqdn, credentialList);
                    try
                    {
                        // A null server means no usable "Server" bucket came back for this
                        // credential; the loop moves on to the next one, and any errors Execute
                        // recorded stay in the result for now.
                        ExchangeServer? server = ScanAndParseExchangeServer(assetFqdn, credentialList, result);
                        if (server is not null)
                        {
                            // Each sub-scan has its own try so that a failure in one doesn't stop
                            // the rest. The order matters: groups and licences resolve members
                            // against server.Users, which ScanAndParseUsers fills.
                            try
                            {
                                ScanAndParseUsers(assetFqdn, credentialList, server, result);
                            }
                            catch (Exception ex)
                            {
                                LogErrorMessage(ex, $"An error occurred while getting user data for '{assetFqdn}'.", result);
                            }

                            try
                            {
                                ScanAndParseGroups(assetFqdn, credentialList, server, result);
                            }
                            catch (Exception ex)
                            {
                                LogErrorMessage(ex, $"An error occurred while getting group data for '{assetFqdn}'.", result);
                            }

                            try
                            {
                                ScanAndParseLicenses(assetFqdn, credentialList, server, result);
                            }
                            catch (Exception ex)
                            {
                                LogErrorMessage(ex, $"An error occurred while getting license data for '{assetFqdn}'.", result);
                            }

                            try
                            {
                                ScanAndParseMobileDevices(assetFqdn, credentialList, server, result);
                            }
                            catch (Exception ex)
                            {
                                LogErrorMessage(ex, $"An error occurred while getting mobile device data for '{assetFqdn}'.", result);
                            }

                            credentialList.ForEach(x => x.Dispose());
                            // Once a credential has produced a server, every error gathered so far
                            // is dropped, including those from earlier credentials and from the
                            // four sub-scans above. A successful result therefore carries no
                            // scanning errors.
                            result.ScanningTargetErrors.Clear();
                            result.Server = server;
                            foundValidCredentials = true;
                            Log($"Successfully scanned Exchange using credential {credential.Username} to access the server {assetFqdn}", LogLevel.Debug);
                            // Stops at the first credential that works, so later credentials are
                            // never tried.
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception from the server scan is recorded in the result, and the
                        // loop carries on with the next credential.
                        LogErrorMessage(ex, $"Failed to scan '{assetFqdn}'.", result);
                    }
                }
                finally
                {
                    // Runs for every credential that was tried, whether the attempt succeeded,
                    // failed or threw.
                    secureCredentials.Dispose();
                }
            }
            else
            {
                Log("Exchange scanning failed: No username or password", LogLevel.Debug);
            }
        }

        // Reached with foundValidCredentials false when every credential was blank, threw or
        // returned no server.
        if (!foundValidCredentials)
        {
            Log("Exchange Scanning, no valid authentication found.", LogLevel.Debug);
            result.ScanningTargetErrors.Add("Exchange Scanning, no valid authentication found.");
        }

        stopWatch.Stop();
        // Integer division truncates to whole seconds, so 2999 ms is stored as 2.
        int elapsed = (int)(stopWatch.ElapsedMilliseconds / 1000);
        Log($"Exchange scanning completed in {elapsed} seconds for '{assetFqdn}'", LogLevel.Debug);
        result.ScanTime = elapsed;
        return result;
    }

    #region Mailbox Scan Methods

    /// <summary>
    /// Returns nothing: each JSON item is handed to context.HandleMailboxes, which reports through
    /// the two supplied handlers. The journal and CAS handler slots of the context are null here.
    /// </summary>
    public void ScanExchangeMailboxesUnlimited(string targetFqdn, IList<SecureCredentials> credentials, EventHandler<ExchangeMailbox> mailboxEventHandler, EventHandler<ExchangeMailboxStatistics> mailboxStatisticsEventHandler)
    {
        MailboxScanContext context = new MailboxScanContext(mailboxEventHandler, mailboxStatisticsEventHandler, null, null);
        PsRunner.ConnectAndExecute(targetFqdn, credentials, "get-mailbox  -resultsize unlimited | select-object GUID, DatabaseGuid, Identity, Alias, Jobtitle, Department, Office, IsDirSynced, RecipientTypeDetails, RetentionPolicy, ByteEncoderTypeFor7BitCharsets, UseDatabaseQuotaDefaults, WhenCreated, WhenChanged, IssueWarningQuota, ProhibitSendQuota, ProhibitSendReceiveQuota | convertto-json", context.HandleMailboxes);
    }

    public void ScanExchangeMailboxesUnlimitedMailboxStatistics(string targetFqdn, IList<SecureCredentials> credentials, EventHandler<ExchangeMailbox> mailboxEventHandler, EventHandler<ExchangeMailboxStatistics> mailboxStatisticsEventHandler)
    {
        MailboxScanContext context = new MailboxScanContext(mailboxEventHandler, mailboxStatisticsEventHandler, null, null);
        // Leaves out discovery mailboxes, sorts by display name, runs get-mailboxstatistics once
        // per alias with warnings silenced by -wa 0, then selects the statistics fields. The
        // output still goes to HandleMailboxes.
        PsRunner.ConnectAndExecute(targetFqdn, credentials, "get-mailbox -resultsize unlimited -filter {recipientTypeDetails -ne 'DiscoveryMailbox'} | sort displayName | % {get-mailboxstatistics $_.alias -wa 0} | select-object DisplayName, Database, LastLoggedOnUserAccount, TotalItemSize, DatabaseName, DatabaseGuid, MailboxGuid | convertto-json", context.HandleMailboxes);
    }

    public void ScanExchangeMailboxesLimited(string targetFqdn, IList<SecureCredentials> credentials, EventHandler<ExchangeMailbox> mailboxEventHandler, EventHandler<ExchangeMailboxStatistics> mailboxStatisticsEventHandler)
    {
        MailboxScanContext context = new MailboxScanContext(mailboxEventHandler, mailboxStatisticsEventHandler, null, null);
        // The same query as the unlimited variant, but get-mailbox is capped at 25 results.
        PsRunner.ConnectAndExecute(targetFqdn, credentials, "get-mailbox  -resultsize 25 | select-object GUID, DatabaseGuid, Identity, Alias, Jobtitle, Department, Office, IsDirSynced, RecipientTypeDetails, RetentionPolicy, ByteEncoderTypeFor7BitCharsets, UseDatabaseQuotaDefaults, WhenCreated, WhenChanged, IssueWarningQuota, ProhibitSendQuota, ProhibitSendReceiveQuota | convertto-json", context.HandleMailboxes);
    }

    public void ScanExchangeMailboxesLimitedMailboxStatistics(string targetFqdn, IList<SecureCredentials> credentials, EventHandler<ExchangeMailbox> mailboxEventHandler, EventHandler<ExchangeMailboxStatistics> mailboxStatisticsEventHandler)
    {
        MailboxScanContext context = new MailboxScanContext(mailboxEventHandler, mailboxStatisticsEventHandler, null, null);
        // The statistics pipeline from the unlimited variant, capped at 25 mailboxes before the
        // per-alias statistics calls.
        PsRunner.ConnectAndExecute(targetFqdn, credentials, "get-mailbox -resultsize 25 -filter {recipientTypeDetails -ne 'DiscoveryMailbox'} | sort displayName | % {get-mailboxstatistics $_.alias -wa 0} | select-object DisplayName, Database, LastLoggedOnUserAccount, TotalItemSize, DatabaseName, DatabaseGuid, MailboxGuid | convertto-json", context.HandleMailboxes);
    }

    /// <summary>
    /// Journal recipients and mailbox features. These scans do not return unlimited.
    /// </summary>
    public void ScanExchangeMailboxesExtraData(string targetFqdn, IList<SecureCredentials> credentials, EventHandler<JournalRecipient> journalRecipientEventHandler, EventHandler<CasMailbox> casMailboxEventHandler)
    {
        {
            // Each query gets its own context and its own ConnectAndExecute call. The context
            // holds only the handler for its own data, and each query is capped at 25 results.
            MailboxScanContext mailboxDatabaseContext = new MailboxScanContext(null, null, journalRecipientEventHandler, null);
            PsRunner.ConnectAndExecute(targetFqdn, credentials, "get-mailboxdatabase -resultsize 25 | sort name | select-object Identity, JournalRecipient | convertto-json", mailboxDatabaseContext.HandleMailboxDatabases);
        }
        {
            MailboxScanContext casMailboxContext = new MailboxScanContext(null, null, null, casMailboxEventHandler);
            // CAS mailbox rows carry ActiveSyncEnabled, OwaEnabled and Identity, which the
            // context's HandleCasMailboxes is given to process.
            PsRunner.ConnectAndExecute(targetFqdn, credentials, "get-casmailbox  -resultsize 25 | sort name | select-object ActiveSyncEnabled, OwaEnabled, Identity | convertto-json", casMailboxContext.HandleCasMailboxes);
        }
    }
    #endregion

    /// <summary>
    /// Returns the FQDNs of the Exchange servers.
    /// </summary>
    public List<string>? GetExchangeServerFqdns(Asset asset, List<SystemCredential> secureCredentials)
    {
        List<string> databaseExchangeServers = [];
        bool foundValidCredentials = false;

        // GetTargetFqdn returns the same host name it is given when some credential passes the
        // version test. Null means none did, so the listing below is never attempted.
        string? targetFqdn = GetTargetFqdn(asset.FQDN, secureCredentials);
        if (targetFqdn is null)
        {
            Log("No valid authentication found.", LogLevel.Debug);
            return null;
        }

        // The credentials are walked again from the start, and the first one whose
        // get-exchangeserver call succeeds ends the loop.
        foreach (SystemCredential credentials in secureCredentials)
        {
            Log(
                $"Using credential {credentials.Name} to access the server {targetFqdn}",
                LogLevel.Debug);
            if (string.IsNullOrEmpty(credentials.Username) || string.IsNullOrEmpty(credentials.Password))
            {
                Log("No username or password", LogLevel.Debug);
                continue;
            }

            SecureCredentials powerShellCredentials = new SecureCredentials(
                credentials.Username.StringToSecureString(),
                credentials.Password.StringToSecureString());
            try
            {
                List<SecureCredentials> credentialList = [powerShellCredentials];
                try
                {
                    PsRunner.LogRemoteShellDetails(targetFqdn, credentialList);
                    PsScriptResult? result = PsRunner.ConnectAndExecute(
                        targetFqdn,
                        credentialList,
                        "get-exchangeserver | convertto-json");
                    // A null result or a non-success status falls through to the failure log below
                    // and tries the next credential.
                    if (result is not null && result.Status.Equals(PsTaskStatus.Success))
                    {
                        foundValidCredentials = true;
                        foreach (PSObject psObject in result.Items)
                        {
                            // The Fqdn member is found by an exact, case-sensitive name match. An
                            // item without it gives a null value and is skipped.
                            object? value = psObject.Members?.FirstOrDefault(x => string.Equals(x.Name, "Fqdn"))?.Value;
                            // Empty values are skipped, and names already in the list are compared
                            // case-insensitively, so the same server reported twice in different
                            // casing is kept once.
                            if (!string.IsNullOrEmpty(value?.ToString()) && !databaseExchangeServers.CaseInsensitiveContains(value.ToString()!))
                            {
                                databaseExchangeServers.Add(value.ToString()!);
                            }
                        }

                        break;
                    }

                    Log(
                        "Exchange scanning failed during server result retrieval: " + result?.ErrorMessage,
                        LogLevel.Debug);
                }
                catch (Exception ex)
                {
                    Log($"Failed to scan {targetFqdn}", LogLevel.Debug, ex);
                }
            }
            finally
            {
                powerShellCredentials.Dispose();
            }
        }

        // Null means no credential reached the host. An empty list means one did, but no Fqdn
        // values came back.
        if (!foundValidCredentials)
        {
            return null;
        }

        return databaseExchangeServers;
    }

    /// <summary>
    /// Runs Get-ThrottlingPolicyAssociation for the first credential's user name, using all
    /// supplied credentials for the connection. A null or empty list returns without running
    /// anything, because a null Count makes the comparison false.
    /// </summary>
    public void GetThrottlingPolicy(
        string targetFqdn,
        List<SecureCredentials>? secureCredentials,
        ExchangeScanResult result)
    {
        // Make sure we can loop through list
        if (!(secureCredentials?.Count > 0))
        {
            return;
        }

        // Get username
        string username = secureCredentials![0].PlainUserName;
        // Doubling each single quote keeps the name inside the PowerShell single-quoted literal,
        // so a name containing one quote is sent with that quote doubled.
        string powershellString = $"Get-ThrottlingPolicyAssociation '{username.Replace("'", "''")}' | convertto-json";

        // Execute powershell
        PsScriptResult? output = PsRunner.ConnectAndExecute(targetFqdn, secureCredentials, powershellString);

        // Return if logging disabled
        if (!ExchangeLogAllMessages)
        {
            // The remote command has already run at this point; disabling Exchange debug logging
            // skips only the inspection and logging of its output.
            return;
        }

        if (output is not null && output.Status == PsTaskStatus.Success)
        {
            Log($"Logging {username} Exchange data from {targetFqdn}", LogLevel.Debug);
            foreach (PSObject item in output.Items)
            {
                foreach (PSPropertyInfo prop in item.Properties)
                {
                    // Only properties whose names contain one of these substrings, in any casing,
                    // are logged. A property matching several substrings is still logged once.
                    if (prop.Name.CaseInsensitiveContains("policy") ||
                        prop.Name.CaseInsensitiveContains("name") ||
                        prop.Name.CaseInsensitiveContains("error") ||
                        prop.Name.CaseInsensitiveContains("connect") ||
                        prop.Name.CaseInsensitiveContains("general") ||
                        prop.Name.CaseInsensitiveContains("propertyset") ||
                        prop.Name.CaseInsensitiveContains("identity"))
                    {
                        Log($"{prop.Name} = {prop.Value}", LogLevel.Debug);
                    }
                }
            }
        }
        else
        {
            Log($"No Exchange data for '{username}' from {targetFqdn}", LogLevel.Debug);
        }
    }

    /// <summary>
    /// Returns null when the "Server" bucket is missing or empty, or when ParseExchangeServer finds
    /// no name. ScanAndParseExchange treats a null as a failed credential.
    /// </summary>
    public ExchangeServer? ScanAndParseExchangeServer(string targetFqdn, List<SecureCredentials> secureCredentials, ExchangeScanResult result)
    {
        Dictionary<string, List<PSObject>> output = Execute(
            targetFqdn,
            secureCredentials,
            "get-exchangeServer | convertto-json",
            result);

        if (output.ContainsKey("Server") && output["Server"].Count > 0)
        {
            Log($"Successfully received Exchange Server data, parsing.", LogLevel.Debug);
            ExchangeServer? server = ParseExchangeServer(targetFqdn, output["Server"]);
            // The parsed server no longer needs the raw objects, so the buckets are emptied once
            // the server has been read.
            output.Clear();
            Log($"Exchange server object {(server is not null ? "found" : "not found")} for '{targetFqdn}'",
                LogLevel.Debug);
            return server;
        }

        // Reading secureCredentials[0] here means the list must be non-empty. An empty list throws
        // ArgumentOutOfRangeException, which ScanAndParseExchange catches and records.
        Log(
            $"Failed to scan Exchange Server details for Exchange Server: {targetFqdn} " +
            $"using Credential: {secureCredentials[0].PlainUserName}",
            LogLevel.Debug);
        return null;
    }

    /// <summary>
    /// Runs one script and returns its objects bucketed by GroupBySplitter. A null result or a
    /// failed status returns an empty dictionary and adds an error to the result, so callers only
    /// need to check for their bucket.
    /// </summary>
    private static Dictionary<string, List<PSObject>> Execute(
        string targetFqdn,
        IList<SecureCredentials>? secureCredentials,
        string powershellString,
        ExchangeScanResult result)
    {
        Dictionary<string, List<PSObject>> output = new Dictionary<string, List<PSObject>>(StringComparer.InvariantCultureIgnoreCase);
        // Only the script's first line appears in messages, which keeps multi-line scripts short
        // in the log and in the errors.
        string? powershellStringFirstLine = new StringReader(powershellString).ReadLine();
        PsScriptResult? psResult = PsRunner.ConnectAndExecute(targetFqdn, secureCredentials, powershellString);
        if (psResult is null)
        {
            result.ScanningTargetErrors.Add(
                $"Error: Failed to retrieve results from '{targetFqdn}' for '{powershellStringFirstLine}'");
        }
        else if (psResult.Status == PsTaskStatus.Success)
        {
            Log(
                $"Successfully received data from '{targetFqdn}' for '{powershellStringFirstLine}'. Received {psResult.Items.Count} items to parse",
                LogLevel.Debug);
            // Replaces the empty dictionary created above; exceptions from GroupBySplitter, such
            // as a duplicate key, leave this method and reach the caller's try block.
            output = GroupBySplitter(psResult.Items);
        }
        else
        {
            Log($"PowerShell returned status '{psResult.Status}': {psResult.ErrorMessage}", LogLevel.Debug);
            // The stored error is the status and error message joined by a colon, with no host
            // name or script text.
            result.ScanningTargetErrors.Add($"{psResult.Status}:{psResult.ErrorMessage}");
        }

        return output;
    }

    /// <summary>
    /// Looks for a "User" bucket from the newer CAS mailbox query first. Only when that is missing
    /// or empty is the legacy get-user query run. Errors from both attempts accumulate in the
    /// result.
    /// </summary>
    public void ScanAndParseUsers(string targetFqdn, List<SecureCredentials> secureCredentials, ExchangeServer server, ExchangeScanResult result)
    {
        // new scripts
        Dictionary<string, List<PSObject>> output =
            Execute(
                targetFqdn,
                secureCredentials,
                "get-casmailbox | select-object identity, activeSyncEnabled, ecpEnabled, owaEnabled | convertto-json",
                result);

        if (!output.ContainsKey("User") || output["User"].Count <= 0)
        {
            // legacy scripts
            output =
                Execute(
                    targetFqdn,
                    secureCredentials,
                    "get-user | select-object FirstName,LastName,DisplayName,WindowsEmailAddress,Alias,Identity,Notes,Title,Department,Company,StreetAddress,City,StateOrProvince,PostalCode,CountryOrRegion,PhoneticDisplayName | convertto-json",
                    result);
        }

        if (output.ContainsKey("User") && output["User"].Count > 0)
        {
            Log("Successfully received Exchange users data, parsing", LogLevel.Debug);
            // Replaces any earlier server.Users list; users without a Name are left out by
            // ParseUsers.
            server.Users = ParseUsers(output["User"], server.Id);
            output.Clear();
            Log($"Exchange users found complete. Found {server.Users.Count} users", LogLevel.Debug);
        }
        else
        {
            Log(
                $"Failed to scan Exchange users details for Exchange Server: {targetFqdn} " +
                $"using Credential: {secureCredentials[0].PlainUserName}",
                LogLevel.Debug);
        }
    }

    /// <summary>
    /// Same two-step pattern as the user scan: the newer distribution-group query first, then the
    /// legacy one when no "Group" bucket has entries.
    /// </summary>
    public void ScanAndParseGroups(
        string targetFqdn,
        List<SecureCredentials> secureCredentials,
        ExchangeServer server,
        ExchangeScanResult result)
    {
        // new scripts
        Dictionary<string, List<PSObject>> output = Execute(
            targetFqdn,
            secureCredentials,
            "get-distributiongroup | select-object DisplayName,Alias,PrimarySmtpAddress,Members,EmailAddresses,Identity,ManagedBy,DistinguishedName,GUID | convertto-json",
            result);

        if (!output.ContainsKey("Group") || output["Group"].Count <= 0)
        {
            // legacy scripts
            output = Execute(
                targetFqdn,
                secureCredentials,
                "get-distributiongroup  |select-object Alias,Identity,DistinguishedName,PrimarySmtpAddress,GUID,Members | convertto-json",
                result);
        }

        if (output.ContainsKey("Group") && output["Group"].Count > 0)
        {
            Log("Successfully received Exchange groups data, parsing", LogLevel.Debug);
            // Group members are resolved against server.Users, so a failed user scan leaves only
            // child groups to be linked.
            server.Groups = ParseGroups(output["Group"], server.Users, server.Id);
            output.Clear();
            Log($"Exchange groups found complete. Found {server.Groups.Count} groups", LogLevel.Debug);
        }
        else
        {
            Log(
                $"Failed to scan Exchange groups for Exchange Server: {targetFqdn} using " +
                $"Credential: {secureCredentials[0].PlainUserName}",
                LogLevel.Debug);
        }
    }

    /// <summary>
    /// One script merges each licence SKU with its service plans into a single object per SKU
    /// before converting everything to JSON.
    /// </summary>
    public void ScanAndParseLicenses(
        string targetFqdn,
        List<SecureCredentials> secureCredentials,
        ExchangeServer server,
        ExchangeScanResult result)
    {
        Dictionary<string, List<PSObject>> output =
            Execute(
                targetFqdn,
                secureCredentials,
                "$licensingInformation = Get-MsolAccountSku | Select-Object DistinguishedName, AccountName, Company, @{Name='ConsumedUnits';Expression={$_.ConsumedUnits}}, ActiveUnits, AccountSkuId; $licenseDetails = Get-MsolAccountSku | Select-Object -ExpandProperty serviceplans; $mergedResults = foreach ($license in $licensingInformation) {[PSCustomObject]@{ LicensingData = $license; LicenseAssociation = $licenseDetails | Where-Object { $_.ServiceLicenseSource -eq $license.AccountSkuId }}}; foreach ($mergedResult in $mergedResults) {[PSCustomObject]@{ LicensingData = $mergedResult.LicensingData | Select-Object DistinguishedName,AccountName,Company,ConsumedUnits,ActiveUnits,AccountSkuId; LicenseAssociation = $mergedResult.LicenseAssociation | Select-Object AppliesTo,ProvisioningStatus,ServicePlan,ServicePlanName,ServicePlanId}} | convertto-json",
                result);
        if (output.ContainsKey("LicenseUser") && output["LicenseUser"].Count > 0)
        {
            Log("Successfully received Exchange license data, parsing", LogLevel.Debug);
            // Entries in the License bucket become licences. LicenseUser entries are matched to
            // server users by distinguished name for licences whose unit label is Server.
            server.Licenses = ParseLicenses(output["License"], output["LicenseUser"], server.Users, server.Id);
            output.Clear();
            Log($"Exchange licensing found complete. Found {server.Licenses.Count} licenses", LogLevel.Debug);
        }
        else
        {
            Log(
                $"Failed to scan Exchange licenses for Exchange Server: {targetFqdn} using Credential: {secureCredentials[0].PlainUserName}",
                LogLevel.Debug);
        }
    }

    public void ScanAndParseMobileDevices(string targetFqdn, List<SecureCredentials> secureCredentials, ExchangeServer server, ExchangeScanResult result)
    {
        // Up to four queries are tried in turn, and the chain stops at the first one that fills an
        // "ActiveSyncDevice" bucket. Every failed attempt can add its own error to the result.
        Dictionary<string, List<PSObject>> output = Execute(targetFqdn, secureCredentials, "get-exchangeserver | Get-ActiveSyncDevice | convertto-json", result);
        if (!output.ContainsKey("ActiveSyncDevice") || output["ActiveSyncDevice"].Count <= 0)
        {
            output = Execute(targetFqdn, secureCredentials, "get-mobiledevicestatistics | convertto-json", result);
            if (!output.ContainsKey("ActiveSyncDevice") || output["ActiveSyncDevice"].Count <= 0)
            {
                output = Execute(targetFqdn, secureCredentials, "Get-ActiveSyncDevice | convertto-json", result);
                if (!output.ContainsKey("ActiveSyncDevice") || output["ActiveSyncDevice"].Count <= 0)
                {
                    output = Execute(targetFqdn, secureCredentials, "get-exchangeserver | Get-ActiveSyncDeviceStatistics | convertto-json", result);
                }
            }
        }

        if (output.ContainsKey("ActiveSyncDevice") && output["ActiveSyncDevice"].Count > 0)
        {
            Log($"Successfully received Exchange ActiveSync device data, parsing", LogLevel.Debug);
            server.ActiveSyncDevices = ParseActiveSyncDevices(output["ActiveSyncDevice"], server.Id);

            // A statistics bucket is only logged, never parsed or stored on the server.
            if (output.TryGetValue("ActiveSyncDeviceStatistics", out List<PSObject>? rawStats) && rawStats.Count > 0)
            {
                // At most 10 raw objects are joined with no separator, to give a sample in the
                // debug log.
                Log($"Successfully received '{rawStats.Count}' Exchange ActiveSync device statistics data, not parsing. Example data: " +
                    string.Join("", rawStats.Take(10)), LogLevel.Debug);
            }

            output.Clear();
            Log($"Exchange ActiveSync devices found complete. Found {server.ActiveSyncDevices.Count} devices", LogLevel.Debug);
        }
        else
        {
            Log($"Failed to scan Exchange ActiveSync devices for Exchange Server: {targetFqdn} using Credential: {secureCredentials[0].PlainUserName}", LogLevel.Debug);
        }
    }

    /// <summary>
    /// Builds a journal recipient only when both Identity and JournalRecipient are present and
    /// non-empty; the Identity text becomes the Database field. Any other case, or any exception,
    /// returns null; exceptions are logged but not added to a result list.
    /// </summary>
    internal static JournalRecipient? GetJournalRecipient(PSObject? item)
    {
        try
        {
            PSMemberInfo? identityMember = item?.Members?.FirstOrDefault(x => string.Equals(x.Name, "Identity"));
            if (identityMember?.Value == null)
            {
                return null;
            }

            string? database = identityMember.Value.ToString();
            if (string.IsNullOrEmpty(database))
            {
                return null;
            }

            PSMemberInfo? journalRecipientMember = item?.Members?.FirstOrDefault(x => string.Equals(x.Name, "JournalRecipient"));
            if (journalRecipientMember?.Value == null)
            {
                return null;
            }

            string? journalRecipient = journalRecipientMember.Value.ToString();
            // A JournalRecipient member that is present but renders as an empty string also yields
            // null.
            return string.IsNullOrEmpty(journalRecipient)
                ? null
                : new JournalRecipient()
                {
                    Database = database, Recipient = journalRecipient
                };
        }
        catch (Exception e)
        {
            LogErrorMessage(e, "An error occurred while parsing journal recipient data.");
            return null;
        }
    }

    /// <summary>
    /// Builds a CAS mailbox entry from Identity plus the two enabled flags. A flag that is missing
    /// stays null instead of defaulting to false.
    /// </summary>
    internal static CasMailbox? GetCasMailbox(PSObject? item)
    {
        try
        {
            PSMemberInfo? identityMember = item?.Members?.FirstOrDefault(x => string.Equals(x.Name, "Identity"));
            if (identityMember is null || string.IsNullOrEmpty(identityMember.ToString()))
            {
                return null;
            }

            string? owaEnabled = null;
            string? activeSyncEnabled = null;
            PSMemberInfo? casOwaEnabledMember = item?.Members?.FirstOrDefault(x => string.Equals(x.Name, "OwaEnabled"));
            if (casOwaEnabledMember?.Value != null)
            {
                owaEnabled = casOwaEnabledMember.Value.ToString();
            }

            PSMemberInfo? casActiveSyncEnabledMember = item?.Members?.FirstOrDefault(x => string.Equals(x.Name, "ActiveSyncEnabled"));
            if (casActiveSyncEnabledMember?.Value != null)
            {
                activeSyncEnabled = casActiveSyncEnabledMember.Value.ToString();
            }

            // Returns null when both flags are missing or empty, because an entry with neither
            // flag says nothing.
            if (string.IsNullOrEmpty(owaEnabled) && string.IsNullOrEmpty(activeSyncEnabled))
            {
                return null;
            }

            bool? owaEnabledValue = null;
            if (!string.IsNullOrEmpty(owaEnabled))
            {
                // bool.Parse accepts "True" or "False" in any casing. Other text throws
                // FormatException, which the catch below turns into a logged null.
                owaEnabledValue = bool.Parse(owaEnabled);
            }

            bool? activeSyncEnabledValue = null;
            if (!string.IsNullOrEmpty(activeSyncEnabled))
            {
                activeSyncEnabledValue = bool.Parse(activeSyncEnabled);
            }

            CasMailbox casMailbox = new CasMailbox
            {
                OwaEnabled = owaEnabledValue,
                ActiveSyncEnabled = activeSyncEnabledValue,
                Identity = identityMember.Value.ToString()
            };
            return casMailbox;
        }
        catch (Exception e)
        {
            LogErrorMessage(e, "An error occurred while parsing cas mailbox data.");
            return null;
        }
    }

    /// <summary>
    /// Treats any object with an Fqdn property as a marker that starts a new bucket, keyed by its
    /// Fqdn value, with case-insensitive keys. For example, the objects [A(Fqdn=Server), B, C,
    /// D(Fqdn=User), E] give {Server:[B,C], User:[E]}. The markers themselves are never stored.
    /// </summary>
    internal static Dictionary<string, List<PSObject>> GroupBySplitter(IEnumerable<PSObject> psObjects)
    {
        Dictionary<string, List<PSObject>> output = new Dictionary<string, List<PSObject>>(StringComparer.InvariantCultureIgnoreCase);
        List<PSObject> list = new List<PSObject>();
        foreach (PSObject psObject in psObjects)
        {
            // The property name is matched exactly and case-sensitively, so only a property named
            // exactly Fqdn starts a bucket.
            if (psObject.Properties.Any(x => string.Equals(x.Name, "Fqdn")))
            {
                object? valueObject = psObject.Properties.First(x => string.Equals(x.Name, "Fqdn")).Value;
                // A fresh list is started before the null check. After a marker with a null Fqdn,
                // the following objects go into a list that is never added to the dictionary, so
                // they are discarded.
                list = [];
                if (valueObject is not null)
                {
                    string valueString = valueObject.ToString()!;
                    // Dictionary.Add throws ArgumentException when two markers share an Fqdn
                    // value, in any casing.
                    output.Add(valueString, list);
                }
            }
            else
            {
                // Objects that appear before the first marker land in the initial list, which is
                // never stored, so they are dropped.
                list.Add(psObject);
            }
        }

        return output;
    }

    /// <summary>
    /// Returns null for an empty targetFqdn, an empty list, or a parsed server without a Name.
    /// </summary>
    private static ExchangeServer? ParseExchangeServer(string targetFqdn, IReadOnlyList<PSObject> psObjects)
    {
        if (string.IsNullOrEmpty(targetFqdn) || psObjects.Count <= 0)
        {
            return null;
        }

        PSObject? psObject = null;
        // With several objects, the code looks for one whose Fqdn text is contained within
        // targetFqdn, using a case-insensitive check.
        if (psObjects.Count > 1)
        {
            foreach (PSObject item in psObjects)
            {
                if (item.Properties["Fqdn"]?.Value is not null &&
                    targetFqdn.CaseInsensitiveContains(item.Properties["Fqdn"].Value.ToString()!))
                {
                    // There is no break here, so when several objects match, the last one wins.
                    psObject = item;
                    // Set best match
                }
            }
        }

        if (psObject is null)
        {
            // A single object, or no match among several, falls back to the first object.
            psObject = psObjects[0];
        }

        ExchangeServer exchangeServer = new ExchangeServer();

        try
        {
            // Set PropertyInfo
            SetPropertiesFromPsObject(
                exchangeServer, psObject, new[] { "Id", "version" }, null);
        }
        catch (Exception e)
        {
            LogErrorMessage(e, "An error occurred while determining expand details.");
        }

        // The Name check runs even when property setting threw, so a partly filled server without
        // a name is discarded.
        if (string.IsNullOrEmpty(exchangeServer.Name))
        {
            return null;
        }

        return exchangeServer;
    }

    /// <summary>
    /// Copies the PowerShell properties of each object onto a new user. Users without a Name are
    /// dropped, and each kept user is stamped with serverId.
    /// </summary>
    private static List<ExchangeUser> ParseUsers(IEnumerable<PSObject> objects, int serverId)
    {
        List<ExchangeUser> exchangeUsers = new List<ExchangeUser>();
        foreach (PSObject item in objects)
        {
            try
            {
                // GroupMembers starts as an empty list so that AddGroupMembersToGroups can append
                // links later without a null check.
                ExchangeUser exchangeUser = new ExchangeUser
                {
                    GroupMembers = new List<ExchangeGroupMember>()
                };

                SetPropertiesFromPsObject(exchangeUser, item, new[] { "Id" }, ExchangeUserType);

                // An exception on one object is logged and only that object is skipped; the others
                // are still parsed.
                if (!string.IsNullOrEmpty(exchangeUser.Name))
                {
                    exchangeUser.ServerId = serverId;
                    exchangeUsers.Add(exchangeUser);
                }
            }
            catch (Exception e)
            {
                LogErrorMessage(e, "An error occurred while determining expand details.");
            }
        }

        return exchangeUsers;
    }

    /// <summary>
    /// Works in two passes. The first builds every named group, with both member lists starting
    /// empty. The second links members to those groups.
    /// </summary>
    private static List<ExchangeGroup> ParseGroups(IReadOnlyCollection<PSObject> objects, IReadOnlyCollection<ExchangeUser> users, int serverId)
    {
        // First pass adding all groups
        List<ExchangeGroup> groups = new List<ExchangeGroup>();
        foreach (PSObject item in objects)
        {
            try
            {
                ExchangeGroup exchangeGroup = new ExchangeGroup
                {
                    GroupMembers = new List<ExchangeGroupMember>(),
                    ChildGroupMembers = new List<ExchangeGroupMember>()
                };

                SetPropertiesFromPsObject(exchangeGroup, item, new[] { "Id" }, ExchangeGroupType);

                if (!string.IsNullOrEmpty(exchangeGroup.Name))
                {
                    exchangeGroup.ServerId = serverId;
                    groups.Add(exchangeGroup);
                }
            }
            catch (Exception e)
            {
                LogErrorMessage(e, "An error occurred while determining expand details.");
            }
        }

        // Second pass adding group members
        foreach (PSObject item in objects)
        {
            // Linking happens only after every group exists, so a member that is itself a group is
            // found wherever it appears in objects. Group objects that threw or had no name in the
            // first pass can't be found as parents.
            AddGroupMembersToGroups(item, groups, users);
        }

        return groups;
    }

    /// <summary>
    /// Finds the parent group by Identity and walks its Members collection. Each member text is
    /// matched first against user email addresses and then against group email addresses, using
    /// exact, case-sensitive comparison.
    /// </summary>
    private static void AddGroupMembersToGroups(PSObject item, IReadOnlyCollection<ExchangeGroup> groups, IReadOnlyCollection<ExchangeUser> users)
    {
        try
        {
            // Identity
            PSMemberInfo? parentGroupIdentityMember = item.Members.FirstOrDefault(x => string.Equals(x.Name, "Identity"));
            if (parentGroupIdentityMember?.Value is null)
            {
                return;
            }

            string parentGroupIdentity = parentGroupIdentityMember.Value.ToString()!;

            // Find parent group
            ExchangeGroup? exchangeParentGroup = groups.FirstOrDefault(x => string.Equals(x.Identity, parentGroupIdentity));
            // The parent is the first group with exactly the same Identity; an item with no
            // matching group adds nothing.
            if (exchangeParentGroup is null)
            {
                return;
            }

            // Find members
            PSMemberInfo? exchangeGroupMembers = item.Members.FirstOrDefault(x => string.Equals(x.Name, "Members"));
            // The Members value is cast to a PSObject wrapping an ArrayList. Any other shape
            // throws InvalidCastException, which the catch below logs, and no members of this
            // group are linked.
            if (exchangeGroupMembers?.Value is null)
            {
                return;
            }

            // Loop
            foreach (object psChild in ((ArrayList)((PSObject)exchangeGroupMembers.Value).BaseObject))
            {
                // New object
                ExchangeGroupMember groupMember = new ExchangeGroupMember();

                // Search for user with email
                ExchangeUser? childUser = users.FirstOrDefault(x => string.Equals(x.WindowsEmailAddress, psChild.ToString()));
                // Once a member text matches a user, the group search is not attempted, even if a
                // group shares that address.
                if (childUser is not null)
                {
                    // User found, now link both
                    childUser.GroupMembers.Add(groupMember);
                    // The same ExchangeGroupMember instance goes into both lists, and that shared
                    // object is what ties the child to the parent.
                    exchangeParentGroup.GroupMembers.Add(groupMember);
                }
                else
                {
                    // User not found, try to find group with email
                    ExchangeGroup? childGroup = groups.FirstOrDefault(x => string.Equals(x.WindowsEmailAddress, psChild.ToString()));
                    // A member text that matches neither a user nor a group is dropped without a
                    // log entry.
                    if (childGroup is not null)
                    {
                        // Group found, now link both
                        childGroup.ChildGroupMembers.Add(groupMember);
                        exchangeParentGroup.GroupMembers.Add(groupMember);
                    }
                }
            }
        }
        catch (Exception e)
        {
            LogErrorMessage(e, "An error occurred while determining expand details.");
        }
    }

    /// <summary>
    /// Fills a mailbox from the PowerShell properties and collects its SMTP addresses. It returns
    /// null when Database is empty or when an exception occurs.
    /// </summary>
    internal static ExchangeMailbox? GetMailbox(PSObject? psMailbox)
    {
        try
        {
            ExchangeMailbox exchangeMailbox = new ExchangeMailbox()
            {
                Statistics = new List<ExchangeMailboxStatistics>(),
                Addresses = new List<ExchangeMailboxAddress>()
            };

            SetPropertiesFromPsObject(exchangeMailbox, psMailbox, new[] { "Id" }, ExchangeMailboxType);

            PSMemberInfo? emailAddressesMember = psMailbox?.Members?.FirstOrDefault(x => string.Equals(x.Name, "EmailAddresses"));
            if (emailAddressesMember?.Value is not null)
            {
                string emailAddresses = emailAddressesMember.Value.ToString()!;
                if (!string.IsNullOrEmpty(emailAddresses))
                {
                    // The addresses arrive as one string separated by ", ", and each entry has the
                    // form prefix:address.
                    foreach (string emailAddress in emailAddresses.Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // SMTP addresses only
                        string[] emailSplit = emailAddress.Split(':');
                        // Only entries with an SMTP prefix, in any casing, are kept, and
                        // duplicates are compared case-insensitively. For example, "SMTP:one,
                        // smtp:ONE, X500:two" yields the single address "one". Only the text
                        // between the first and second colon is stored.
                        if (emailSplit.Length > 1 &&
                            emailSplit[0].CaseInsensitiveEquals("SMTP") &&
                            exchangeMailbox.Addresses.All(x => !x.Address?.CaseInsensitiveEquals(emailSplit[1]) == true))
                        {
                            exchangeMailbox.Addresses.Add(new ExchangeMailboxAddress() { Address = emailSplit[1] });
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(exchangeMailbox.DisplayName))
            {
                // A missing display name becomes "Unknown" before the Database check, so the
                // placeholder is only returned for mailboxes that have a database.
                exchangeMailbox.DisplayName = "Unknown";
            }

            // Mailboxes without a database fall through to the final return null.
            if (!string.IsNullOrEmpty(exchangeMailbox.Database))
            {
                return exchangeMailbox;
            }
        }
        catch (Exception e)
        {
            LogErrorMessage(e, "An error occurred while determining expand details.");
        }

        return null;
    }

    /// <summary>
    /// Fills the statistics object and derives TotalBytes from the TotalItemSize text. When that
    /// text is missing or unusable, the object is returned without TotalBytes; only an exception
    /// produces null.
    /// </summary>
    internal static ExchangeMailboxStatistics? GetMailboxStatistics(PSObject? psStatistics)
    {
        try
        {
            ExchangeMailboxStatistics exchangeStatistics = new ExchangeMailboxStatistics();
            SetPropertiesFromPsObject(
                exchangeStatistics,
                psStatistics,
                new[] { "Id", "MailboxGuid", "Database" },
                ExchangeMailboxStatisticsType);

            PSMemberInfo? totalItemSizeMember = psStatistics?.Members?.FirstOrDefault(x => string.Equals(x.Name, "TotalItemSize"));
            // A value of three characters or fewer can't hold a bracketed byte count, so the
            // object is returned as parsed so far.
            if (totalItemSizeMember?.Value?.ToString() is not { Length: > 3 } totalItemSize)
            {
                return exchangeStatistics;
            }

            // Force into (1,282 KB (1,313,758 bytes) format
            int byteAtBegin = totalItemSize.IndexOf('(');
            int byteAtEnd = totalItemSize.IndexOf(')');
            // The opening bracket must exist at a position greater than 0 and must come before the
            // closing one; otherwise the size is left unset.
            if (byteAtBegin <= 0 || byteAtEnd <= 0 || byteAtBegin >= byteAtEnd)
            {
                return exchangeStatistics;
            }

            string bytesSubstring = totalItemSize.Substring(byteAtBegin + 1);
            if (bytesSubstring.IndexOf(' ') > 0)
            {
                // For example, "1.253 GB (1,345,388,544 bytes)" gives "1,345,388,544" after the
                // bracket and up to the space. Commas and dots are removed, leaving 1345388544. A
                // number too large for long, or one containing other characters, throws and leads
                // to the null below.
                exchangeStatistics.TotalBytes = long.Parse(
                    bytesSubstring.Substring(0, bytesSubstring.IndexOf(' '))
                        .Replace(",", string.Empty)
                        .Replace(".", string.Empty));
            }

            return exchangeStatistics;
        }
        catch (Exception e)
        {
            LogErrorMessage(e, "An error occurred while determining expand details.");
        }

        return null;
    }

    /// <summary>
    /// Builds one licence per object; a licence is kept only when ProductName, UnitLabel and
    /// LicenseName are all non-empty. Users are attached only to licences whose unit label is
    /// Server.
    /// </summary>
    private static List<ExchangeLicense> ParseLicenses(
        IEnumerable<PSObject> objects,
        IReadOnlyCollection<PSObject> licenseUsers,
        IReadOnlyCollection<ExchangeUser> users,
        int serverId)
    {
        List<ExchangeLicense> exchangeLicenses = new List<ExchangeLicense>();
        foreach (PSObject item in objects)
        {
            try
            {
                ExchangeLicense exchangeLicense = new ExchangeLicense
                {
                    Users = new List<ExchangeUser>()
                };

                SetPropertiesFromPsObject(exchangeLicense, item, new[] { "Id" }, ExchangeLicenseType);

                // Users are attached before the completeness check, so work done for a licence
                // that is later dropped is simply discarded.
                if (exchangeLicense.UnitLabel.CaseInsensitiveEquals("Server"))
                {
                    AddLicensePsObjectUsers(licenseUsers, exchangeLicense, users);
                }

                if (!string.IsNullOrEmpty(exchangeLicense.ProductName) && !string.IsNullOrEmpty(exchangeLicense.UnitLabel) && !string.IsNullOrEmpty(exchangeLicense.LicenseName))
                {
                    exchangeLicense.ServerId = serverId;
                    exchangeLicenses.Add(exchangeLicense);
                }
            }
            catch (Exception e)
            {
                LogErrorMessage(e, "An error occurred while determining expand details.");
            }
        }

        return exchangeLicenses;
    }

    /// <summary>
    /// Collects every license-user object that has a DistinguishedName and links it to the server
    /// user with exactly the same distinguished name. The new list replaces exchangeLicense.Users.
    /// </summary>
    private static void AddLicensePsObjectUsers(IEnumerable<PSObject> psObjectUsers, ExchangeLicense exchangeLicense, IReadOnlyCollection<ExchangeUser> userDictionary)
    {
        List<ExchangeUser> exchangeUsers = new List<ExchangeUser>();
        // licenseUsers is not split per licence, so every Server licence in one ParseLicenses call
        // ends up with the same set of matched users.
        foreach (PSObject item in psObjectUsers.Where(x => x.Properties.Any(y => string.Equals(y.Name, "DistinguishedName"))))
        {
            try
            {
                // Member name
                PSMemberInfo? userDistinguishedNameMember = item.Members.FirstOrDefault(x => string.Equals(x.Name, "DistinguishedName"));
                if (userDistinguishedNameMember?.Value is null)
                {
                    continue;
                }

                string userDistinguishedNameValue = userDistinguishedNameMember.Value.ToString()!;
                if (string.IsNullOrEmpty(userDistinguishedNameValue))
                {
                    continue;
                }

                // Find and add
                ExchangeUser? user = userDictionary.FirstOrDefault(x => string.Equals(x.DistinguishedName, userDistinguishedNameValue));
                // Entries without a matching server user are skipped; a distinguished name listed
                // twice adds the same user twice.
                if (user is not null)
                {
                    exchangeUsers.Add(user);
                }
            }
            catch (Exception e)
            {
                LogErrorMessage(e, "An error occurred while determining expand details.");
            }
        }

        exchangeLicense.Users = exchangeUsers;
    }

    /// <summary>
    /// Parses each object into a device and keeps only those that have a Guid, each stamped with
    /// serverId.
    /// </summary>
    private static List<ExchangeActiveSyncDevice> ParseActiveSyncDevices(IEnumerable<PSObject> objects, int serverId)
    {
        List<ExchangeActiveSyncDevice> activeSyncDevices = new List<ExchangeActiveSyncDevice>();
        foreach (PSObject item in objects)
        {
            try
            {
                ExchangeActiveSyncDevice device = new ExchangeActiveSyncDevice();
                SetPropertiesFromPsObject(device, item, new[] { "Id" }, ExchangeActiveSyncDeviceType);

                if (!string.IsNullOrEmpty(device.Identity))
                {
                    // Mailbox is the Identity text before the first backslash, so "a\b\c" gives
                    // "a"; an Identity without a backslash is used whole.
                    device.Mailbox = device.Identity.Split('\\')[0];
                }

                // Clean up
                if (device.Guid is not null)
                {
                    // A device without a friendly name falls back to its Name, which may itself be
                    // null.
                    if (string.IsNullOrEmpty(device.DeviceFriendlyName))
                    {
                        device.DeviceFriendlyName = device.Name;
                    }

                    device.ServerId = serverId;
                    activeSyncDevices.Add(device);
                }
            }
            catch (Exception e)
            {
                LogErrorMessage(e, "An error occurred while determining expand details.");
            }
        }

        return activeSyncDevices;
    }

    /// <summary>
    /// Logs the exchange scanning error message into the log file and the <paramref name="result" />'s list of scanning errors.
    /// </summary>
    public static void LogErrorMessage(Exception? e, string messageToLog, ExchangeScanResult? result = null)
    {
        // The result list gets the bare message before the exception texts are appended, so
        // scanning errors stay short while the log carries the outer and inner exception messages.
        result?.ScanningTargetErrors.Add(messageToLog);
        if (e?.Message is not null)
        {
            messageToLog += " " + e.Message;
        }

        if (e?.InnerException?.Message is not null)
        {
            messageToLog += " " + e.InnerException.Message;
        }

        // Writes to the logger directly at Info level instead of going through Log, so this line
        // is not gated by ExchangeLogAllMessages.
        Logger.LogSection(LogSection.Exchange, LogLevel.Info, messageToLog);
    }

    #region Member Scan Methods

    /// <summary>
    /// Return FQDN of server we can reach.
    /// </summary>
    private static string? GetTargetFqdn(string targetFqdn, List<SystemCredential> credentials)
    {
        // Returns targetFqdn unchanged as soon as any credential gets a non-blank version from
        // Test; otherwise it returns null. No other host name is ever produced.
        string? returnValue = null;
        foreach (SystemCredential credentialInformation in credentials)
        {
            Log(
                $"Using credential {credentialInformation.Name} to access the server {targetFqdn}",
                LogLevel.Debug);
            if (string.IsNullOrEmpty(credentialInformation.Username) || string.IsNullOrEmpty(credentialInformation.Password))
            {
                Log("No username or password", LogLevel.Debug);
                continue;
            }

            SecureCredentials secureCredentials = new SecureCredentials(
                credentialInformation.Username.StringToSecureString(),
                credentialInformation.Password.StringToSecureString());
            try
            {
                List<SecureCredentials> credentialList = [secureCredentials];
                try
                {
                    // An exception from Test, such as First on an empty item list, is logged, and
                    // the loop moves on to the next credential.
                    string? version = Test(targetFqdn, credentialList);
                    if (!string.IsNullOrWhiteSpace(version))
                    {
                        returnValue = targetFqdn;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Log($"Failed to scan {targetFqdn}", LogLevel.Debug, ex);
                }
            }
            finally
            {
                secureCredentials.Dispose();
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Runs a small version query in two variants and returns the first returned item as text, or
    /// null when neither attempt gave a result.
    /// </summary>
    private static string? Test(string targetFqdn, IList<SecureCredentials> credentials)
    {
        Log($"Testing access to Exchange '{targetFqdn}'", LogLevel.Debug);
        PsRunner.LogRemoteShellDetails(targetFqdn, credentials);
        string? returnValue = null;
        PsScriptResult? result;

        // Only the exact, case-sensitive string "true" for EnableExchange2010Mode makes the
        // ExchangeLegacy variant run first; any other value or a missing key tries the PowerShell
        // variant first.
        if (ConfigurationManager.AppSettings["EnableExchange2010Mode"] is not null &&
            ConfigurationManager.AppSettings["EnableExchange2010Mode"] == "true")
        {
            result = RunTest(targetFqdn, credentials, "ExchangeLegacy", "$host.version.major.ToString()");
            if (result is null || !result.Status.Equals(PsTaskStatus.Success))
            {
                Log("Failed to retrieve data over Exchange PowerShell, try to fetch data over native PowerShell",
                    LogLevel.Debug);
                result = RunTest(targetFqdn, credentials, "PowerShell", "$PSVersionTable.PSVersion.Major.ToString()");
            }
        }
        else
        {
            // The fallback runs only when the first attempt returned null or a non-success status;
            // a successful first attempt is used as it is.
            result = RunTest(targetFqdn, credentials, "PowerShell", "$PSVersionTable.PSVersion.Major.ToString()");
            if (result is null || !result.Status.Equals(PsTaskStatus.Success))
            {
                Log("Failed to retrieve data over Exchange PowerShell, try to fetch data over native PowerShell",
                    LogLevel.Debug);
                result = RunTest(targetFqdn, credentials, "ExchangeLegacy", "$host.version.major.ToString()");
            }
        }

        if (result is null)
        {
            Log("Failed to retrieve data.", LogLevel.Debug);
            return null;
        }

        if (result.Status.Equals(PsTaskStatus.Success))
        {
            // Takes the first item, usually a major version digit such as "5". An empty item list
            // makes First throw InvalidOperationException, which GetTargetFqdn catches.
            returnValue = result.Items?.First()?.ToString();
        }
        else
        {
            Log("Failed to test Exchange connection, PowerShell returned: " + result.ErrorMessage + ".", LogLevel.Debug);
        }

        return returnValue;
    }

    /// <summary>
    /// Test if we can connect to the server using the Exchange PowerShell model.
    /// </summary>
    private static PsScriptResult? RunTest(
        string targetFqdn,
        IList<SecureCredentials> credentials,
        string psType,
        string returnExpression)
    {
        // Swallows any exception from ConnectAndExecute and returns null. psType is used only in
        // log text; the two variants differ only in the expression they run.
        PsScriptResult? result = null;
        try
        {
            Log($"Trying to connect to Exchange via {psType}", LogLevel.Debug);
            result = PsRunner.ConnectAndExecute(targetFqdn, credentials, returnExpression);
            // This line is written whenever ConnectAndExecute returns, whatever Status the result
            // carries; Test checks the status afterwards.
            Log(
                $"Successfully tested connection to Exchange via {psType} client.",
                LogLevel.Debug);
        }
        catch
        {
            // A bare catch also covers exceptions that are not CLS-compliant, so RunTest itself
            // never throws from the remote call.
            Log($"Failed to test connection to Exchange via {psType} client.", LogLevel.Debug);
        }

        return result;
    }

    /// <summary>
    /// Drops every message, whatever its level, unless Exchange debug logging was enabled when the
    /// type was initialised.
    /// </summary>
    private static void Log(string message, LogLevel level, Exception? exception = null)
    {
        if (!ExchangeLogAllMessages)
        {
            return;
        }

        Logger.LogSection(LogSection.Exchange, level, exception, message);
    }

    #endregion
}
