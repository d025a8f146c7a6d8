/*
 * Scans Exchange servers and stores what it finds for assets in the database. ScanAsset gets
 * Windows credentials and opens a connection, then calls ScanParseAndSaveExchange. That method
 * looks up the asset, checks it against a lazily built list of active Exchange server FQDNs, and
 * tries each credential in turn until one full scan succeeds. The server, mailboxes, users,
 * groups, licenses and mobile devices are each saved in their own try blocks, so one failing part
 * does not stop the others. The asset's error record and last-scan record are replaced at the end.
 * ScanAndParseExchange and Save split the same work into a scan step and a later save step.
 */
using System.Data;
using System.Diagnostics;
using System.Management;
using System.Net;
using System.Runtime.Versioning;
using System.Security;
using Ralvorix.EF.Toolkit;
using Ralvorix.PowerShell;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Exchange;
using PrineMex.Domain.Scanning;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Exchange;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Collections;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;
using Ralvorix.Scanning;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.BL
{
    public partial class ExchangeManager : IExchangeManager
    {
        /// <summary>
        /// Repositories and the client are set once by the constructor and shared by all scans that
        /// go through this instance.
        /// </summary>
        private readonly IExchangeServerRepository exchangeServerRepository;
        private readonly IExchangeMailboxRepository exchangeMailboxRepository;
        private readonly IExchangeMailboxStatisticsRepository exchangeMailboxStatisticsRepository;
        private readonly IAssetRepository assetRepository;
        private readonly IExchangeClient exchangeClient;
        private readonly IAssetErrorRepository assetErrorRepository;
        private readonly ILastScanRepository lastScanRepository;
        private readonly IDateTimeService dateTimeService;
        private readonly IDatabase db;
        /// <summary>
        /// Cache of active Exchange server FQDNs, null until the first domain lookup. It is read
        /// and filled only under activeServerFqdnsLock. Nothing shown resets it once it is
        /// non-null.
        /// </summary>
        private List<string> activeServerFqdns;
        /// <summary>
        /// Lock object guarding the fill-and-read of the FQDN cache, so parallel checks make a
        /// single lookup.
        /// </summary>
        private readonly object activeServerFqdnsLock = new object();

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException naming the
        /// parameter, so a half-built manager can never exist.
        /// </summary>
        public ExchangeManager(IExchangeClient exchangeClient, IExchangeServerRepository exchangeServerRepository, IAssetRepository assetRepository, IAssetErrorRepository assetErrorRepository, ILastScanRepository lastScanRepository, IDateTimeService dateTimeService, IExchangeMailboxRepository exchangeMailboxRepository, IExchangeMailboxStatisticsRepository exchangeMailboxStatisticsRepository, IDatabase db)
        {
            this.exchangeServerRepository = exchangeServerRepository ?? throw new ArgumentNullException("exchangeServerRepository");
            this.assetRepository = assetRepository ?? throw new ArgumentNullException("assetRepository");
            this.exchangeClient = exchangeClient ?? throw new ArgumentNullException("exchangeClient");
            this.assetErrorRepository = assetErrorRepository ?? throw new ArgumentNullException("assetErrorRepository");
            this.lastScanRepository = lastScanRepository ?? throw new ArgumentNullException("lastScanRepository");
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
            this.exchangeMailboxRepository = exchangeMailboxRepository ?? throw new ArgumentNullException("exchangeMailboxRepository");
            this.exchangeMailboxStatisticsRepository = exchangeMailboxStatisticsRepository ?? throw new ArgumentNullException("exchangeMailboxStatisticsRepository");
            this.db = db ?? throw new ArgumentNullException("db");
        }

        /// <summary>
        /// Plain wrapper over the cache field; it adds no locking itself, so callers must hold
        /// activeServerFqdnsLock.
        /// </summary>
        private List<string> ActiveServerFqdns
        {
            get => activeServerFqdns;
            set => activeServerFqdns = value;
        }

        /// <summary>
        /// Returns null rather than throwing when the unique is unknown, and logs at Info, so
        /// callers can end the scan quietly with a null result.
        /// </summary>
        private Asset GetServerAsset(string assetUnique, IDbContext dbContext)
        {
            Asset asset = assetRepository.GetAssetByAssetUnique(assetUnique, dbContext);
            if (asset == null)
            {
                LogSection("Asset with unique " + assetUnique + " not found. Aborting exchange scan and parse.", null, LogLevel.Info);
                return null;
            }

            return asset;
        }

        /// <summary>
        /// The checks run from cheapest to most expensive. The IP and FQDN tests are local and come
        /// first, and the domain lookup, which may contact the network on a cold cache, runs only
        /// if both pass.
        /// </summary>
        private bool IsValidExchangeServer(Asset asset, List<SystemCredential> credentials)
        {
            // An empty or null IP fails, but an IP of only spaces passes, because this test uses
            // IsNullOrEmpty while the FQDN test below uses IsNullOrWhiteSpace.
            if (string.IsNullOrEmpty(asset.IPAddress))
            {
                LogSection("Missing IP address for asset with id " + asset.AssetUnique + ". Aborting exchange scan and parse.", null, LogLevel.Info);
                return false;
            }

            if (string.IsNullOrWhiteSpace(asset.FQDN))
            {
                LogSection($"Missing FQDN for asset ({asset.Id}). Aborting exchange scan and parse.", null, LogLevel.Info);
                return false;
            }

            // An FQDN that is present but not in the cached active-server list fails here. The
            // asset is then treated as not being an Exchange server.
            if (!IsActiveExchangeServerInDomain(asset, credentials))
            {
                LogSection("Asset with unique " + asset.AssetUnique + " not an exchange server. Aborting exchange scan and parse.", null, LogLevel.Info);
                return false;
            }

            LogSection($"Exchange server with unique {asset.AssetUnique} and database ID {asset.Id} found on target.");
            return true;
        }


        /// <summary>
        /// Tries credentials in list order and returns on the first one that reports a running
        /// Exchange service. An empty list returns false without any WMI call.
        /// </summary>
        [SupportedOSPlatform("windows")]
        [CLSCompliant(false)]
        public bool HasRunningExchangeService(string ipAddress, List<ICredential> credentials)
        {
            bool foundExchangeService = false;

            foreach (ICredential credential in credentials)
            {
                foundExchangeService = IsRunningExchangeService(ipAddress, credential);
                if (foundExchangeService)
                {
                    // We can stop iterating if we found a server
                    break;
                }
            }

            return foundExchangeService;
        }

        /// <summary>
        /// Connects over WMI to the Exchange namespace on the given IP and decides from the
        /// Exchange_Service instances. Every failure path returns false rather than throwing.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private static bool IsRunningExchangeService(string ipAddress, ICredential credential)
        {
            // Connection options
            ConnectionOptions options = new ConnectionOptions
            {
                Timeout = new TimeSpan(0, 10, 0), Username = credential.Username, SecurePassword = credential.Password
            };
            // The UNC-style WMI path is built from the IP with doubled backslashes, and it is also
            // used in the log message for missing namespaces.
            string hostPath = "\\\\" + ipAddress + "\\ROOT\\MicrosoftExchangeV2";
            using ManagementScopeDisposer baseScopeDisposer = new ManagementScopeDisposer(hostPath, options);
            bool foundExchangeService = false;

            try
            {
                LogSection("Trying to check exchange service with WMI on " + credential.DisplayName);

                // Create scope
                using (ManagementScopeDisposer commandScopeDisposer = new ManagementScopeDisposer(@"root\MicrosoftExchangeV2", baseScopeDisposer.Scope, options, true))
                {
                    // If the scope wrapper reports an error, the method returns false at once
                    // without querying services.
                    if (commandScopeDisposer.Error)
                    {
                        return foundExchangeService;
                    }

                    if (commandScopeDisposer.Scope?.IsConnected == true)
                    {
                        // The query runs only on a connected scope. A null collection leaves
                        // runningServices null, and the comparison below is then false.
                        List<WmiResultDictionary>? runningServices = WmiUtils.GetForwardOnlyObjectCollection("Exchange_Service", commandScopeDisposer.Scope, false)?.ToList();
                        // More than two services must report "Running" for a true result. For
                        // example, three running services give 3 > 2, which is true, and two
                        // running give false. A null list gives a null count, and a null compared
                        // with 2 is false.
                        foundExchangeService = runningServices?.Count(dict => dict["Status"] == "Running") > 2;
                    }
                }
            }
            catch (ManagementException me)
            {
                // A missing namespace or class is logged without the exception as a plain message
                // with the host path. Other WMI errors are logged with the exception and the scope
                // path.
                if (me.ErrorCode == ManagementStatus.InvalidNamespace || me.ErrorCode == ManagementStatus.InvalidClass)
                {
                    LogSection("Failed to check exchange service with WMI. " + hostPath);
                }
                else
                {
                    LogSection("Failed to check exchange service with WMI. Scope path: " + baseScopeDisposer.Scope.Path, me);
                }

                // Disposes the error object carried by the exception before the method goes on to
                // return false.
                me.ErrorInformation?.Dispose();
            }
            catch (Exception e)
            {
                // Any other exception is logged and swallowed, so the caller sees only false.
                LogSection("Failed to check exchange service with WMI.", e);
            }

            return foundExchangeService;
        }

        /// <summary>
        /// Determines server existing in the domain is exchange server
        /// </summary>
        /// <param name="asset">asset</param>
        /// <returns>bool</returns>
        public bool IsActiveExchangeServerInDomain(Asset asset, List<SystemCredential> credentials)
        {
            // An asset without an FQDN cannot be matched against the list, so it returns false
            // before taking the lock.
            if (string.IsNullOrEmpty(asset.FQDN))
            {
                return false;
            }

            LogSection("Check if asset is exchange server : " + asset.FQDN + " in the domain (lock)", null, LogLevel.Verbose);
            bool isExistingServer;
            // Holding the lock across both fill and lookup makes concurrent callers wait for one
            // lookup instead of each calling the client.
            lock (activeServerFqdnsLock)
            {
                LogSection("Check if asset is exchange server : " + asset.FQDN + " in the domain (start)", null, LogLevel.Verbose);
                // Only the first call made while the cache is null fills it. That call's asset and
                // credentials decide the lookup, and later assets reuse the result. If the client
                // returns null, the cache stays null and the next call looks up again.
                if (ActiveServerFqdns is null)
                {
                    LogSection("No active server found yet. Scanning...", null, LogLevel.Verbose);
                    ActiveServerFqdns = exchangeClient.GetExchangeServerFqdns(asset, credentials);

                    string str = ActiveServerFqdns != null
                        ? ActiveServerFqdns.Count + " active exchange servers found: " + string.Join(", ", ActiveServerFqdns) + "."
                        : "No active exchange server found.";
                    LogSection(str, null, LogLevel.Verbose);
                }

                // The match ignores case, so "MAIL01.corp.local" matches "mail01.CORP.local". A
                // null cache gives false.
                isExistingServer = ActiveServerFqdns?.CaseInsensitiveContains(asset.FQDN) ?? false;
                LogSection(isExistingServer ? "Server " + asset.FQDN + " found in ActiveServerFqdns Cache." : "Server " + asset.FQDN + " NOT found in ActiveServerFqdns Cache.", null, LogLevel.Info);
                LogSection("Check if asset is exchange server : " + asset.FQDN + " in the domain (end)", null, LogLevel.Verbose);
            }

            LogSection("Check if asset is exchange server : " + asset.FQDN + " in the domain (release)", null, LogLevel.Verbose);

            return isExistingServer;
        }

        /// <summary>
        /// Scan-only path: it checks the asset, asks the client for a full scan result, and tags it
        /// with the asset, but saves nothing. Save can persist the result later.
        /// </summary>
        [CLSCompliant(false)]
        public ExchangeScanResult? ScanAndParseExchange(string assetUnique, List<SystemCredential> credentials, IDbContext dbContext)
        {
            // A null, empty or blank unique throws, while an unknown unique or a non-Exchange
            // asset returns null.
            if (string.IsNullOrWhiteSpace(assetUnique))
            {
                throw new ArgumentNullException("assetUnique");
            }

            Asset? asset = GetServerAsset(assetUnique, dbContext);
            // Validation runs before the credential count check, so the domain lookup may run even
            // when the list is empty.
            if (asset == null || !IsValidExchangeServer (asset, credentials))
            {
                return null;
            }

            LogSection("Start ScanAndParseExchange on asset with ID " + asset.Id + ".");

            ExchangeScanResult exchangeScanResult = new ExchangeScanResult();

            // If there are no domain credentials:
            if (credentials.Count == 0)
            {
                LogSection($"{asset.FQDN} does not have any domain credentials.");
                exchangeScanResult.ScanningTargetErrors.Add("No domain credentials found. It is possible that the target asset is not part of the same domain(s) as the Ralvorix server.");
                return exchangeScanResult;
            }

            exchangeScanResult = exchangeClient.ScanAndParseExchange(asset.FQDN, credentials);
            // The client result does not know the asset, so the unique and the server's AssetId
            // are stamped on here. The AssetId is set only when a server came back.
            exchangeScanResult.AssetUnique = asset.AssetUnique;
            if (exchangeScanResult.Server != null)
            {
                exchangeScanResult.Server.AssetId = asset.Id;
            }

            return exchangeScanResult;
        }

        /// <summary>
        /// Everything happens for a specific target id only. Correct credentials are selected for the target.
        /// </summary>
        /// <param name="assetUnique"></param>
        /// <param name="credentials"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public ExchangeScanResult? ScanParseAndSaveExchange(string assetUnique, List<SystemCredential> credentials, IDbConnection connection)
        {
            if (string.IsNullOrWhiteSpace(assetUnique))
            {
                throw new ArgumentNullException("assetUnique");
            }

            Asset? asset;
            // The asset is read in a short-lived context that is disposed before the long remote
            // scan, and the Asset object is used after the context ends.
            using (DatabaseContext objAssetDbContext = new DatabaseContext(connection))
            {
                asset = GetServerAsset(assetUnique, objAssetDbContext);
                if (asset == null || !IsValidExchangeServer(asset, credentials))
                {
                    return null;
                }
            }

            LogSection("Start ScanParseAndSaveExchange on asset with ID " + asset.Id + ".");

            // The timing starts after validation, so the recorded scan time does not include the
            // asset lookup or the domain check.
            Stopwatch sw = Stopwatch.StartNew();

            ExchangeScanResult exchangeScanResult = new ExchangeScanResult();

            // If there are no domain credentials:
            if (credentials.Count == 0)
            {
                LogSection("ScanParseAndSaveExchange " + asset.FQDN + " does not have any domain credentials.");
                exchangeScanResult.ScanningTargetErrors.Add("No domain credentials found. It is possible that the target asset is not part of the same domain(s) as the Ralvorix server.");
                return exchangeScanResult;
            }

            // Set only after a credential has produced a server and all save steps have run; it
            // decides whether the credential failure message is added.
            bool serverScanned = false;

            foreach (SystemCredential systemCredential in credentials)
            {
                LogSection("Starting ScanParseAndSaveExchange for asset using credential " + systemCredential.Name + " on " + asset.FQDN + ".");

                // A credential missing either its username or its password is skipped. The loop
                // only moves on to the next credential.
                if (string.IsNullOrEmpty(systemCredential.Username) || string.IsNullOrEmpty(systemCredential.Password))
                {
                    LogSection("No credential found on Ralvorix database for asset. Ralvorix will proceed with NTLM. This can result into a slower scan.");
                    continue;
                }

                // Each credential is turned into secure strings and wrapped for one attempt; the
                // using block disposes it before the next credential is tried.
                using (SecureCredentials credential = new SecureCredentials(systemCredential.Username.StringToSecureString(), systemCredential.Password.StringToSecureString()))
                {
                    List<SecureCredentials> secureCredentials = new() { credential };

                    LogSection("Calling Scan And Parse Exchange Server for " + asset.FQDN + ".");
                    PsRunner.LogRemoteShellDetails(asset.FQDN!, secureCredentials);

                    // Scan server
                    try
                    {
                        // A null server means this credential gave nothing, so the loop tries the
                        // next one. An exception thrown here goes to the outer catch, which logs
                        // it and also moves on.
                        ExchangeServer? exchangeServer = exchangeClient.ScanAndParseExchangeServer(asset.FQDN!, secureCredentials, exchangeScanResult);
                        if (exchangeServer == null)
                        {
                            continue;
                        }

                        // Get Throttling Policy
                        try
                        {
                            // A throttling policy failure is recorded in the result errors but
                            // does not stop the scan.
                            exchangeClient.GetThrottlingPolicy(asset.FQDN!, secureCredentials, exchangeScanResult);
                        }
                        catch (Exception e)
                        {
                            LogSection(e, "Could not retrieve throttling policy for " + asset.FQDN + ".", exchangeScanResult, LogLevel.Error);
                        }

                        // Delete old data
                        try
                        {
                            // Old data is handled and the new server is saved in their own
                            // context, so a failure here does not leave tracked entities in the
                            // contexts used for later parts.
                            using (DatabaseContext dbContext = new DatabaseContext(connection))
                            {
                                DeleteOldServerData(asset.Id, exchangeServer, dbContext);
                                exchangeServer.AssetId = asset.Id;
                                SaveServerToNewDbContext(exchangeServer, dbContext);
                            }
                        }
                        catch (Exception e)
                        {
                            LogSection(e, "Could not scan and parse exchange server " + asset.FQDN + ".", exchangeScanResult, LogLevel.Error);
                        }

                        // AssetId is set again because an exception in the block above can skip
                        // the earlier assignment, and the mailbox step and the final result need
                        // it.
                        exchangeServer.AssetId = asset.Id;
                        try
                        {
                            // Mailbox scanning goes through its own connections and callbacks, and
                            // its failure is logged without stopping the users, groups and
                            // licenses steps.
                            SaveMailboxData(connection, asset, secureCredentials, exchangeServer);
                        }
                        catch (Exception e)
                        {
                            LogSection(e, "Could not save mailbox data for " + asset.FQDN + ".", exchangeScanResult, LogLevel.Error);
                        }

                        // Scan and parse users and groups
                        using (DatabaseContext dbContext = new DatabaseContext(connection))
                        {
                            try
                            {
                                exchangeClient.ScanAndParseUsers(asset.FQDN!, secureCredentials, exchangeServer, exchangeScanResult);
                                // Rows are added only when the client filled a non-empty list; a
                                // null or empty list skips SaveChanges entirely.
                                if (exchangeServer.Users != null && exchangeServer.Users.Count > 0)
                                {
                                    dbContext.Set<ExchangeUser>().AddRange(exchangeServer.Users);
                                    dbContext.SaveChanges();
                                }
                            }
                            catch (Exception e)
                            {
                                LogSection(e, "Could not scan and parse users for " + asset.FQDN + ".", exchangeScanResult, LogLevel.Error);
                            }

                            try
                            {
                                exchangeClient.ScanAndParseGroups(asset.FQDN!, secureCredentials, exchangeServer, exchangeScanResult);
                                if (exchangeServer.Groups != null && exchangeServer.Groups.Count > 0)
                                {
                                    dbContext.Set<ExchangeGroup>().AddRange(exchangeServer.Groups);
                                    dbContext.SaveChanges();
                                }
                            }
                            catch (Exception e)
                            {
                                LogSection(e, "Could not scan and parse groups for " + asset.FQDN + ".", exchangeScanResult, LogLevel.Error);
                            }

                            try
                            {
                                exchangeClient.ScanAndParseLicenses(asset.FQDN!, secureCredentials, exchangeServer, exchangeScanResult);
                                if (exchangeServer.Licenses != null && exchangeServer.Licenses.Count > 0)
                                {
                                    dbContext.Set<ExchangeLicense>().AddRange(exchangeServer.Licenses);
                                    dbContext.SaveChanges();
                                }
                            }
                            catch (Exception e)
                            {
                                LogSection(e, "Could not scan and parse licenses for " + asset.FQDN + ".", exchangeScanResult, LogLevel.Error);
                            }
                        }

                        // Scan and parse mobile devices (active sync)
                        using (DatabaseContext dbContext = new DatabaseContext(connection))
                        {
                            try
                            {
                                exchangeClient.ScanAndParseMobileDevices(asset.FQDN!, secureCredentials, exchangeServer, exchangeScanResult);
                                if (exchangeServer.ActiveSyncDevices != null && exchangeServer.ActiveSyncDevices.Count > 0)
                                {
                                    dbContext.Set<ExchangeActiveSyncDevice>().AddRange(exchangeServer.ActiveSyncDevices);
                                    dbContext.SaveChanges();
                                }
                            }
                            catch (Exception e)
                            {
                                LogSection(e, "Could not scan and parse mobile devices for " + asset.FQDN + ".", exchangeScanResult, LogLevel.Error);
                            }
                        }

                        // Clears every error gathered so far, including errors from earlier
                        // credentials and from failed parts of this attempt. A server that was
                        // obtained therefore ends with an empty error list.
                        exchangeScanResult.ScanningTargetErrors.Clear();
                        exchangeScanResult.Server = exchangeServer;

                        serverScanned = true;

                        // The first credential that gets this far ends the loop, and the remaining
                        // credentials are not tried.
                        break;
                    }
                    catch (Exception e)
                    {
                        // Any failure before a server is obtained, or one escaping the steps
                        // above, is added to the result errors. The loop then tries the next
                        // credential.
                        LogSection(e, "Could not scan and parse exchange server " + asset.FQDN + ".", exchangeScanResult, LogLevel.Error);
                    }

                }
            }

            // This message is added only to the in-memory result. When no server was scanned,
            // Server is still null and the method returns null just below, before any records are
            // saved.
            if (!serverScanned)
            {
                LogSection("Could not resolve any working credentials for this target.");
                exchangeScanResult.ScanningTargetErrors.Add("Could not resolve any working credentials for this target.");
            }

            sw.Stop();
            // Whole seconds by integer division. For example, 2500 ms gives 2, and a scan under
            // one second gives 0.
            int num = (int)(sw.ElapsedMilliseconds / 1000L);

            LogSection("ScanParseAndSaveExchange for " + num + " seconds. for asset AssetId[" + asset.Id + "]");

            // A null return means no credential produced a server.
            if (exchangeScanResult.Server == null)
            {
                return null;
            }

            exchangeScanResult.ScanTime = num;
            exchangeScanResult.Server.AssetId = asset.Id;
            // The caller's unique is stored as given, not the one read from the asset.
            exchangeScanResult.AssetUnique = assetUnique;

            // Save obtained scan result
            using DatabaseContext dbContext2 = new DatabaseContext(connection);
            SaveActiveServerError(asset.Id, exchangeScanResult.ScanningTargetErrors, dbContext2);
            SaveLastScan(asset.Id, exchangeScanResult, dbContext2);
            return exchangeScanResult;
        }

        /// <summary>
        /// Saves mailboxes by trying up to four client scan variants in a fixed order. It stops as
        /// soon as the database shows at least one mailbox for this server, and it loads the extra
        /// mailbox data only if some mailbox was stored.
        /// </summary>
        private void SaveMailboxData(IDbConnection connection, Asset asset, List<SecureCredentials> secureCredentials, ExchangeServer exchangeServer)
        {
            // Mailbox rows are checked by server Id, so a server whose Id is still 0 skips the
            // whole mailbox step.
            if (exchangeServer.Id == 0)
            {
                LogSection("Exchange server with id 0. Skipping mailbox stats scan.");
                return;
            }

            // The sink receives each scanned object through HandleObject, which is passed for both
            // callback slots of every variant, and it writes using the server and the mailbox
            // repositories.
            MailboxSink mailboxSink = new MailboxSink(exchangeServer, exchangeMailboxRepository, exchangeMailboxStatisticsRepository, db);

            exchangeClient.ScanExchangeMailboxesUnlimitedMailboxStatistics(asset.FQDN, secureCredentials, mailboxSink.HandleObject, mailboxSink.HandleObject);

            var exchangeServerId = exchangeServer.Id;
            // Each fallback runs only when the previous variant stored no mailbox. The order is
            // unlimited with statistics, then limited with statistics, then unlimited, then
            // limited.
            if (!MailboxIsAvailable(exchangeServerId, connection))
            {
                exchangeClient.ScanExchangeMailboxesLimitedMailboxStatistics(asset.FQDN, secureCredentials, mailboxSink.HandleObject, mailboxSink.HandleObject);

                if (!MailboxIsAvailable(exchangeServerId, connection))
                {
                    exchangeClient.ScanExchangeMailboxesUnlimited(asset.FQDN, secureCredentials, mailboxSink.HandleObject, mailboxSink.HandleObject);

                    if (!MailboxIsAvailable(exchangeServerId, connection))
                    {
                        exchangeClient.ScanExchangeMailboxesLimited(asset.FQDN, secureCredentials, mailboxSink.HandleObject, mailboxSink.HandleObject);
                    }
                }
            }

            // Journal and CAS data update existing mailbox rows, so they are fetched only when at
            // least one mailbox is stored.
            if (MailboxIsAvailable(exchangeServerId, connection))
            {
                exchangeClient.ScanExchangeMailboxesExtraData(asset.FQDN, secureCredentials, HandleJournalRecipient, HandleCasMailbox);
            }
        }

        /// <summary>
        /// Each check opens and disposes its own context on the shared connection, so it sees rows
        /// the sink has already committed.
        /// </summary>
        private bool MailboxIsAvailable(int exchangeServerId, IDbConnection connection)
        {
            using DatabaseContext dbContext = new DatabaseContext(connection);
            return exchangeMailboxRepository.HasMailbox(exchangeServerId, dbContext);
        }

        /// <summary>
        /// Each callback opens and disposes its own connection, so every journal record is written
        /// separately from the scan's connection.
        /// </summary>
        private void HandleJournalRecipient(object sender, JournalRecipient journalRecipient)
        {
            using IDbConnection connection = db.NewDbConnection();
            // The update is keyed by mailbox database name, so every mailbox row stored with that
            // database gets the recipient.
            exchangeMailboxRepository.UpdateJournalRecipientByDatabase(journalRecipient.Database, journalRecipient.Recipient, connection);
        }

        /// <summary>
        /// Per-item callback that sets the OWA and ActiveSync flags on the mailbox row matched by
        /// identity, using its own short-lived connection.
        /// </summary>
        private void HandleCasMailbox(object sender, CasMailbox casMailbox)
        {
            using IDbConnection connection = db.NewDbConnection();
            exchangeMailboxRepository.UpdateOwaEnabledAndActiveSyncEnabledByIdentity(casMailbox.Identity, casMailbox.OwaEnabled, casMailbox.ActiveSyncEnabled, connection);
        }

        /// <summary>
        /// Persists a result from ScanAndParseExchange. Null results, a ScanTime of -1 and results
        /// without a server are ignored. A missing asset also ends the save without error.
        /// </summary>
        [CLSCompliant(false)]
        public void Save(ExchangeScanResult scanResult, IDbContext dbContext)
        {
            if (scanResult == null || scanResult.ScanTime == -1 || scanResult.Server == null)
            {
                return;
            }

            Asset? asset = GetServerAsset(scanResult.AssetUnique, dbContext);
            if (asset == null)
            {
                return;
            }

            // Errors are replaced first, then the old server is handled, then the new server is
            // saved, and the last-scan record is written last.
            SaveActiveServerError(asset.Id, scanResult.ScanningTargetErrors, dbContext);

            DeleteOldServerData(asset.Id, scanResult.Server, dbContext);

            // Save server
            SaveServerToNewDbContext(scanResult.Server!, dbContext);

            SaveLastScan(asset.Id, scanResult, dbContext);
        }

        /// <summary>
        /// Keeps at most one last-scan row per asset for the Exchange wait type by removing any
        /// existing row before adding the new one.
        /// </summary>
        private void SaveLastScan(int assetId, ExchangeScanResult? scanResult, IDbContext dbContext)
        {
            // A ScanTime of -1 or a server without a LastScanned time writes nothing, so the
            // previous last-scan row stays as it is.
            if (scanResult == null || scanResult.ScanTime == -1 || !scanResult.Server.LastScanned.HasValue)
            {
                return;
            }

            LastScan lastScan = lastScanRepository.GetLastScanByAssetIdAndCode(assetId, WaitTimeType.Exchange, dbContext);

            if (lastScan != null)
            {
                lastScanRepository.RemoveAndSave(lastScan, dbContext);
            }

            // The new row takes its time from the server's LastScanned and its duration in seconds
            // from ScanTime, and it stores the code constant 82.
            lastScan =
                new LastScan
                {
                    AssetID = assetId, CFGcode = 82, Lasttime = scanResult.Server.LastScanned.Value, Scantime = scanResult.ScanTime
                };

            lastScanRepository.AddAndSave(lastScan, dbContext);
        }

        /// <summary>
        /// Replaces all Exchange-type errors of the asset. Every existing one is removed, and if
        /// any messages remain they are stored as a single row.
        /// </summary>
        private void SaveActiveServerError(int assetId, IReadOnlyCollection<string> saveError, IDbContext dbContext)
        {
            IList<AssetError> allAssetErrors = assetErrorRepository.GetErrorsByAssetIdAndErrorType(assetId, AssetErrorType.Exchange, dbContext);
            assetErrorRepository.RemoveAndSaveMultiple(allAssetErrors, dbContext);
            // The messages are joined with the platform newline. For example, "a" and "b" become
            // "a" + NewLine + "b". An empty collection leaves the asset with no Exchange errors.
            if (saveError.Count > 0)
            {
                assetErrorRepository.Add(
                    new AssetError
                    {
                        AssetId = assetId, Errortype = AssetErrorType.Exchange, ErrorText = string.Join(Environment.NewLine, saveError)
                    }, dbContext);
            }
        }

        /// <summary>
        /// Deletes old server from database
        /// </summary>
        /// <param name="assetId">Assets id</param>
        /// <param name="server">New server</param>
        /// <param name="dbContext">Databasecontext</param>
        [CLSCompliant(false)]
        public void DeleteOldServerData(int assetId, ExchangeServer server, IDbContext dbContext)
        {
            // A null server returns before any query is run.
            if (server == null)
            {
                return;
            }

            LogSection("Delete old data for AssetID[" + assetId + "].");
            // The dbContext must be an EF Core DbContext at runtime, because its connection is
            // taken through this cast. Any other IDbContext throws InvalidCastException.
            int val = DB.Instance.ExecuteNonQuery(
                ((DbContext)(object)dbContext).Database.GetDbConnection(), "SELECT Id FROM dbo.ExchangeServer WHERE AssetId=@AssetId",
                new[] { DB.Instance.NewDBParameter("@AssetId", assetId) });

            // The query's return value is used only to pick the log message: a positive value logs
            // the deleting message and anything else logs that there is no old data.
            LogSection(val > 0
                        ? "Deleting old server data for exchange server: AssetId[" + assetId + "]"
                        : "No old data to delete for AssetID[" + assetId + "].");
        }

        /// <summary>
        /// Scan Exchange Server..
        /// </summary>
        /// <param name="myScanningAsset"></param>
        public void ScanAsset(ScanningAsset myScanningAsset, ICredentialManager credentialManager, IDB db)
        {
            if (myScanningAsset == null)
            {
                return;
            }

            // Only Windows-family credentials are used. Each one is cast to SystemCredential
            // before the try, so a credential of another type throws to the caller.
            List<ICredential> credentialList = credentialManager.GetAllCredentialsForAsset(myScanningAsset, string.Empty, true, PrineMex.Logging.LogSection.Exchange).Get(CredentialFamily.Windows).ToList();
            List<SystemCredential> systemCredentials = credentialList.Select(x => (SystemCredential)x).ToList();

            try
            {
                Logger.LogSection(PrineMex.Logging.LogSection.Exchange, LogLevel.Info, myScanningAsset, "Exchange scan starting.", LoggingType.Service);
                // The connection is disposed in the inner finally even when opening or scanning
                // throws. The exception then goes to the outer catch.
                IDbConnection connection = db.NewDbConnection();
                try
                {
                    connection.Open();
                    this.ScanParseAndSaveExchange(myScanningAsset.AssetUnique, systemCredentials, connection);
                }
                finally
                {
                    connection?.Dispose();
                }

                Logger.LogSection(PrineMex.Logging.LogSection.Exchange, LogLevel.Info, myScanningAsset, "Exchange scan stopped.", LoggingType.Service);
            }
            catch (Exception ex)
            {
                // Scan exceptions are logged at Info with only the message and are not rethrown,
                // so the caller gets no sign of failure.
                Logger.LogSection(PrineMex.Logging.LogSection.Exchange, LogLevel.Info, myScanningAsset, "Exchange scan exception " + ex.Message, LoggingType.Service);
            }
            finally
            {
                // Credentials that report NeedsDispose are released whether the scan succeeded or
                // failed.
                foreach (ICredential credential in credentialList.Where(x => x.NeedsDispose))
                {
                    credential.Dispose();
                }
            }
        }

        /// <summary>
        /// Save Scaned Exchange Server
        /// </summary>
        /// <param name="exchangeServer"></param>
        /// <param name="dbContext"></param>
        private void SaveServerToNewDbContext(ExchangeServer exchangeServer, IDbContext dbContext)
        {
            LogSection("Saving exchange server in FlexibleData.");
            exchangeServerRepository.AddAndSave(exchangeServer, dbContext);
            LogSection("Saving exchange server in FlexibleData completed.");
        }

        /// <summary>
        /// Decides whether an asset is due for an Exchange scan. An asset with no stored server is
        /// always due.
        /// </summary>
        [CLSCompliant(false)]
        public bool IsScanNow(int assetId, int waitTime, ScanItemMode mode, IDbContext dbContext)
        {
            ExchangeServer historyServer = exchangeServerRepository.GetByAssetId(assetId, dbContext);
            if (historyServer == null)
            {
                return true;
            }

            switch (mode)
            {
                // Incremental and Queue modes share one rule. Any other mode falls through the
                // switch and returns false when a server already exists.
                case ScanItemMode.Incremental:
                case ScanItemMode.Queue:
                    // A waitTime of 0 turns off the wait, so the asset is due on every run.
                    if (waitTime == 0)
                    {
                        return true;
                    }

                    // Due when there is no LastScanned, or when LastScanned plus waitTime days is
                    // before the database time. For example, last scanned on the 1st with waitTime
                    // 7 gives the 8th, so the asset is due once the database time is past the 8th.
                    if (!historyServer.LastScanned.HasValue || historyServer.LastScanned.Value.AddDays(waitTime) < dateTimeService.GetDatabaseDateTime())
                    {
                        return true;
                    }

                    LogSection("Exchange Server: Incremental waittime collision.");
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Records logText in the result's errors when a result is given, then logs it with the
        /// exception. This is how the catch blocks fill ScanningTargetErrors.
        /// </summary>
        private static void LogSection(Exception ex, string logText, ExchangeScanResult? result, LogLevel logLevel = LogLevel.Info)
        {
            result?.ScanningTargetErrors.Add(logText);
            LogSection(logText, ex, logLevel);
        }

        /// <summary>
        /// All logging in this class goes to the Exchange section as service logging at the given
        /// level, Info by default.
        /// </summary>
        private static void LogSection(string logtext, Exception? ex = null, LogLevel logLevel = LogLevel.Info)
        {
            Logger.LogSection(PrineMex.Logging.LogSection.Exchange, logLevel, ex, logtext, LoggingType.Service);
        }

    }
}
