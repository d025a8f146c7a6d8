/*
 * Imports SCCM scan results, read over WMI, into the asset database. SaveScanResult takes a whole
 * server scan. It upserts the SCCM server row, reconciles its sites by site code, then walks each
 * site's assets. Excluded assets are skipped; every other asset is merged into its SCCM asset row
 * and then into a general Asset row with MACs, operating system, software and scan history.
 * RescanAsset refreshes one known SCCM asset through the same ProcessAssetScan step. Each phase
 * opens its own ContextManager from the context factory, so changes are saved per phase and per
 * asset. The order matters: the server needs an Id before sites are saved, and sites need Ids
 * before assets can point at them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Mac;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Sccm;
using PrineMex.Domain.Softwares;
using PrineMex.Domain.Softwares.Enum;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Echo;
using PrineMex.IBL.Recognition;
using PrineMex.IBL.Softwares;
using PrineMex.IDL;
using PrineMex.IDL.Sccm;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Collections.Chains;
using PrineMex.Utilities.Converters.Dates;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Extensions;
using PrineMex.Utilities.Filters;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.MacAddresses;
using PrineMex.Utilities.Strings;
using System.Data.Common;
using PrineMex.Utilities.Exceptions;
using System.Diagnostics.CodeAnalysis;
using CaptureProtocol = Ralvorix.PassiveScanning.Domain.CaptureProtocol;
using CaptureDetailsData = Ralvorix.PassiveScanning.Domain.CaptureDetailsData;
using OperatingSystem = PrineMex.Domain.OperatingSystem;
using Microsoft.EntityFrameworkCore;
using System.Data;
using Newtonsoft.Json;

namespace PrineMex.BL
{
    public partial class SccmScanningManager : ISccmScanningManager
    {
        #region Fields

        private readonly ISccmServiceAgent _sccmServiceAgent;
        private readonly IAssetRepository _assetRepository;
        private readonly ISccmServerRepository _sccmServerRepository;
        private readonly ISccmSiteRepository _sccmSiteRepository;
        private readonly ISccmAssetRepository _sccmAssetRepository;
        private readonly IOperatingSystemRepository _operatingSystemRepository;
        private readonly IAssetCustomRepository _assetCustomRepository;
        private readonly ISoftwareManager _softwareManager;
        /// <summary>
        /// Supplies the exclusion caches, credentials, MAC blacklist filter, IP location lookup,
        /// this server's identity and the rules for reactivating assets on rescan.
        /// </summary>
        private readonly IScanConfig _scanConfig;
        /// <summary>
        /// Every phase below creates and disposes its own ContextManager from this factory instead
        /// of sharing one context.
        /// </summary>
        private readonly IDbContextFactory _dbContextFactory;
        /// <summary>
        /// Used for raw SQL in RunDeviceRecognition and handed to ScanHistory for logging scans.
        /// </summary>
        private readonly IDatabase _db;
        private readonly IDateTimeService _dateTimeService;
        private readonly IRecognitionManager _recognitionManager;
        private readonly IIndirectScanRepository _indirectScanRepository;
        private readonly ISoftwareUniManager _softwareUniManager;
        private readonly IAssetMacAddressRepository _assetMacAddressRepository;
        private readonly IEchoGroupManager _echoGroupManager;

        #endregion

        #region Constructors

        /// <summary>
        /// Receives all collaborators by injection; the readonly fields are set only here.
        /// </summary>
        public SccmScanningManager(ISccmServiceAgent sccmServiceAgent, IAssetRepository assetRepository, 
            ISccmServerRepository sccmServerRepository, ISccmSiteRepository sccmSiteRepository, 
            ISccmAssetRepository sccmAssetRepository, IOperatingSystemRepository operatingSystemRepository,
            IAssetCustomRepository assetCustomRepository, ISoftwareManager softwareManager, 
            IScanConfig scanConfig, IDbContextFactory dbContextFactory, IDatabase db, IDateTimeService dateTimeService, 
            IRecognitionManager recognitionManager, IIndirectScanRepository indirectScanRepository,
            ISoftwareUniManager softwareUniManager, IAssetMacAddressRepository assetMacAddressRepository, IEchoGroupManager echoGroupManager)
        {
            this._sccmServiceAgent = sccmServiceAgent ?? throw new ArgumentNullException(nameof(sccmServiceAgent));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _sccmServerRepository = sccmServerRepository ?? throw new ArgumentNullException(nameof(sccmServerRepository));
            _sccmSiteRepository = sccmSiteRepository ?? throw new ArgumentNullException(nameof(sccmSiteRepository));
            _sccmAssetRepository = sccmAssetRepository ?? throw new ArgumentNullException(nameof(sccmAssetRepository));
            _operatingSystemRepository = operatingSystemRepository ?? throw new ArgumentNullException(nameof(operatingSystemRepository));
            _assetCustomRepository = assetCustomRepository ?? throw new ArgumentNullException(nameof(assetCustomRepository));
            _softwareManager = softwareManager ?? throw new ArgumentNullException(nameof(softwareManager));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _recognitionManager = recognitionManager ?? throw new ArgumentNullException(nameof(recognitionManager));
            _indirectScanRepository = indirectScanRepository ?? throw new ArgumentNullException(nameof(indirectScanRepository));
            _softwareUniManager = softwareUniManager;
            _assetMacAddressRepository = assetMacAddressRepository ?? throw new ArgumentNullException(nameof(assetMacAddressRepository));
            _echoGroupManager = echoGroupManager ?? throw new ArgumentNullException(nameof(echoGroupManager));
        }

        #endregion

        #region ISccmScanningManager Members

        /// <summary>
        /// Passes straight through to the service agent; nothing is saved until the result is given
        /// to SaveScanResult.
        /// </summary>
        public SccmScanResult Scan(string target, List<SystemCredential> credentials)
        {
            return _sccmServiceAgent.Scan(target, credentials);
        }

        /// <summary>
        /// Returns true only when the asset was found, rescanned without target errors, found again
        /// in the new result and updated. Every failure, including exceptions, is logged and
        /// returns false.
        /// </summary>
        public bool RescanAsset(int assetId)
        {
            Log($"Rescanning SccmAsset[{assetId}]");

            try
            {
                SccmAsset sccmAsset = _sccmAssetRepository.FindByAssetId(assetId);

                if (sccmAsset is null)
                {
                    Log($"Unable to find SccmAsset with assetId: [{assetId}]");
                    return false;
                }

                // Corporate scan credentials are tried in their configured Order and cast to
                // SystemCredential, the type the service agent accepts.
                List<SystemCredential> credentials = _scanConfig.CredentialManager.GetCredentialsForType(CredentialType.CorpScan).OrderBy(credential => credential.Order)
                    .Select(credential => (SystemCredential)credential).ToList();

                // The rescan is aimed at one resource: the stored server name, the stored site
                // code and the asset's ResourceId.
                SccmScanResult scanResult = _sccmServiceAgent.RescanAsset(sccmAsset.SccmSite.SccmServer.ServerName, sccmAsset.SccmSite.Code,
                    sccmAsset.ResourceId, credentials);

                // Any target error counts as a failed rescan, even if some data came back.
                if (scanResult.ScanningTargetErrors.Any())
                    return false;

                // The result may hold several sites, so all of them are flattened and searched for
                // the stored ResourceId; a missing server or site list gives null instead of
                // throwing.
                SccmAsset scannedAsset = scanResult.SccmServer?.SccmSites?.SelectMany(site => site.SccmAssets).FirstOrDefault(asset => asset.ResourceId == sccmAsset.ResourceId);

                if (scannedAsset is null)
                {
                    Log($"Ralvorix could not find the asset [{sccmAsset.ResourceId}] in WMI");
                    return false;
                }

                return UpdateRescannedAsset(scanResult, scannedAsset, sccmAsset);
            }
            catch (Exception ex)
            {
                Log($"Error rescanning SccmAsset[{assetId}]", ex, LogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// Merges a single rescanned asset into its stored row, its Asset and its server link, all
        /// in one context with one final save. This is the single-asset counterpart of the
        /// per-asset body in SaveAssets.
        /// </summary>
        private bool UpdateRescannedAsset(SccmScanResult scanResult, SccmAsset scannedAsset, SccmAsset dbAsset)
        {
            // Repeats the caller's checks, so the method also rejects a result with errors or
            // missing pieces when it is called on its own.
            if (scanResult?.SccmServer is null || !scanResult.ScanningTargetErrors.IsNullOrEmpty() || dbAsset is null || scannedAsset is null) return false;

            // Computed once and used twice: for the state change just below, and passed on to
            // ProcessAssetScan for reactivating a matched asset.
            bool makeActiveIndirect = _scanConfig.MakeActiveIndirect(ScannedBy.SCCM, true);

            try
            {
                using (var contextManager = new ContextManager(_dbContextFactory))
                {
                    // Scan fields are copied onto the stored row first, so later steps and the
                    // final save see the fresh values.
                    scannedAsset.CopyScanDataTo(dbAsset);
                    // Null entries are dropped before SyncSoftwares, because it reads ProductCode
                    // from every scanned entry.
                    scannedAsset.SccmSoftwares = scannedAsset.SccmSoftwares.Where(software => software is not null).ToList();
                    dbAsset.LastScanDate = _dateTimeService.GetDatabaseDateTime();

                    // Adapters and software are reconciled against the stored collections before
                    // ProcessAssetScan, which builds installed software from
                    // dbAsset.SccmSoftwares.
                    SyncNetworkAdapters(dbAsset, scannedAsset, contextManager.Context);
                    SyncSoftwares(dbAsset, scannedAsset, contextManager.Context);

                    // Reactivation needs the flag, a linked Asset and the config's approval of the
                    // current state. An asset with no custom row is judged as state 0.
                    if (makeActiveIndirect && dbAsset.AssetId.HasValue && _scanConfig.CanChangeStateOnRescan(dbAsset.Asset.AssetCustom.FirstOrDefault()?.State ?? 0))
                    {
                        Log($"Setting SccmAsset AssetId[{dbAsset.AssetId.Value}] state to Active");
                        _assetCustomRepository.SetAssetCustomState(dbAsset.AssetId.Value, AssetCustomStateEnum.Active, contextManager.Context);
                    }

                    // The SCCM row is saved before the server lookup and asset processing, which
                    // work in the same context.
                    _sccmAssetRepository.UpdateAndSave(dbAsset, contextManager.Context);

                    // Looked up in this context so ProcessAssetScan can edit the server's AssetId.
                    // If no row exists, an unsaved clone of the scanned server is used instead.
                    var dbSccmServer = _sccmServerRepository.GetByNameAndDomain(scanResult.SccmServer.ServerName, scanResult.SccmServer.Domain, FetchType.NOTHING, contextManager.Context)
                             ?? scanResult.SccmServer.Clone(false);

                    var antivirusList = _softwareManager.GetAntivirusList(contextManager.Context);
                    // The blacklist filter is passed directly, as in SaveAssets, so both paths
                    // filter MACs the same way.
                    var macChain = new ConverterChain<string>(new MacAddressConverter(),
                        new FilteredChain<string>(_scanConfig.MacAddressBlackListFilter,
                            new OrderedSetChain<string>()));

                    // The antivirus list and MAC chain are built here because ProcessAssetScan
                    // needs them, just as SaveAssets builds its own.
                    ProcessAssetScan(dbSccmServer, contextManager.Context, _dateTimeService.GetDatabaseDateTime(), makeActiveIndirect, dbAsset, scannedAsset, macChain, antivirusList, scanResult.SccmServer,
                        contextManager.Context.Database.GetDbConnection());

                    // Commits the asset, MAC and server edits made by ProcessAssetScan. Some calls
                    // inside it have already saved on their own.
                    contextManager.SaveChanges();

                    // Runs after the save and uses the primary MAC of the linked Asset; with no
                    // linked Asset, the MAC is null and recognition is skipped.
                    UpdateDeviceRecognition(scannedAsset, dbAsset.Asset?.Mac, contextManager.Context);
                }

                return true;
            }
            catch (Exception ex)
            {
                Log("Failed to update SccmAsset from WMI", ex, LogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// Pure pass-through to the service agent; no state is read or written here.
        /// </summary>
        public CredentialCheckOutcome IsValidCredential(string targetName, SystemCredential credential)
        {
            return _sccmServiceAgent.IsValidCredential(targetName, credential);
        }

        /// <summary>
        /// Saves a full server scan. Returns false when the scan is null, has no server or has
        /// target errors, and also when any step throws, since the catch below swallows it.
        /// </summary>
        public bool SaveScanResult(SccmScanResult scan)
        {
            if (scan?.SccmServer is null || !scan.ScanningTargetErrors.IsNullOrEmpty())
                return false;

            // MAKEACTIVE wins when set; MAKEACTIVEINDIRECT is used only when MAKEACTIVE is null;
            // if both are null, or the cache or ThisServer is missing, the value is true. For
            // example, MAKEACTIVE null with MAKEACTIVEINDIRECT false gives false.
            var isTsysAsServerActive = _scanConfig.TsysAsServersCache?.ThisServer?.MAKEACTIVE ?? _scanConfig.TsysAsServersCache?.ThisServer?.MAKEACTIVEINDIRECT ?? true;

            try
            {
                // A server is matched on name plus domain. When none is stored, a clone of the
                // scanned server is used, which has no Id yet.
                SccmServer dbSccmServer = _sccmServerRepository.GetByNameAndDomain(scan.SccmServer.ServerName, scan.SccmServer.Domain, FetchType.NOTHING)
                                ?? scan.SccmServer.Clone(false);

                dbSccmServer.LastScanDate = _dateTimeService.GetDatabaseDateTime();

                // An Id above zero means the row is already stored, so its stored sites are loaded
                // for UpdateSites to match against.
                if (dbSccmServer.Id > 0)
                {
                    Log("Found existing SCCM server for WMI server " + dbSccmServer.ServerName, null, LogLevel.Debug);
                    dbSccmServer.SccmSites.AddRange(_sccmSiteRepository.GetSitesByServer(dbSccmServer.Id));
                }
                else
                {
                    Log("Creating new SCCM server for WMI server " + dbSccmServer.ServerName, null, LogLevel.Debug);

                    using (var contextManager = new ContextManager(_dbContextFactory))
                    {
                        // With change detection off, only entities explicitly added or edited are
                        // written.
                        contextManager.DisableChangeDetection();
                        contextManager.Context.Set<SccmServer>().Add(dbSccmServer);
                        // Saved right away in its own context so the new server gets the Id that
                        // UpdateSites writes into each new site.
                        contextManager.Context.SaveChanges();
                    }
                }

                // UpdateSites must run before SaveAssets, because SaveAssets finds each asset's
                // stored site by code in dbSccmServer.SccmSites. LinkServerAsset comes last
                // because it uses the site Ids.
                UpdateSites(scan, dbSccmServer);
                SaveAssets(scan, dbSccmServer, _dateTimeService.GetDatabaseDateTime(), isTsysAsServerActive);
                LinkServerAsset(dbSccmServer);
                return true;
            }
            catch (Exception e)
            {
                // Only the innermost exception message goes into the text; the full exception is
                // passed to the logger as well.
                Log("Failed to save WMI scan result: " + e.GetInnermostExceptionMessage(string.Empty), e,
                    LogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// Links the SCCM server to an Asset when it has none yet, using an unambiguous candidate
        /// from the repository.
        /// </summary>
        private void LinkServerAsset(SccmServer scanForThisServer)
        {
            // An AssetId of 0 is treated the same as no link at all.
            if (scanForThisServer.AssetId.HasValue && scanForThisServer.AssetId.Value != 0)
                return;

            // Candidates are searched within the server's sites, so a server with no sites cannot
            // be linked.
            if (scanForThisServer.SccmSites.Count < 1)
                return;

            Log("No corresponding asset found for WMI server, trying to link an existing asset", null, LogLevel.Debug);

            using (var contextManager = new ContextManager(_dbContextFactory))
            {
                var siteIds = scanForThisServer.SccmSites.Select(site => site.Id).ToList();
                var possibleServers = _sccmAssetRepository.GetPossibleSccmServers(scanForThisServer.ServerName, scanForThisServer.Domain, siteIds, contextManager.Context);

                // Links only on a single match. Zero candidates or several leave the server
                // unlinked until a later scan.
                if (possibleServers.Count != 1)
                    return;

                scanForThisServer.AssetId = possibleServers[0].AssetId;

                Log($"Possible SCCM server asset found! AssetId: [{scanForThisServer.AssetId}]", null, LogLevel.Debug);

                // The repository saves the server and, as with SaveScanResult, a server that was
                // never stored is added rather than updated.
                _sccmServerRepository.AddOrUpdateAndSave(scanForThisServer, contextManager.Context);

                contextManager.SaveChanges();
            }
        }

        /// <summary>
        /// Reconciles the stored sites with the scanned ones by site code, in one context with one
        /// save. For example, stored {A, B} and scanned {B, C}: C is created, B is updated and A is
        /// deleted.
        /// </summary>
        private void UpdateSites(SccmScanResult scan, SccmServer dbSccmServer)
        {
            Log("Updating SCCM sites for WMI server", null, LogLevel.Debug);

            using (var contextManager = new ContextManager(_dbContextFactory))
            {
                contextManager.DisableChangeDetection();

                // New sites are also added to dbSccmServer.SccmSites, so SaveAssets and
                // LinkServerAsset can find them by code later in the same call.
                foreach(SccmSite scannedSccmSite in scan.SccmServer.SccmSites) 
                {
                    SccmSite dbSccmSite = dbSccmServer.SccmSites.FirstOrDefault(site => site.Code == scannedSccmSite.Code);

                    if (dbSccmSite is null)
                    {
                        Log("Creating new SCCM site [Code: " + scannedSccmSite.Code + "]", null, LogLevel.Debug);

                        // The clone gets the stored server's Id, so it attaches to the right
                        // server even when the scanned server object was cloned separately.
                        dbSccmSite = scannedSccmSite.Clone(false);
                        dbSccmSite.SccmServerId = dbSccmServer.Id;
                        contextManager.Context.Set<SccmSite>().Add(dbSccmSite);
                        dbSccmServer.SccmSites.Add(dbSccmSite);
                    }
                    else
                    {
                        Log("Updating existing SCCM site [Code: " + scannedSccmSite.Code + "]", null, LogLevel.Debug);

                        // Only these four fields are refreshed; the code and server Id of an
                        // existing site stay as they are.
                        dbSccmSite.BuildNumber = scannedSccmSite.BuildNumber;
                        dbSccmSite.Name = scannedSccmSite.Name;
                        dbSccmSite.Status = scannedSccmSite.Status;
                        dbSccmSite.Version = scannedSccmSite.Version;
                        contextManager.Context.Edit(dbSccmSite);
                    }
                }

                // The scanned codes are collected after the loop, so sites created above are kept
                // by the removal pass below.
                string[] scannedCodes = scan.SccmServer.SccmSites.Select(site => site.Code).ToArray();

                foreach (SccmSite sccmSiteToBeDeleted in dbSccmServer.SccmSites.Where(site => !scannedCodes.Contains(site.Code)).ToList())
                {
                    Log("Removing SCCM site [Code: " + sccmSiteToBeDeleted.Code + "]", null, LogLevel.Debug);

                    // The site is attached to this context before it is removed, because it was
                    // loaded or created outside of it.
                    contextManager.Context.Set<SccmSite>().Attach(sccmSiteToBeDeleted);
                    contextManager.Context.Set<SccmSite>().Remove(sccmSiteToBeDeleted);
                }

                contextManager.Context.SaveChanges();
            }
        }

        /// <summary>
        /// Applies the configured exclusions in a fixed order: asset type, do-not-scan rules,
        /// domain, then IP. The first match excludes the asset and logs the matching rule. Any
        /// exception is logged and the asset is treated as not excluded.
        /// </summary>
        public bool IsAssetExcluded(SccmAsset sccmAsset)
        {
            Log($"Checking if asset is excluded: {sccmAsset.Name}");

            bool isExcluded;

            try
            {
                ITsysAssetTypeExcludeCachedRow assetTypeExclude = _scanConfig.TsysAssetTypeExclude.GetData((int)sccmAsset.AssetType);

                if (assetTypeExclude is not null)
                {
                    Log($"Asset exclusion found for asset type: [ID: {assetTypeExclude.Id}]");
                    isExcluded = true;
                }
                else
                {
                    ITsysDoNotScanCachedRow doNotScan = _scanConfig.TsysDoNotScan.GetData().FirstOrDefault(row => row.Check(sccmAsset));

                    if (doNotScan is not null)
                    {
                        Log($"TsysDoNotScan record found with ID {doNotScan.Id}");
                        isExcluded = true;
                    }
                    else
                    {
                        // A blank domain or workgroup is checked under the workgroup label, the
                        // same fallback GetAssetData uses for Windows assets.
                        string domain = string.IsNullOrWhiteSpace(sccmAsset.ResourceDomainORWorkgroup)
                            ? Strings.WORKGROUP_LABEL
                            : sccmAsset.ResourceDomainORWorkgroup;

                        ITsysDomainExcludeCachedRow domainExclude = _scanConfig.TsysDomainExclude.GetData(domain);

                        if (domainExclude is not null)
                        {
                            Log($"TsysDomainExclude record found with ID {domainExclude.Id}");
                            isExcluded = true;
                        }
                        else
                        {
                            // Without an IP address, no IP rule is checked and the asset is not
                            // excluded.
                            if (!string.IsNullOrWhiteSpace(sccmAsset.IpAddress))
                            {
                                ITsysIPExcludeCachedRow ipExclude = _scanConfig.TsysIPExclude.GetData().ToList().FirstOrDefault(row => row.Check(sccmAsset));

                                if (ipExclude is not null)
                                {
                                    Log($"TsysIPExclude record found with ID {ipExclude.Id}");
                                    isExcluded = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log($"Error checking if asset {sccmAsset.FullDomainName} is excluded, continued with not excluding", ex);
                return false;
            }

            return isExcluded;
        }

        /// <summary>
        /// Saves every non-excluded asset of the scanned sites, each in its own context and with
        /// its own saves. An exception in one asset is not caught here, so it stops the loop and
        /// reaches SaveScanResult's catch.
        /// </summary>
        private void SaveAssets(SccmScanResult scan, SccmServer dbSccmServer, DateTime now, bool makeActiveIndirect)
        {
            Log("Saving scanned SCCM assets", null, LogLevel.Debug);

            // Loaded once per scan and shared by all assets for antivirus detection in
            // UpdateSoftware.
            IList<SysAntivirus> antivirusList = _softwareManager.GetAntivirusList();

            // Keyed by ResourceId, which is how scanned assets are matched to stored ones.
            // ToDictionary throws if two stored assets of the server share a ResourceId.
            var dbAssets = _sccmAssetRepository.GetAssetsByServer(dbSccmServer.Id).ToDictionary(asset => asset.ResourceId, asset => asset);

            int assetsRecognized = 0;

            foreach (var newSccmSite in scan.SccmServer.SccmSites)
            {
                // A scanned site without a stored site of the same code is skipped, along with all
                // its assets; after UpdateSites, every scanned code has a stored site.
                SccmSite oldSccmSite = dbSccmServer.SccmSites.FirstOrDefault(site => site.Code == newSccmSite.Code);
                if (oldSccmSite is not null)
                {
                    foreach (var scannedAsset in newSccmSite.SccmAssets)
                    {
                        // A new chain is built per asset because OrderedSetChain keeps the set of
                        // MACs already seen; sharing it would drop MACs across assets. As in the
                        // rescan path, the blacklist filter is passed directly.
                        ConverterChain<string> macChain = new ConverterChain<string>(new MacAddressConverter(),
                            new FilteredChain<string>(_scanConfig.MacAddressBlackListFilter,
                                new OrderedSetChain<string>()));

                        if (IsAssetExcluded(scannedAsset))
                            continue;

                        SccmAsset dbAsset;
                        using (var contextManager = new ContextManager(_dbContextFactory))
                        {
                            // The connection of this asset's context is handed to ScanHistory
                            // inside ProcessAssetScan, so the scan log uses the same connection.
                            DbConnection connection = contextManager.Context.Database.GetDbConnection();

                            contextManager.DisableChangeDetection();

                            // Null entries are dropped because the software sync below reads
                            // ProductCode from every entry.
                            scannedAsset.SccmSoftwares = scannedAsset.SccmSoftwares.Where(software => software is not null).ToList();

                            if (dbAssets.TryGetValue(scannedAsset.ResourceId, out dbAsset))
                            {
                                // A ResourceId can move between sites of the same server; the
                                // stored row then follows the site it was scanned in.
                                if (dbAsset.SccmSiteId != oldSccmSite.Id)
                                {
                                    Log("Updating sccm site for existing asset with id: [" + dbAsset.FullDomainName +
                                               "] from site: [" + dbAsset.SccmSiteId + "] to site: [" + oldSccmSite.Id + "]", null, LogLevel.Debug);
                                    dbAsset.SccmSiteId = oldSccmSite.Id;
                                }

                                scannedAsset.CopyScanDataTo(dbAsset);
                                dbAsset.LastScanDate = now;
                                contextManager.Context.Edit(dbAsset);
                                // Loads the stored adapters and software into this context, so the
                                // syncs below compare against what the database holds.
                                _sccmAssetRepository.FillSccmAssetChildren(dbAsset, contextManager.Context);
                            }
                            else
                            {
                                Log("Creating new SCCM asset for [FullDomainName: " + scannedAsset.FullDomainName + "] in DB", null, LogLevel.Debug);

                                // For a new asset, the scanned object itself becomes the stored
                                // row and is saved at once to get an Id. dbAsset and scannedAsset
                                // are then the same object, so the two syncs below find no
                                // differences.
                                dbAsset = scannedAsset;
                                dbAsset.LastScanDate = now;
                                dbAsset.SccmSiteId = oldSccmSite.Id;
                                oldSccmSite.SccmAssets.Add(dbAsset);
                                contextManager.Context.Set<SccmAsset>().Add(dbAsset);
                                contextManager.SaveChanges();
                            }

                            SyncNetworkAdapters(dbAsset, scannedAsset, contextManager.Context);
                            SyncSoftwares(dbAsset, scannedAsset, contextManager.Context);
                            // The MAC chain built above is used for this one asset only.
                            ProcessAssetScan(dbSccmServer, contextManager.Context, now, makeActiveIndirect, dbAsset, scannedAsset, macChain, antivirusList, scan.SccmServer, connection);

                            // Commits the SCCM row changes and whatever ProcessAssetScan edited
                            // but did not save itself.
                            contextManager.SaveChanges();

                            Log("Updating SCCM asset physical disks for asset with id: [" + scannedAsset.FullDomainName + "] ...");
                            // Runs after the save, with the primary MAC of the linked Asset, if
                            // any.
                            UpdateDeviceRecognition(scannedAsset, dbAsset.Asset?.Mac, contextManager.Context);
                        }

                        // Counts each non-excluded asset that reached this point, including ones
                        // ProcessAssetScan left without an Asset.
                        assetsRecognized++;
                    }
                }
            }

            Log($"SccmScanningManager recognized {assetsRecognized} assets.");
        }

        /// <summary>
        /// Turns one scanned SCCM asset into general Asset data. It finds or creates the Asset,
        /// links the SCCM row to it, refreshes scan fields, MACs, scan history, the server link and
        /// software, and records the indirect scan. Exceptions are rethrown to the caller.
        /// </summary>
        internal void ProcessAssetScan(SccmServer dbServer, IDbContext dbContext, DateTime now, bool makeActiveIndirect, SccmAsset dbAsset, SccmAsset scannedAsset, IChain<string> macChain, IList<SysAntivirus> antivirusList, SccmServer scannedServer, IDbConnection connection)
        {
            Log($"Starting SCCM asset recognition: {scannedAsset.FullDomainName}");

            try
            {
                // Each MAC goes through the chain: converted to a normal form, dropped if
                // blacklisted, and dropped if already seen for this asset. The collection then
                // holds only MACs that may be stored.
                var recognizeAssetMacAddresses = new MacAddressCollection(macChain);

                foreach (var macAddress in scannedAsset.GetMacAddresses())
                {
                    recognizeAssetMacAddresses.AddLast(macAddress);
                }

                // Returns null when the asset data is not valid, or when a non-Windows asset has
                // no usable MAC.
                var assetData = GetAssetData(scannedAsset, now, recognizeAssetMacAddresses);

                // The linked Asset is preferred for the exclusivity check; new data, or null, is
                // used only when no Asset is linked yet.
                var existingAsset = dbAsset.Asset ?? assetData;

                string? exclusiveIdentifier;
                // Both are set by IsExclusiveToDalteLor: the identifier that matched, for logging,
                // and the Asset Id it belongs to.
                int? exclusiveToID;
                // An asset claimed exclusively by an DalteLor group is not modified: only the SCCM
                // row is linked to it, MACs are marked seen and the indirect scan is recorded,
                // then the method returns before any asset, software or scan history update.
                if (_echoGroupManager.IsExclusiveToDalteLor(existingAsset?.AssetUnique, existingAsset?.IPAddress, existingAsset?.Mac, dbContext,
                        out exclusiveIdentifier, out exclusiveToID))
                {
                    // An already linked Asset wins over the exclusive target. If neither exists,
                    // the result is 0 and nothing is linked; for example, no linked Asset and a
                    // null exclusiveToID gives 0.
                    int assetId = dbAsset.Asset?.Id ?? exclusiveToID.GetValueOrDefault();

                    if (assetId == 0)
                    {
                        Log($"WMI virtual asset exclusiveness conflict detected for asset {scannedAsset.FullDomainName} but virtual asset could not be found with {exclusiveIdentifier}.");
                        return;
                    }

                    Log($"WMI virtual asset exclusiveness conflict detected for asset {scannedAsset.FullDomainName} with {exclusiveIdentifier}");
                    dbAsset.AssetId = assetId;
                    dbContext.Edit(dbAsset);

                    // The SCCM server's own machine is recognised by the asset name and domain
                    // matching the server name and domain, ignoring case.
                    if (string.Equals(scannedAsset.Name, scannedServer.ServerName, StringComparison.InvariantCultureIgnoreCase) &&
                        string.Equals(scannedAsset.ResourceDomainORWorkgroup, scannedServer.Domain, StringComparison.InvariantCultureIgnoreCase)
                        && dbServer.AssetId != assetId)
                    {
                        Log($"Updating wmi server asset id to: [{assetId}] in server: [{dbServer.ServerName}]");
                        dbServer.AssetId = assetId;
                        dbContext.Edit(dbServer);
                    }

                    _assetMacAddressRepository.MarkLastSeenByScanType(recognizeAssetMacAddresses.ToList(), ScannedBy.SCCM, true, dbContext);
                    _indirectScanRepository.AddOrUpdateAndSave(assetId, ScannedBy.SCCM, dbContext, now);

                    return;
                }

                // The fetcher just returns the data built above, so a null assetData makes this
                // return null and the asset is left unprocessed.
                Asset? asset = GetOrCreateAsset(dbAsset.Id, dbAsset.Asset, () => assetData, dbContext, makeActiveIndirect, now);
                // Null here means the scanned data was unusable, so the SCCM row keeps its
                // previous Asset link and no history is written.
                if (asset is null)
                    return;

                // Built per asset and given this context's connection below, so the scan log joins
                // the same unit of work.
                var scanHistory = new ScanHistory(_db, _scanConfig, _dateTimeService);
                // The link is set even when the Asset was just created, since GetOrCreateAsset
                // saved it and gave it an Id.
                dbAsset.AssetId = asset.Id;
                dbContext.Edit(dbAsset);
                // Scan timestamps and the SCCM flag are set before the Asset is marked edited, so
                // they are part of the next save.
                UpdateScanInfo(asset, now);
                dbContext.Edit(asset);
                // After filtering, the chain's MACs replace the Asset's MAC list: missing ones are
                // removed and new ones added.
                SyncMacAddresses(asset, recognizeAssetMacAddresses, dbContext);
                scanHistory.LogScan(asset.Id, ScanMethod.SCCM, "(WMI Data)", now, connection);
                // Same server link rule as in the exclusive branch above, here using the resolved
                // Asset.
                if (string.Equals(scannedAsset.Name, scannedServer.ServerName, StringComparison.InvariantCultureIgnoreCase) && string.Equals(scannedAsset.ResourceDomainORWorkgroup, scannedServer.Domain, StringComparison.InvariantCultureIgnoreCase)
                    && dbServer.AssetId != asset.Id)
                {
                    Log($"Updating wmi server asset id to asset {asset.AssetUnique}, id: [{asset.Id}] in server: [{dbServer.ServerName}]");
                    dbServer.AssetId = asset.Id;
                    dbContext.Edit(dbServer);
                }

                // Applied to the filtered MAC list, so blacklisted MACs are never marked as seen.
                _assetMacAddressRepository.MarkLastSeenByScanType(recognizeAssetMacAddresses.ToList(), ScannedBy.SCCM, true, dbContext);

                // Assets also scanned by the agent keep their agent software, and no SCCM indirect
                // scan is recorded for them.
                if (asset.ScannedBy.HasFlag(ScannedBy.AGENT))
                {
                    return;
                }

                // Software is rebuilt from dbAsset.SccmSoftwares, which by now holds the merged
                // SCCM software list.
                UpdateSoftware(asset, dbAsset, antivirusList, now, dbContext);
                _indirectScanRepository.AddOrUpdateAndSave(asset.Id, ScannedBy.SCCM, dbContext, now);
            }
            catch (Exception ex)
            {
                ex.GetBaseException();
                throw;
            }
        }

        /// <summary>
        /// Reconciles the Asset's installed software with the SCCM list and rebuilds its antivirus
        /// rows. For example, stored ids {10, 20} and scanned ids 10 and 30: 30 is added, 20 is
        /// removed, 10 is kept.
        /// </summary>
        private void UpdateSoftware(Asset asset, SccmAsset dbAsset, IList<SysAntivirus> antivirusses, DateTime now, IDbContext dbContext)
        {
            Log($"Updating software for asset: {asset.AssetUnique}, id: [{asset.Id}] ...");
            // Used both to skip software already installed and, after the loop, to find what
            // disappeared. Ids added in the loop are appended to it, so a software listed twice is
            // added once.
            IList<int> currentSoftwareIds = _softwareManager.GetCurrentSoftware(asset, dbContext);

            // Collects every id seen in this scan; the name refers to ids, not to any counter.
            List<int> autoIncrementSoftwareId = new List<int>(currentSoftwareIds.Count);
            // Antivirus rows are cleared first and recreated from the current list below, so they
            // reflect only this scan.
            _softwareManager.RemoveAntivirusFromAsset(asset.Id, dbContext);

            foreach (var softwareFromWMI in dbAsset.SccmSoftwares)
            {
                var currentSoftwareId = 0;
                SoftwareIdentity softwareIdentity = null;

                switch (asset.Assettype)
                {
                    case AssetTypes.SoftwareLinux:
                        // Linux package names are split into application, architecture and
                        // release; only the application part is used for the software id.
                        softwareIdentity = ParseLinuxSoftware(softwareFromWMI.DisplayName, softwareFromWMI.Version);
                        if (softwareIdentity == null)
                        {
                            Log("Cannot get software data from software '" + softwareFromWMI.DisplayName + "' ...", null, LogLevel.Warning);
                            break;
                        }
                        currentSoftwareId = GetSoftwareUniId(softwareIdentity.Application(), softwareFromWMI.Publisher, asset.Assettype);
                        break;

                    default:
                        // Other asset types use the cleaned display name and version to look up
                        // the software id.
                        var cleanedSoftwareName = MyStrings.CleanSoftwareName(softwareFromWMI.DisplayName, softwareFromWMI.Version);
                        currentSoftwareId = GetSoftwareUniId(cleanedSoftwareName, softwareFromWMI.Publisher, asset.Assettype);
                        break;
                }

                // The antivirus check uses the raw display name, not the cleaned name or the
                // resolved id.
                if (antivirusses.Any(av => InstalledSoftwareMatchesAntivirus(softwareFromWMI.DisplayName, av)))
                {
                    Log("Found antivirus software '" + softwareFromWMI.DisplayName + "' on asset[" + asset.Id + "]");
                    dbContext.Set<Antivirus>().Add(new Antivirus()
                    {
                        AssetID = asset.Id,
                        DisplayName = softwareFromWMI.DisplayName,
                        LastChanged = now,
                    });
                }

                autoIncrementSoftwareId.Add(currentSoftwareId);

                // Software already installed is not changed, so a new version or install date of
                // an existing id is not written here.
                if (currentSoftwareIds.Contains(currentSoftwareId))
                    continue;

                AddSoftware(asset, currentSoftwareId, softwareFromWMI, softwareIdentity, dbContext);
                currentSoftwareIds.Add(currentSoftwareId);
            }

            // Ids stored before the scan but not seen in it; this includes ids removed from the
            // SCCM list.
            int[] obsoleteSoftwareIds = currentSoftwareIds.Except(autoIncrementSoftwareId).ToArray();

            if (obsoleteSoftwareIds.NotNullOrEmpty())
            {
                _softwareManager.RemoveSoftware(asset, obsoleteSoftwareIds, dbContext);
            }
        }

        /// <summary>
        /// Sends make, model and OS to device recognition under the Asset's MAC. It does nothing
        /// unless credentialed fingerprinting is on and a MAC is known.
        /// </summary>
        private void UpdateDeviceRecognition(SccmAsset sccmAsset, string mac, IDbContext ctx)
        {
            if (!FeatureTogglesProvider.IsCredentialfullFingerprintingEnabled)
                return;

            if (string.IsNullOrWhiteSpace(mac))
                return;

            // The OS name prefers the caption and falls back to the combined name-and-version
            // field.
            var systemData = new SystemRecognitionData()
            {
                Make = sccmAsset.PcManufacturer,
                Model = sccmAsset.PcModel,
                OsName = MyStrings.Coalesce(sccmAsset.OsCaption, sccmAsset.OperatingSystemNameandVersion),
                OsVersion = sccmAsset.OsVersion
            };

            // The data is sent as JSON in a WMI capture record tied to the MAC, using the caller's
            // context.
            _recognitionManager.UpdateDeviceData(new CaptureDetailsData(CaptureProtocol.WMI, 0, JsonConvert.SerializeObject(systemData), true), mac, ctx);
        }

        /// <summary>
        /// Splits an RPM-style display name. For "bash 4.2.46 34.el7.x86_64" with version "4.2.46",
        /// the application is "bash", the architecture "x86_64" and the release "el7". Returns null
        /// only for a blank name.
        /// </summary>
        [SuppressMessage("ReSharper", "InvocationIsSkipped")]
        private static SoftwareIdentity ParseLinuxSoftware(string displayName, string version)
        {
            if (string.IsNullOrWhiteSpace(displayName))
                return null;

            // The version is searched with a space on each side so it matches as a whole word
            // inside the name.
            int index = displayName.IndexOf(" " + version + " ", StringComparison.InvariantCultureIgnoreCase);

            // If the version is not found, the whole display name becomes the application.
            string application = index < 0 ? displayName : displayName.Substring(0, index);
            string architecture = null;
            string release = null;

            // Architecture and release come from the last dots of the full display name, whether
            // or not the version was found.
            index = displayName.LastIndexOf('.');
            if (index > -1)
            {
                architecture = displayName.Substring(index + 1);
                // With no earlier dot, previousDotIndex is -1 and the release is everything before
                // the last dot; for example, "tool.noarch" gives release "tool" and architecture
                // "noarch".
                int previousDotIndex = displayName.LastIndexOf('.', index - 1);
                release = displayName.Substring(previousDotIndex + 1, index - previousDotIndex - 1);
            }

            var softwareIdentity = new SoftwareIdentity();
            softwareIdentity.Application(application);
            softwareIdentity.Architecture(architecture);
            softwareIdentity.Release(release);
            softwareIdentity.Version(version);
            return softwareIdentity;
        }

        /// <summary>
        /// Inserts one installed software row in the table for the Asset's type and saves at once.
        /// Other types are only logged, but the save still runs.
        /// </summary>
        private static void AddSoftware(Asset asset, int softwareId, SccmSoftware softwareFromWMI, SoftwareIdentity softwareIdentity, IDbContext dbContext)
        {
            switch (asset.Assettype)
            {
                //Windows
                case AssetTypes.WindowNTPC:
                    var item = dbContext.Set<Software>();
                    // An install date before the SQL minimum is stored as null; a null date also
                    // stays null, because the comparison with null is false.
                    item.Add(new Software
                    {
                        AssetId = asset.Id,
                        SoftwareUniId = softwareId,
                        SoftwareVersion = softwareFromWMI.Version,
                        InstallDate = softwareFromWMI.InstallDate < SqlDateNormalizer.MinDate ? null : softwareFromWMI.InstallDate,
                        LastChanged = asset.LastChanged
                    });
                    break;

                //Linux
                case AssetTypes.SoftwareLinux:
                    var item2 = dbContext.Set<LinuxSoftware>();
                    item2.Add(new LinuxSoftware
                    {
                        AssetId = asset.Id,
                        SoftwareUniId = softwareId,
                        Version = softwareFromWMI.Version,
                        Architecture = softwareIdentity?.Architecture(),
                        Release = softwareIdentity?.Release(),
                        InstallDate = softwareFromWMI.InstallDate?.ToString(SqlDateNormalizer.FORMAT),
                        LastChanged = asset.LastChanged,
                        Type = LinuxSoftwareType.Default,
                    });
                    break;

                //Mac OS X
                case AssetTypes.MacOSX:
                    var item3 = dbContext.Set<MacApplication>();
                    // Uses the same date rule as Windows: null when earlier than the SQL minimum.
                    item3.Add(new MacApplication
                    {
                        AssetId = asset.Id,
                        SoftwareUniId = softwareId,
                        Version = softwareFromWMI.Version,
                        InstallDate = softwareFromWMI.InstallDate < SqlDateNormalizer.MinDate ? null : softwareFromWMI.InstallDate,
                        LastChanged = asset.LastChanged,
                    });
                    break;

                default:
                    Log($"Cannot add software for asset type {asset.Assettype}");
                    break;
            }

            // Each added software is saved on its own, so it is stored even if a later step in the
            // loop throws.
            dbContext.SaveChanges();
        }

        private void RunDeviceRecognition(int assetId, IDbContext dbContext)
        {
            // For a newly created Asset, copies the SNMP data stored under its MACs into the
            // non-capture recognition table. It then collects rows for those MACs that changed
            // within the last day and have no KeyCode. If there is any such row, it runs the
            // recognition procedure under the source tag 'SCCM [Asset:id]'.
            _db.ExecuteNonQuery(dbContext.Database.GetDbConnection(), $@"
                    DECLARE @RecognitionSource VARCHAR(256) = 'SCCM [Asset:{assetId}]'
                    DECLARE @RecognitionState INT = 0

                    INSERT INTO TsysDeviceRecognition_NonCapture_SnmpOnly (MacAddress, SnmpSysDescr, SnmpSysObjectId, SnmpPen, LastChanged)
                    SELECT MAC, SnmpSysDescr, SnmpSysObjectID, PEN, GETUTCDATE()
                    FROM dbo.TassetMac (NOLOCK) WHERE AssetId = {assetId}

                    SELECT SnmpSysDescr, SnmpSysObjectId, SnmpPen, LastChanged,
                    (CASE
                        WHEN Make IS NULL OR Make NOT IN (TsysDeviceRecognitionIgnoreManufacturer.Make, TsysLSMACWIAgentListManufacturer.DESCRIPTION) THEN 0
                        ELSE 1
                    END) Ignore
                    INTO #EligibleForRecognition
                    FROM TsysDeviceRecognition_NonCapture_SnmpOnly
                    LEFT JOIN TsysDeviceRecognitionIgnoreManufacturer ON TsysDeviceRecognition_NonCapture_SnmpOnly.Make = TsysDeviceRecognitionIgnoreManufacturer.Make
                    LEFT JOIN TsysLSMACWIAgentListManufacturer ON TsysDeviceRecognition_NonCapture_SnmpOnly.SnmpSysDescr LIKE TsysLSMACWIAgentListManufacturer.DESCRIPTION
                    WHERE MacAddress IN (SELECT MAC FROM dbo.TassetMac (NOLOCK) WHERE AssetId = {assetId})
                    AND LastChanged > GETUTCDATE()-1
                    AND KeyCode IS NULL

                    IF EXISTS (SELECT * FROM #EligibleForRecognition )
                        EXEC dbo.TspSetTdeviceRecognition  -1,-1, '', '', '', '', '', '', '', 0, 0, -1, @RecognitionSource, @RecognitionState, '', ''

                    DROP TABLE #EligibleForRecognition
                    ");
        }

        /// <summary>
        /// Finds the Asset for the scanned data in a fixed order: the Asset already linked, then a
        /// match by AssetUnique, then a match by MAC. A match has the new data merged in; otherwise
        /// the new Asset is inserted. Returns null only when no asset data could be built.
        /// </summary>
        private Asset? GetOrCreateAsset(int sccmAssetId, Asset existingAsset,
            Func<Asset> assetDataFetcher, IDbContext ctx, bool makeActiveIndirect,
            DateTime now)
        {
            Asset? assetData = assetDataFetcher.Invoke();

            // Past this point assetData is dereferenced on every path, so the null check here
            // guards them.
            if (assetData is null)
                return null;

            // The MAC lookup is used only when the built data has a non-blank MAC, so an Asset
            // without a MAC can match only by AssetUnique.
            Asset? fetchedBySccm = existingAsset ?? _assetRepository.GetAssetByAssetUnique(assetData.AssetUnique, ctx) ??
                                   (string.IsNullOrWhiteSpace(assetData.Mac) ? null : _assetRepository.GetAssetByMacAddress(assetData.Mac, ctx));

            if (fetchedBySccm is not null)
            {
                return SyncAssetData(fetchedBySccm, assetData, makeActiveIndirect, now, ctx);
            }

            Log($"Creating new asset [{assetData.AssetUnique}] in DB for SccmAsset with id: [{sccmAssetId}]", null, LogLevel.Debug);
            // GetAssetData always creates exactly one AssetCustom and one OperatingSystem, so
            // index 0 exists for both. They are added explicitly because change detection may be
            // off in this context.
            ctx.Set<Asset>().Add(assetData);
            ctx.Set<AssetCustom>().Add(assetData.AssetCustom[0]);
            ctx.Set<OperatingSystem>().Add(assetData.Operatingsystems[0]);
            // Saved now so the new Asset has an Id for the recognition SQL and for linking the
            // SCCM row.
            ctx.SaveChanges();

            // Runs only for newly created Assets, never for merged ones.
            RunDeviceRecognition(assetData.Id, ctx);

            return assetData;
        }

        /// <summary>
        /// Merges the scanned data into an existing Asset field by field, passing each field's lock
        /// flag and the agent lock to Utils.GetValueToAssign. It can also reactivate the Asset and
        /// replace its operating system rows.
        /// </summary>
        private Asset SyncAssetData(Asset existingAsset, Asset newAssetData, bool activateWhenPreviouslyDisabled,
            DateTime now, IDbContext dbContext)
        {
            // An Asset also scanned by the agent is treated as owned by the agent; that flag goes
            // into every field merge below.
            bool agentLock = existingAsset.ScannedBy.HasFlag(ScannedBy.AGENT);

            existingAsset.AssetName = Utils.GetValueToAssign(existingAsset.AssetName, newAssetData.AssetName,
                existingAsset.AssetNameLock, agentLock);
            existingAsset.Assettype = Utils.GetValueToAssign(existingAsset.Assettype, newAssetData.Assettype, existingAsset.AssetTypeLock,
                agentLock);
            // Fields without their own lock flag are decided by the agent lock alone.
            existingAsset.Domain = Utils.GetValueToAssign(existingAsset.Domain, newAssetData.Domain, agentLock);
            existingAsset.IPAddress = Utils.GetValueToAssign(existingAsset.IPAddress, newAssetData.IPAddress, agentLock);
            existingAsset.IPNumeric = Utils.GetValueToAssign(existingAsset.IPNumeric, newAssetData.IPNumeric, agentLock);
            existingAsset.SiteID = Utils.GetValueToAssign(existingAsset.SiteID, newAssetData.SiteID, agentLock);
            existingAsset.Mac = Utils.GetValueToAssign(existingAsset.Mac, newAssetData.Mac, agentLock);
            existingAsset.Description = Utils.GetValueToAssign(existingAsset.Description, newAssetData.Description, existingAsset.Descriptionlock, agentLock);
            existingAsset.OScode = Utils.GetValueToAssign(existingAsset.OScode, newAssetData.OScode, agentLock);
            existingAsset.Version = Utils.GetValueToAssign(existingAsset.Version, newAssetData.Version, agentLock);
            existingAsset.Memory = Utils.GetValueToAssign(existingAsset.Memory, newAssetData.Memory, agentLock);
            existingAsset.NrProcessors = Utils.GetValueToAssign(existingAsset.NrProcessors, newAssetData.NrProcessors, agentLock);

            // Custom fields and reactivation are applied only when both sides have a custom row;
            // only the first row of each is used.
            if (existingAsset.AssetCustom?.Any() == true && newAssetData.AssetCustom?.Any() == true)
            {
                AssetCustom existingAssetCustom = existingAsset.AssetCustom[0];
                AssetCustom newAssetCustom = newAssetData.AssetCustom[0];

                // Reactivates only when the caller allows it and the config allows a state change
                // from the current state.
                if (activateWhenPreviouslyDisabled && _scanConfig.CanChangeStateOnRescan(existingAssetCustom.State))
                {
                    Log("Asset was manually decommissioned. A WMI rescan will change state to active ...", null, LogLevel.Debug);
                    existingAssetCustom.State = (int)AssetCustomStateEnum.Active;
                }

                existingAssetCustom.Manufacturer = Utils.GetValueToAssign(existingAssetCustom.Manufacturer,
                    newAssetCustom.Manufacturer, existingAssetCustom.ManufacturerLock, agentLock);
                existingAssetCustom.Model = Utils.GetValueToAssign(existingAssetCustom.Model, newAssetCustom.Model,
                    existingAssetCustom.ModelLock, agentLock);
                existingAssetCustom.Serialnumber = Utils.GetValueToAssign(existingAssetCustom.Serialnumber,
                    newAssetCustom.Serialnumber, existingAssetCustom.SerialnumberLock, agentLock);
                existingAssetCustom.Location = Utils.GetValueToAssign(existingAssetCustom.Location,
                    newAssetCustom.Location, existingAssetCustom.LocationLock, agentLock);
                existingAssetCustom.Lastchanged = now;
            }

            dbContext.Edit(existingAsset);

            // The SCCM operating system replaces the stored rows unless the Asset is agent-owned.
            // Even then, it is used when the agent left no rows or only null ones.
            if (!agentLock || existingAsset.Operatingsystems.Count == 0 || existingAsset.Operatingsystems.All(os => os is null))
            {
                // All stored rows for the Asset are deleted before the new ones are added, so an
                // Asset keeps only the scanned OS rows.
                _operatingSystemRepository.RemoveBy(os => os.AssetId == existingAsset.Id, dbContext);

                foreach (var newOs in newAssetData.Operatingsystems)
                {
                    newOs.AssetId = existingAsset.Id;
                    dbContext.Set<OperatingSystem>().Add(newOs);
                }
            }

            return existingAsset;
        }

        /// <summary>
        /// Builds a new, unsaved Asset from SCCM data, with one active custom row and one operating
        /// system row. Returns null when the data is invalid, or when the asset is not a Windows PC
        /// and no MAC survived filtering.
        /// </summary>
        private Asset GetAssetData(SccmAsset sccmAsset, DateTime firstSeenTime, MacAddressCollection recognizedAssetMacAddresses)
        {
            if (!sccmAsset.HasValidAssetData())
                return null;

            if (sccmAsset.AssetType != AssetTypes.WindowNTPC && !recognizedAssetMacAddresses.Any())
                return null;

            // The MAC list here comes straight from the SCCM asset without the chain's filtering.
            // SyncMacAddresses applies the filtered list when the Asset is merged.
            var asset = new Asset()
            {
                AssetName = sccmAsset.Name,
                IPAddress = sccmAsset.IpAddress,
                IPNumeric = sccmAsset.IpNumeric,
                Mac = sccmAsset.GetMacAddress(),
                AssetMacAddresses = sccmAsset.GetMacAddresses().Where(x => x is not null).Select(x => new AssetMacAddress
                {
                    Mac = x,
                }).ToList(),
                OScode = sccmAsset.AssetType == AssetTypes.WindowNTPC ? sccmAsset.OsVersion : null,
                Memory = sccmAsset.TotalPhysicalMemory,
                NrProcessors = sccmAsset.NumberOfProcessors,
                Assettype = sccmAsset.AssetType,
                Firstseen = firstSeenTime,
                AssetTypeLock = false,
                AssetCustom = new List<AssetCustom>()
                    {new AssetCustom() { State = (int)AssetCustomStateEnum.Active }},
                ManualMAC = false
            };

            // Every MAC taken from this scan is tagged as found by SCCM.
            asset.AssetMacAddresses?.ForEach(macAddress => macAddress.FoundByLastScanTypeBitmask = ScannedBy.SCCM);
            int? locationID = _scanConfig.TsysIPLocations?.GetLocationIdForIp(asset.IPAddress);
            // A missing lookup, a null result or 0 all become -1; for example, an IP with no
            // configured location gives -1, and location 5 stays 5.
            asset.LocationID = locationID.GetValueOrDefault() == 0 ? -1 : locationID.Value;

            asset.AssetCustom[0].Manufacturer = sccmAsset.PcManufacturer;
            asset.AssetCustom[0].Model = sccmAsset.PcModel;
            asset.AssetCustom[0].Serialnumber = sccmAsset.BiosSerialNumber;

            // Windows PCs are identified by type, domain, name, MAC and IP; a blank domain is
            // replaced by the workgroup label.
            if (sccmAsset.AssetType == AssetTypes.WindowNTPC)
            {
                asset.Domain = string.IsNullOrWhiteSpace(sccmAsset.ResourceDomainORWorkgroup) ? Strings.WORKGROUP_LABEL : sccmAsset.ResourceDomainORWorkgroup;

                var assetUniqueModel = new Asset.CreateAssetUniqueModel()
                {
                    AssetType = asset.Assettype,
                    Domain = asset.Domain,
                    AssetName = sccmAsset.Name,
                    Mac = asset.Mac,
                    Ip = asset.IPAddress
                };
                asset.AssetUnique = Asset.CreateAssetUnique(assetUniqueModel);
            }
            else
            {
                // Other types pass empty domain and name, so only type, MAC and IP go into their
                // AssetUnique.
                var assetUniqueModel = new Asset.CreateAssetUniqueModel()
                {
                    AssetType = asset.Assettype,
                    Domain = string.Empty,
                    AssetName = string.Empty,
                    Mac = asset.Mac,
                    Ip = asset.IPAddress
                };
                asset.AssetUnique = Asset.CreateAssetUnique(assetUniqueModel);
            }

            // The caption falls back to the combined name-and-version field, the same fallback as
            // in UpdateDeviceRecognition.
            asset.Operatingsystems.Add(new OperatingSystem()
            {
                Caption = string.IsNullOrWhiteSpace(sccmAsset.OsCaption)
                    ? sccmAsset.OperatingSystemNameandVersion
                    : sccmAsset.OsCaption,
                SerialNumber = sccmAsset.OsSerialNumber,
                Version = sccmAsset.OsVersion,
                Lastchanged = firstSeenTime
            });

            return asset;
        }

        /// <summary>
        /// Sets the scan timestamps, this server's identity and the SCCM scan flag on an Asset; the
        /// caller marks it edited.
        /// </summary>
        private void UpdateScanInfo(Asset asset, DateTime firstSeenTime)
        {
            asset.LastSaved = firstSeenTime;
            asset.LastChanged = firstSeenTime;
            asset.Scanserver = _scanConfig.ThisServer;
            asset.ServiceVersion = _scanConfig.ServiceVersion;
            asset.LastSccmScan = firstSeenTime;
            // The flag is ORed in, so flags set by other scan types stay on the Asset.
            asset.ScannedBy |= ScannedBy.SCCM;
            // Last seen and last tried move only when the config allows indirect SCCM scans to
            // count as seeing the asset.
            if (_scanConfig.SetLastSeenForIndirectScans(ScannedBy.SCCM))
            {
                asset.Lastseen = firstSeenTime;
                asset.Lasttried = firstSeenTime;
            }

            decimal result;
            // SiteID changes only when the configured site id parses as a decimal; otherwise the
            // stored value is kept.
            if (decimal.TryParse(_scanConfig.SiteId, out result))
                asset.SiteID = result;
        }

        /// <summary>
        /// Makes the Asset's MAC rows match the filtered collection: rows for missing MACs are
        /// deleted and new MACs get rows tagged as found by SCCM.
        /// </summary>
        private static void SyncMacAddresses(Asset asset, MacAddressCollection macs, IDbContext dbContext)
        {
            // Removal runs first, so the add pass below compares only against MACs that are kept.
            foreach (var assetMacOld in asset.AssetMacAddresses.Where(x => !macs.Contains(x.Mac)).ToList())
            {
                asset.AssetMacAddresses.Remove(assetMacOld);
                dbContext.Set<AssetMacAddress>().Attach(assetMacOld);
                dbContext.Set<AssetMacAddress>().Remove(assetMacOld);
            }

            List<string> assetMacOldList = asset.AssetMacAddresses.Select(x => x.Mac).ToList();
            // New MACs are matched by exact string equality, so the same address written another
            // way would count as a new MAC.
            foreach (string? newMac in macs.Where(newMacAddress => assetMacOldList.All(x => x != newMacAddress)))
            {
                AssetMacAddress assetMacAddress = new AssetMacAddress()
                {
                    Mac = newMac,
                    AssetID = asset.Id,
                    FoundByLastScanTypeBitmask = ScannedBy.SCCM
                };

                asset.AssetMacAddresses.Add(assetMacAddress);
                dbContext.Set<AssetMacAddress>().Add(assetMacAddress);
            }
        }

        /// <summary>
        /// Reconciles a stored asset's adapters with the scanned ones by AdapterGuid. Stored
        /// adapters missing from the scan are deleted, and scanned ones not stored are added under
        /// the stored asset's Id. Adapters present on both sides are left unchanged.
        /// </summary>
        private static void SyncNetworkAdapters(SccmAsset old, SccmAsset @new, IDbContext dbContext)
        {
            Log("Updating SCCM NetworkAdapters for existing asset with id: [" + @new.FullDomainName + "] ...", null, LogLevel.Debug);

            // The list is copied with ToList because removing from the collection while looping
            // over it would fail. Null stored entries are skipped.
            foreach (var sccmNetworkAdapter in old.SccmNetworkAdapters.Where(n => n is not null && !@new.SccmNetworkAdapters.Any(o => o.AdapterGuid == n.AdapterGuid))
                    .ToList())
            {
                old.SccmNetworkAdapters.Remove(sccmNetworkAdapter);
                dbContext.Set<SccmNetworkAdapter>().Attach(sccmNetworkAdapter);
                dbContext.Set<SccmNetworkAdapter>().Remove(sccmNetworkAdapter);
            }

            // Compares against the stored list as it stands after the removals above.
            foreach (var sccmNetworkAdapter in @new.SccmNetworkAdapters.Where(n => old.SccmNetworkAdapters.All(o => o.AdapterGuid != n.AdapterGuid)))
            {
                sccmNetworkAdapter.SccmAssetId = old.Id;
                old.SccmNetworkAdapters.Add(sccmNetworkAdapter);
                dbContext.Set<SccmNetworkAdapter>().Add(sccmNetworkAdapter);
            }
        }

        /// <summary>
        /// Same reconciliation as SyncNetworkAdapters, matched by ProductCode. A scanned software
        /// whose ProductCode is already stored does not update that row.
        /// </summary>
        private static void SyncSoftwares(SccmAsset old, SccmAsset @new, IDbContext dbContext)
        {
            Log("Updating SCCM Softwares for existing asset with id: [" + @new.FullDomainName + "] ...", null, LogLevel.Debug);

            foreach (var sccmSoftware in old.SccmSoftwares.Where(n => n is not null && !@new.SccmSoftwares.Any(o => o.ProductCode == n.ProductCode))
                    .ToList())
            {
                old.SccmSoftwares.Remove(sccmSoftware);
                dbContext.Set<SccmSoftware>().Attach(sccmSoftware);
                dbContext.Set<SccmSoftware>().Remove(sccmSoftware);
            }

            foreach (var sccmSoftware in @new.SccmSoftwares.Where(n => old.SccmSoftwares.All(o => o.ProductCode != n.ProductCode)))
            {
                sccmSoftware.SccmAssetId = old.Id;
                old.SccmSoftwares.Add(sccmSoftware);
                dbContext.Set<SccmSoftware>().Add(sccmSoftware);
            }
        }

        /// <summary>
        /// Cleans the name and publisher, maps the asset type to a software history type and asks
        /// the shared manager for the software id. Returns -1 for asset types other than Windows,
        /// Linux and Mac.
        /// </summary>
        private int GetSoftwareUniId(string itemName, string publisher, AssetTypes assetType)
        {
            int historyTypeFromAssettype = -1;

            // Double quotes are removed and surrounding whitespace trimmed, so names that differ
            // only by quotes map to the same id.
            itemName = MyStrings.Trim(MyStrings.Replace(itemName, "\"", string.Empty));
            // The publisher is cut to at most 256 characters after cleaning.
            publisher = MyStrings.Left(MyStrings.Trim(MyStrings.Replace(publisher, "\"", string.Empty)), 256);

            switch (assetType)
            {
                case AssetTypes.WindowNTPC:
                    historyTypeFromAssettype = 1;
                    break;

                case AssetTypes.SoftwareLinux:
                    historyTypeFromAssettype = 3;
                    break;

                case AssetTypes.MacOSX:
                    historyTypeFromAssettype = 2;
                    break;

                default:
                    historyTypeFromAssettype = -1;
                    break;
            }

            int softwareId = -1;

            // The publisher is passed only for Windows PCs; Linux and Mac software is looked up by
            // name alone.
            if (historyTypeFromAssettype != -1)
                softwareId = _softwareUniManager.GetSoftwareUniId(itemName, assetType == AssetTypes.WindowNTPC ? publisher : null, historyTypeFromAssettype, null);
            return softwareId;
        }

        /// <summary>
        /// Every message goes to the SCCM log section on the console, at Debug level unless another
        /// level is given.
        /// </summary>
        private static void Log(string message, Exception ex = null, LogLevel level = LogLevel.Debug)
        {
            Logger.LogSection(LogSection.SCCM, level, ex, message, LoggingType.Console);
        }

        #endregion

        private sealed partial class SoftwareIdentity
        {
            /// <summary>
            /// Holds the parts of a Linux package name that ParseLinuxSoftware sets and that
            /// AddSoftware and UpdateSoftware read through the accessor methods used above.
            /// </summary>
            private string _version;
            private string _application;
            private string _architecture;
            private string _release;
        }
    }
}
