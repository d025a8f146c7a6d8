/*
 * Runs automatic updates for the service. On the designated fetcher server it asks a remote API
 * for a newer version, checks disk and database space, stores a version record, has it downloaded
 * and marks servers as pending. On each server it decides whether a stored version may be applied,
 * then decrypts and extracts its zip into a folder under the executing assembly's directory.
 * Constructor failures are logged instead of thrown, leaving IsInitializedCorrectly false. State
 * shared between calls is _lastUpdateCheckTime, which throttles remote checks to one per hour per
 * instance, and _licenseToken, which AutoUpdatePrerequisiteChecksSucceeded fills and
 * CheckForUpdate then sends, so the prerequisite check must run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.Helper;
using PrineMex.IDL;
using PrineMex.IDL.AutoUpdater;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Converters;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.ELinq;
using PrineMex.IDL.Lec;
using SystemUpdate = PrineMex.Domain.Enums.SystemUpdate;
// ReSharper disable ExplicitCallerInfoArgument

namespace PrineMex.BL.AutoUpdater
{
    /// <summary>
    /// Coordinates the repositories, the API manager and the download manager. It holds no locking,
    /// so concurrent calls on one instance share the throttle time and the token field
    /// unsynchronised.
    /// </summary>
    public class AutoUpdateJobManager : IAutoUpdateJobManager
    {
        #region private properties

        /// <summary>
        /// File version read once in the constructor and sent to the update API.
        /// GetVersionToInstallSuccessful re-reads the file on each call instead of using this
        /// field. It stays null if the constructor's try block fails before assigning it.
        /// </summary>
        private readonly Version _currentVersion;

        private readonly IRegistryManager _registryManager;
        private readonly ISystemUpdateRepository _systemUpdateRepository;
        private readonly IAutoUpdateDownloadManager _autoUpdateDownloadManager;
        private readonly IInternetAccessHelper _internetAccessHelper;
        /// <summary>
        /// Built once in the constructor from three API manager URLs. The internet check in
        /// AutoUpdatePrerequisiteChecksSucceeded probes exactly these and reports the unreachable
        /// ones back.
        /// </summary>
        private readonly string[] _urlsToReachForAutoUpdateJob;

        #endregion

        #region protected properties

        protected readonly IScanConfig ScanConfig;
        protected readonly IAsServerRepository AsServerRepository;
        protected readonly IAutoUpdateRepository AutoUpdateRepository;
        protected readonly IAutoUpdateApiManager AutoUpdateApiManager;
        protected readonly ILicenseTokenManager LicenseTokenManager;
        protected readonly IAsServerAutoUpdateManager AsServerAutoUpdateManager;
        protected readonly IDateTimeService DateTimeService;
        protected const string UpdateFolderName = "update";
        protected const string ServiceImplementationDll = "PrineMex.Implementation.dll";
        protected readonly IDbContextFactory DbContextFactory;
        /// <summary>
        /// Directory of the executing assembly. It is the base for UpdateFolder and for the file
        /// whose version GetCurrentVersion reads.
        /// </summary>
        protected readonly string AssemblyFolder;
        #endregion

        #region public properties

        /// <summary>
        /// Fixed headroom added to twice the update size in both space checks. For example, a 150
        /// MB update needs 2 * 150 + 300 = 600 MB free.
        /// </summary>
        public const int MinimumFreeSpaceRequirementInMb = 300;
        /// <summary>
        /// True only when the constructor both read the current version and ensured the update
        /// folder exists.
        /// </summary>
        public bool IsInitializedCorrectly { get; }
        /// <summary>
        /// Remains null when the assembly directory could not be determined.
        /// </summary>
        public string UpdateFolder { get; }

        #endregion

        #region private members

        private readonly IDatabaseSqlRepository _databaseSqlRepository;
        /// <summary>
        /// In-memory time of the last remote check that passed the one-hour throttle. It is not
        /// persisted, so a new instance checks on its first call.
        /// </summary>
        private DateTime? _lastUpdateCheckTime;
        /// <summary>
        /// Filled by AutoUpdatePrerequisiteChecksSucceeded when checkLicenseToken is true, and
        /// passed to IsUpdateAvailable afterwards.
        /// </summary>
        private LicenseToken _licenseToken;
        #endregion

        #region constructors

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException before any
        /// file system work happens.
        /// </summary>
        public AutoUpdateJobManager(IScanConfig scanConfig, IAsServerRepository asServerRepository, IDatabaseSqlRepository databaseSqlRepository, IAutoUpdateRepository autoUpdateRepository, IDbContextFactory dbContextFactory, IAutoUpdateApiManager autoUpdateApiManager, IAsServerAutoUpdateManager asServerAutoUpdateManager, IDateTimeService dateTimeService, ILicenseTokenManager licenseTokenManager, IRegistryManager registryManager, ISystemUpdateRepository systemUpdateRepository, IAutoUpdateDownloadManager autoUpdateDownloadManager, IInternetAccessHelper internetAccessHelper)
        {
            ScanConfig = scanConfig ?? throw new ArgumentNullException(hy.bqi(-1202530116));
            AsServerRepository = asServerRepository ?? throw new ArgumentNullException(hy.bqi(-1202530135));
            _databaseSqlRepository = databaseSqlRepository ?? throw new ArgumentNullException(hy.bqi(-1202530158));
            AutoUpdateRepository = autoUpdateRepository ?? throw new ArgumentNullException(hy.bqi(-1202530145));
            DbContextFactory = dbContextFactory ?? throw new ArgumentNullException(hy.bqi(-1202530168));
            AutoUpdateApiManager = autoUpdateApiManager ?? throw new ArgumentNullException(hy.bqi(-1202530187));
            AsServerAutoUpdateManager = asServerAutoUpdateManager ?? throw new ArgumentNullException(hy.bqi(-1202530178));
            DateTimeService = dateTimeService ?? throw new ArgumentNullException(hy.bqi(-1202530197));
            LicenseTokenManager = licenseTokenManager ?? throw new ArgumentNullException(hy.bqi(-1202530220));
            _registryManager = registryManager ?? throw new ArgumentNullException(hy.bqi(-1202530239));
            _systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(hy.bqi(-1202530230));
            _autoUpdateDownloadManager = autoUpdateDownloadManager ?? throw new ArgumentNullException(hy.bqi(-1202530249));
            _internetAccessHelper = internetAccessHelper ?? throw new ArgumentNullException(hy.bqi(-1202530272));

            // Must come after AutoUpdateApiManager is assigned, because the URLs are read from it.
            _urlsToReachForAutoUpdateJob = new[] {  AutoUpdateApiManager.CheckForUpdateUrl, AutoUpdateApiManager.IsAliveUrl, AutoUpdateApiManager.CreateTokenUrl };

            // Path.GetDirectoryName can return null, which is why the next line guards before
            // combining.
            AssemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (AssemblyFolder != null)
                UpdateFolder = Path.Combine(AssemblyFolder, hy.bqi(-1202530259));

            // Both steps touch the file system. Any exception is logged and swallowed, so
            // construction still succeeds. If UpdateFolder is null, Directory.Exists returns false
            // and CreateDirectory throws, which also ends up in this catch.
            try
            {
                _currentVersion = GetCurrentVersion();

                if (!Directory.Exists(UpdateFolder))
                    Directory.CreateDirectory(UpdateFolder);

                IsInitializedCorrectly = true;
            }
            catch (Exception ex)
            {
                Logger.Error(hy.bqi(-1202530280) + ex.Message, ex);
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// False when no fetcher server is configured, or when its AutoUpdateType is Disabled.
        /// </summary>
        public bool AreAutomaticUpdatesAllowed()
        {
            var fetcherServer = GetAutoUpdateFetcherServer();
            return fetcherServer != null && !fetcherServer.AutoUpdateType.Equals(AutoUpdateType.Disabled);
        }

        public AsServer GetAutoUpdateFetcherServer()
        {
            // Takes the first cached server with the auto-updater role and the Server discovery
            // type, then builds a full AsServer from the cache by its Id. The method returns null
            // when none matches.
            var fetcher = ScanConfig.TsysAsServersCache.AllScanServers.FirstOrDefault(a => a.ASServerType.Equals(ASServerType.AutoUpdater) && a.ServerType.Equals(ASServerDiscoveryType.Server));
            return fetcher != null
                ? ScanConfig.TsysAsServersCache.CreateAsServerFromCache(fetcher.Id)
                : null;
        }

        private Version GetCurrentVersion()
        {
            return new Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(Path.Combine(AssemblyFolder, hy.bqi(-1202542623))).FileVersion);
        }

        public void CreateAndSaveAutoUpdateErrorEntry(AutoUpdate updateVersion, string previousVersion, string errorMessage)
        {
            // Forwards directly to the download manager, so both managers record errors in the
            // same way.
            _autoUpdateDownloadManager.CreateAndSaveAutoUpdateErrorEntry(updateVersion, previousVersion, errorMessage);
        }
        
        public void RestartService(string jobName)
        {
            // Logged before the restart, because the restart stops the process that would write
            // the entry.
            Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, jobName + hy.bqi(-1202542646));
            WindowsService.RestartService(Constants.ServiceName);
        }

        public bool IsUpdateReadyForApplication(string jobName, AsServer asServer, IDbContext context, out AutoUpdate updateVersion)
        {
            // Runs first for its side effects on server settings; its own errors are swallowed, so
            // it never blocks the decision.
            LogAllVersions(jobName);

            // CanApplyPendingUpdate may itself set IsManualInstallationRequired when the retry
            // limit is reached. That case is then rejected by the check below.
            if (!CanApplyPendingUpdate(jobName, asServer, context, out updateVersion))
                return false;

            if (updateVersion.IsManualInstallationRequired)
            {
                Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, $"{jobName}{hy.bqi(-1202542747)}{updateVersion.Version}{hy.bqi(-1202542763)}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the fetcher's AutoUpdateType onto every online scanner server of discovery type
        /// Server, then refreshes the AsServer cache. It returns early when there are none. Any
        /// exception is logged under the job name and not rethrown.
        /// </summary>
        private void LogAllVersions(string jobName)
        {
            try
            {
                var fetcherServer = GetAutoUpdateFetcherServer();
                var ownScanServers = ScanConfig.TsysAsServersCache.AllScanServers.Where(a => a.ASServerType.Equals(ASServerType.Scanner) && 
                                                                                             a.ServerType.Equals(ASServerDiscoveryType.Server) &&
                                                                                             a.OnlineStatus)
                                                                                             .Select(x => x.Servername).ToList();

                if (!ownScanServers.Any())
                    return;
                using (var context = DbContextFactory.Create())
                {
                    // Uses fetcherServer.AutoUpdateType, so this step depends on a fetcher server
                    // being found; failures land in the catch below.
                    AsServerRepository.SetAutoUpdateTypeAndMaintenanceTimeFrameForServers(ownScanServers, fetcherServer.AutoUpdateType);
                    _systemUpdateRepository.UpdateCacheItems(context, SystemUpdate.AsServer);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(jobName + hy.bqi(-1202542945), ex);
            }
        }

        private decimal GetFreeDiskSpace()
        {
            // Measures free space on the root drive that holds UpdateFolder, converted to MB.
            var directory = new DirectoryInfo(UpdateFolder);
            var driveInfo = new DriveInfo(directory.Root.Name);
            return ByteConversion.ConvertByteToSize(driveInfo.AvailableFreeSpace, ByteConversion.SizeUnits.MB);
        }

        private decimal GetFreeAvailableSpaceInMb()
        {
            // Headroom is MaxSizeInMb minus CurrentSizeInMb; for example 10240 - 9000 = 1240 MB.
            var dbSizeInfo = _databaseSqlRepository.GetDbSizeInfo();
            return (dbSizeInfo.MaxSizeInMb - dbSizeInfo.CurrentSizeInMb);
        }

        private bool IsEnoughSpaceOnDiskAvailable(decimal spaceRequired)
        {
            // For example, a 200 MB update needs 2 * 200 + 300 = 700 MB free on the drive.
            return GetFreeDiskSpace() >= (spaceRequired * 2) + MinimumFreeSpaceRequirementInMb; // we need extra space to also extract the file
        }

        private bool IsEnoghSpaceOnDatabaseAvailable(decimal spaceRequired)
        {
            // An unlimited database passes without querying its size.
            if (_databaseSqlRepository.IsDatabaseUnlimited())
                return true;
            else
                return GetFreeAvailableSpaceInMb() >= (spaceRequired * 2) + MinimumFreeSpaceRequirementInMb; // we need extra space to also extract the file
        }

        /// <summary>
        /// When files already match the search pattern in the update folder, they are treated as
        /// already extracted and the method returns true without touching the zip. Otherwise it
        /// reloads the record, validates the zip's presence and hash, and extracts it. Every
        /// exception is logged with the version and then rethrown to the caller.
        /// </summary>
        public bool ExtractPendingUpdateSuccessful(string jobName, AutoUpdate updateVersion, AsServer asServer)
        {
            try
            {
                Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, jobName + hy.bqi(-1202543053));
                var result = OldUpdateFilesInUpdateFolder(jobName);
                if (result == false)
                {
                    // Reassigns only the local parameter; the caller's AutoUpdate reference is
                    // unchanged.
                    updateVersion = AutoUpdateRepository.FindByVersion(updateVersion.Version.ToString(), true);
                    if (updateVersion.ZipFile.IsNullOrEmpty())
                    {
                        string errorMessageParameterName = hy.bqi(-1202543101);
                        Logger.LogSection(LogSection.AutoUpdater, LogLevel.Error, $"{jobName}{hy.bqi(-1202543112)}{updateVersion.Version}{hy.bqi(-1202543128)}");
                        throw new ObjectNullException(typeof(AutoUpdate), errorMessageParameterName);
                    }

                    // The hash check runs before extraction, so a zip whose hash does not match is
                    // never written to disk.
                    if (!_autoUpdateDownloadManager.IsZipFileHashValid(asServer, updateVersion.FileHash, updateVersion.ZipFile, true))
                    {
                        Logger.LogSection(LogSection.AutoUpdater, LogLevel.Error, $"{jobName}{hy.bqi(-1202543112)}{updateVersion.Version}{hy.bqi(-1202543212)}");
                        throw new ZipFileInvalidHashException(hy.bqi(-1202543267) + updateVersion.VersionInternal + hy.bqi(-1202543313));
                    }

                    result = ExtractZipFileSuccessful(jobName, updateVersion);

                    Logger.LogSection(LogSection.AutoUpdater, LogLevel.Debug, $"{jobName}{hy.bqi(-1202543112)}{updateVersion.Version}{(!result ? hy.bqi(-1202543370) : hy.bqi(-1202543424))}");
                    return result;
                }

                Logger.LogSection(LogSection.AutoUpdater, LogLevel.Debug, $"{jobName}{hy.bqi(-1202543112)}{updateVersion.Version}{hy.bqi(-1202543455)}");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"{jobName}{hy.bqi(-1202543516)}{updateVersion.Version}{hy.bqi(-1202527551)}", ex);
                throw;
            }
        }

        /// <summary>
        /// Sets one group of three flags to false. When both switches are true, the second group
        /// replaces the first because properties is reassigned. One key occurs in both groups. The
        /// cache refresh passes a null context.
        /// </summary>
        public void ResetAsServerFlags(AsServer asServer, IDbContext context, bool onlyInstallationFlags, bool onlyUpdateCheckFlags)
        {
            Dictionary<string, object> properties = null;

            if (onlyInstallationFlags)
            {
                properties = new Dictionary<string, object>
                    {
                        {hy.bqi(-1202543560), false},
                        {hy.bqi(-1202543593), false},
                        {hy.bqi(-1202543623), false}
                    };
            }

            if (onlyUpdateCheckFlags)
            {
                properties = new Dictionary<string, object>
                    {
                        {hy.bqi(-1202543623), false},
                        {hy.bqi(-1202543659), false},
                        {hy.bqi(-1202543686), false},
                    };
            }
            
            // When both switches are false, properties stays null at this call.
            AsServerRepository.UpdateMultipleConfigProperties(asServer, properties, context);
            _systemUpdateRepository.UpdateCacheItems(null, SystemUpdate.AsServer);
        }

        private bool OldUpdateFilesInUpdateFolder(string jobName)
        {
            var directory = new DirectoryInfo(UpdateFolder);
            Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, jobName + hy.bqi(-1202543716));
            // Searches recursively, so files in subfolders also count as already present.
            var filesInUpdateFolder = directory.GetFiles(hy.bqi(-1202543779), SearchOption.AllDirectories);
            return filesInUpdateFolder.Length > 0;
        }

        /// <summary>
        /// Decrypts the stored zip bytes in memory and extracts them into UpdateFolder. A null
        /// version throws, while an empty zip only logs and returns false. Any exception, including
        /// IOException from ExtractToDirectory when a target file already exists, is logged with
        /// its innermost message and rethrown.
        /// </summary>
        private bool ExtractZipFileSuccessful(string jobName, AutoUpdate updateVersion)
        {
            var result = false;
            try
            {
                string errorMessageparameterName = hy.bqi(-1202543801);
                if (updateVersion == null)
                {
                    Logger.LogSection(LogSection.AutoUpdater, LogLevel.Error, jobName + hy.bqi(-1202523063) + errorMessageparameterName);
                    throw new ObjectNullException(typeof(AutoUpdate), errorMessageparameterName);
                }
                if (updateVersion.ZipFile.IsNullOrEmpty())
                {
                    Logger.LogSection(LogSection.AutoUpdater, LogLevel.Error, jobName + hy.bqi(-1202543839) + updateVersion.VersionInternal + hy.bqi(-1202543841));
                    return false;
                }

                // Stacked usings dispose the archive before the stream, and nothing is written to
                // a temporary file.
                using (var readStream = new MemoryStream(new DataEncryption().Decrypt(updateVersion.ZipFile)))
                using (var zipArchive = new ZipArchive(readStream, ZipArchiveMode.Read))
                {
                    zipArchive.ExtractToDirectory(UpdateFolder);
                }
                // Reached only after extraction completes, so result is true only on full success.
                result = true;
            }
            catch (Exception ex)
            {
                Logger.Error(jobName + hy.bqi(-1202543910) + ex.GetInnermostExceptionMessage(), ex);
                throw;
            }
            return result;
        }

        private bool GetVersionToInstallSuccessful(string jobName, IDbContext context, out AutoUpdate nextVersion)
        {
            // Compares names case-insensitively. When there is no fetcher, the fallback empty
            // string means a non-empty ThisServer never matches.
            var isFetcherServer = string.Equals(ScanConfig.ThisServer, GetAutoUpdateFetcherServer()?.Servername ?? string.Empty, StringComparison.InvariantCultureIgnoreCase);
            // The repository chooses the candidate differently depending on whether this server is
            // the fetcher.
            nextVersion = AutoUpdateRepository.GetVersionToInstall(isFetcherServer, context);
            var currentVersion = GetCurrentVersion();

            if (nextVersion == null || nextVersion.Version <= currentVersion)
            {
                // When the installed version equals the stored one, that record is still marked
                // invalid, and this is the fetcher, the record is marked valid. The method still
                // returns false.
                if (nextVersion != null && nextVersion.Version == currentVersion && !nextVersion.IsValid && isFetcherServer)
                {
                    AutoUpdateRepository.SetVersionValid(nextVersion.VersionInternal, context);
                }

                Logger.LogSection(LogSection.AutoUpdater, LogLevel.Detail, jobName + hy.bqi(-1202543963) + ScanConfig.ThisServer);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs gates in order: a newer version exists, the server is given, the retry limit, disk
        /// space, then the zip is present. Each failing gate logs and returns false, except the
        /// retry limit, which only marks the version.
        /// </summary>
        private bool CanApplyPendingUpdate(string jobName, AsServer asServer, IDbContext context, out AutoUpdate updateVersion)
        {
            Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, jobName + hy.bqi(-1202543987));

            if (!GetVersionToInstallSuccessful(jobName, context, out updateVersion))
            {
                Logger.LogSection(LogSection.AutoUpdater, LogLevel.Warning, jobName + hy.bqi(-1202544036));
                return false;
            }

            if (updateVersion == null)
            {
                Logger.LogSection(LogSection.AutoUpdater, LogLevel.Warning, jobName + hy.bqi(-1202544085));
                return false;
            }

            if (asServer == null)
            {
                Logger.LogSection(LogSection.AutoUpdater, LogLevel.Warning, jobName + hy.bqi(-1202544118));
                return false;
            }

            Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, jobName + hy.bqi(-1202544155));
            // After too many failed retries, the version is flagged for manual installation both
            // on the object and in the repository, and the server status is set to FetchingError.
            // The remaining checks still run.
            if (_autoUpdateDownloadManager.IsMaxAmountOfRetryAttemptsBeenReached(updateVersion.VersionInternal))
            {
                updateVersion.IsManualInstallationRequired = true;
                AsServerAutoUpdateManager.UpdateAndSaveAutoUpdateForServer(asServer.Servername, updateVersion, AutoUpdateStatus.FetchingError);

                // set version that manual installation is required, during next restart this version will not be installed.
                AutoUpdateRepository.SetIsManualInstallationRequired(updateVersion.VersionInternal, true);
            }

            Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, jobName + hy.bqi(-1202544194));
            if (!IsEnoughSpaceOnDiskAvailable(updateVersion.SpaceRequiredMb))
            {
                Logger.LogSection(LogSection.AutoUpdater, LogLevel.Error, jobName + hy.bqi(-1202544260));
                // The message reports the same figure the disk check uses; for example
                // SpaceRequiredMb 200 gives 700.
                AsServerRepository.UpdateAutoUpdateFeedbackMessage(asServer, hy.bqi(-1202530011) + asServer?.Servername + hy.bqi(-1202530049) + ((2 * updateVersion.SpaceRequiredMb) + MinimumFreeSpaceRequirementInMb) + hy.bqi(-1202530087));
                AsServerAutoUpdateManager.UpdateAndSaveAutoUpdateForServer(asServer.Servername, updateVersion, AutoUpdateStatus.NotEnoughDiskSpace);
                return false;
            }

            Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, jobName + hy.bqi(-1202544330));
            // Checked last, so the space and retry bookkeeping above happen even when no zip has
            // been stored yet.
            if (AutoUpdateRepository.IsZipFileEmpty(updateVersion.VersionInternal))
            {
                Logger.LogSection(LogSection.AutoUpdater, LogLevel.Warning, jobName + hy.bqi(-1202544370));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing unless updates are allowed, this server is the fetcher, and no manual
        /// update is pending. After CheckForUpdate returns, it clears the checking flag that
        /// CheckForUpdate set. CheckForUpdate catches exceptions inside its try block, so the flag
        /// reset also runs after those errors.
        /// </summary>
        public void ExecuteServiceUpdateCheck(string jobName, bool skipInternetCheck = false)
        {
            if (!AreAutomaticUpdatesAllowed())
            {
                Logger.LogSection(LogSection.AutoUpdater, LogLevel.Warning, jobName + hy.bqi(-1202544462));
                return;
            }
            var fetcherServer = GetAutoUpdateFetcherServer();
            // This context serves only the manual-update query and is disposed before
            // CheckForUpdate opens its own.
            using (var context = DbContextFactory.Create())
            {
                if (string.IsNullOrWhiteSpace(fetcherServer?.Servername) || !fetcherServer.Servername.Equals(ScanConfig.ThisServer, StringComparison.InvariantCultureIgnoreCase) || AutoUpdateRepository.ManualAutoUpdateAvailable(context))
                    return;
            }

            CheckForUpdate(fetcherServer, jobName, skipInternetCheck);

            using (var contextManager = new ContextManager(DbContextFactory))
            {
                var properties = new Dictionary<string, object>
                    {
                        {hy.bqi(-1202543686), false}
                    };
                AsServerRepository.UpdateMultipleConfigProperties(fetcherServer, properties, contextManager.Context);
            }
        }

        /// <summary>
        /// Writes the check time and checking flag, then applies the throttle, then queries the
        /// API. A new version must pass the disk and database space checks. It is then inserted if
        /// unknown, downloaded, and announced to all servers unless manual installation is
        /// required. Exceptions inside the try are logged and stored as an error entry.
        /// </summary>
        private void CheckForUpdate(AsServer fetcherServer, string jobName, bool allowSkippingSafetyInternetCheckBeforeUpdate)
        {
            AutoUpdate nextVersion = null;
            // Passing true for checkLicenseToken fills _licenseToken, which IsUpdateAvailable
            // needs below.
            if (!AutoUpdatePrerequisiteChecksSucceeded(fetcherServer, true, allowSkippingSafetyInternetCheckBeforeUpdate))
                return;

            try
            {
                using (var context = DbContextFactory.Create())
                {
                    // Stored and cached before the throttle check, so the persisted time advances
                    // even when the remote call is skipped.
                    fetcherServer.LastTimeCheckedForUpdates = DateTimeService.GetDatabaseDateTime();
                    fetcherServer.IsFetcherCheckingForUpdates = true;
                    var properties = new Dictionary<string, object>
                        {
                            {hy.bqi(-1202544557), fetcherServer.LastTimeCheckedForUpdates},
                            {hy.bqi(-1202543686), fetcherServer.IsFetcherCheckingForUpdates}
                        };
                    AsServerRepository.UpdateMultipleConfigProperties(fetcherServer, properties, context);
                    _systemUpdateRepository.UpdateCacheItems(context, SystemUpdate.AsServer);

                    // For example, a last check at 10:00 and now 10:40 gives 0.67 hours, so the
                    // call is skipped and the log names 11:00.
                    if (_lastUpdateCheckTime != null && (fetcherServer.LastTimeCheckedForUpdates.Value - _lastUpdateCheckTime.Value).TotalHours < 1)
                    {
                        Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, $"{jobName}{hy.bqi(-1202544589)}{_lastUpdateCheckTime.Value.AddHours(1).ToString(hy.bqi(-1202540573))}{hy.bqi(-1202527551)}");
                        return;
                    }

                    // Set only after passing the throttle, so the hour counts from the last real
                    // API call.
                    _lastUpdateCheckTime = fetcherServer.LastTimeCheckedForUpdates;
                    Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, jobName + hy.bqi(-1202540592));
                    var isUpdateAvailableResponse = AutoUpdateApiManager.IsUpdateAvailable(RalvorixComponent.Service, _currentVersion.ToString(), ScanConfig.TsysConfig.Config.SchemaVersion, ScanConfig.TsysConfig.Config.InstallationMode, fetcherServer.AutoUpdateType, _licenseToken);
                    // A null response and UpdateAvailable being false or null both end the check
                    // quietly.
                    if (isUpdateAvailableResponse == null || isUpdateAvailableResponse.UpdateAvailable != true)
                    {
                        Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, jobName + hy.bqi(-1202540629));
                        return;
                    }

                    if (isUpdateAvailableResponse.ResultOk == true)
                    {
                        // A version is processed only when the response has a download URL or
                        // requires manual installation, and carries a parseable version string.
                        // Any other ResultOk response falls through to the error-message logging
                        // below.
                        if (!string.IsNullOrEmpty(isUpdateAvailableResponse.DownloadUrl) || (isUpdateAvailableResponse.IsManualInstallationRequired == true))
                        {
                            if (!string.IsNullOrWhiteSpace(isUpdateAvailableResponse.VersionToUpdateTo) && Version.TryParse(isUpdateAvailableResponse.VersionToUpdateTo, out var nextVersionNumber))
                            {
                                Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, jobName + hy.bqi(-1202540683) + isUpdateAvailableResponse.VersionToUpdateTo + hy.bqi(-1202527567));

                                // A missing SpaceRequiredMb counts as 0, so only the 300 MB
                                // headroom is required.
                                if (!IsEnoughSpaceOnDiskAvailable(isUpdateAvailableResponse.SpaceRequiredMb ?? 0))
                                {
                                    Logger.LogSection(LogSection.AutoUpdater, LogLevel.Error, $"{jobName}{hy.bqi(-1202540736)}{GetFreeDiskSpace().ToString(hy.bqi(-1202540815))}{hy.bqi(-1202540808)}{isUpdateAvailableResponse.SpaceRequiredMb ?? 0}{hy.bqi(-1202540842)}");
                                    AsServerRepository.UpdateAutoUpdateFeedbackMessage(fetcherServer, $"{hy.bqi(-1202540861)}{fetcherServer.Servername}{hy.bqi(-1202530049)}{isUpdateAvailableResponse.SpaceRequiredMb ?? 0}{hy.bqi(-1202540898)}");
                                    return;
                                }

                                if (!IsEnoghSpaceOnDatabaseAvailable(isUpdateAvailableResponse.SpaceRequiredMb ?? 0))
                                {
                                    Logger.LogSection(LogSection.AutoUpdater, LogLevel.Error, $"{jobName}{hy.bqi(-1202540948)}{GetFreeAvailableSpaceInMb().ToString(hy.bqi(-1202540815))}{hy.bqi(-1202540808)}{isUpdateAvailableResponse.SpaceRequiredMb ?? 0}{hy.bqi(-1202540842)}");
                                    AsServerRepository.UpdateAutoUpdateFeedbackMessage(fetcherServer, hy.bqi(-1202529266) + (isUpdateAvailableResponse.SpaceRequiredMb ?? 0) + hy.bqi(-1202541051));
                                    return;
                                }

                                var versions = AutoUpdateRepository.GetAllVersions();
                                nextVersion = versions?.FirstOrDefault(x => x.Version == nextVersionNumber);

                                // Stops when a stored record has the same numeric version, an
                                // identical VersionInternal string and a non-empty zip. A record
                                // matching only numerically is reused below and downloaded again
                                // rather than reinserted.
                                if (!versions.IsNullOrEmpty() && nextVersion != null && nextVersion.VersionInternal.Equals(isUpdateAvailableResponse.VersionToUpdateTo) && !AutoUpdateRepository.IsZipFileEmpty(nextVersion.VersionInternal, context))
                                {
                                    Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, jobName + hy.bqi(-1202541076));
                                    return;
                                }

                                Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, $"{hy.bqi(-1202541140)}{_currentVersion}{hy.bqi(-1202534065)}{isUpdateAvailableResponse.VersionToUpdateTo}{hy.bqi(-1202527587)}");

                                if (nextVersion == null)
                                {
                                    nextVersion = AutoUpdateRepository.InsertNewVersion(new AutoUpdate
                                    {
                                        Version = nextVersionNumber,
                                        Severity = isUpdateAvailableResponse.Severity ?? 0,
                                        SpaceRequiredMb = isUpdateAvailableResponse.SpaceRequiredMb ?? 0,
                                        Description = isUpdateAvailableResponse.Description,
                                        IsManualInstallationRequired = isUpdateAvailableResponse.IsManualInstallationRequired ?? false,
                                        FileHash = isUpdateAvailableResponse.FileHash
                                    }, context);
                                }

                                // DownloadUpdateSuccessful converts exceptions into false, so
                                // failures reach the delete below instead of the catch.
                                var updateDownloadSuccessful = DownloadUpdateSuccessful(nextVersion, fetcherServer, isUpdateAvailableResponse, jobName);
                                if (!updateDownloadSuccessful)
                                {
                                    // Removes the record so the next check starts clean.
                                    AutoUpdateRepository.DeleteVersion(nextVersion?.VersionInternal, context);
                                    return;
                                }

                                if (!nextVersion.IsManualInstallationRequired)
                                {
                                    Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, hy.bqi(-1202541220));
                                    // Versions needing manual installation are downloaded but
                                    // never marked pending for the servers.
                                    AsServerAutoUpdateManager.UpdateAndSaveAutoUpdateForAllServers(nextVersion, AutoUpdateStatus.PendingUpdate);
                                }

                                // An empty message clears any earlier space or connectivity
                                // feedback.
                                AsServerRepository.UpdateAutoUpdateFeedbackMessage(fetcherServer, string.Empty);
                                return;
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(isUpdateAvailableResponse.ErrorMessage))
                    {
                        Logger.LogSection(LogSection.AutoUpdater, LogLevel.Error, hy.bqi(-1202541311) + isUpdateAvailableResponse.ErrorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                var updateCheckErrorMessage = hy.bqi(-1202541311) + ex.GetInnermostExceptionMessage();
                Logger.Error(updateCheckErrorMessage, ex);
                // nextVersion is still null when the failure happens before a record is found or
                // inserted.
                _autoUpdateDownloadManager.CreateAndSaveAutoUpdateErrorEntry(nextVersion, fetcherServer.Version, updateCheckErrorMessage);
            }
        }

        /// <summary>
        /// Checks TLS 1.2 support, then internet reachability of the three API URLs unless skipped,
        /// then optionally the license token. Each failure writes a feedback message on the fetcher
        /// server and returns false. Only a full pass with the token check clears the message;
        /// returning early without it leaves earlier feedback in place.
        /// </summary>
        public bool AutoUpdatePrerequisiteChecksSucceeded(AsServer fetcherServer, bool checkLicenseToken, bool skipInternetCheck = false)
        {
            var checkTls12Result = _internetAccessHelper.ServiceHasTls1Dot2Available(_registryManager, LogSection.AutoUpdater, LogLevel.Error);
            if (!checkTls12Result)
            {
                AsServerRepository.UpdateAutoUpdateFeedbackMessage(fetcherServer, hy.bqi(-1202541356) + fetcherServer.Servername + hy.bqi(-1202541424));
                return false;
            }

            if (!skipInternetCheck)
            {
                var internetAccessCheckResult = _internetAccessHelper.ServiceHasInternetAccessWithUnreachableUrls(_urlsToReachForAutoUpdateJob, LogSection.AutoUpdater, LogLevel.Error, hy.bqi(-1202541450), hy.bqi(-1202541464));
                // Key is the overall result; Value lists the unreachable URLs, joined into the
                // feedback message.
                if (!internetAccessCheckResult.Key)
                {
                    AsServerRepository.UpdateAutoUpdateFeedbackMessage(fetcherServer, hy.bqi(-1202541356) + fetcherServer.Servername + hy.bqi(-1202541499) + string.Join(hy.bqi(-1202527530), internetAccessCheckResult.Value));
                    return false;
                }
            }

            if (!checkLicenseToken)
                return true;

            var environment = AutoUpdateSettings.AutoUpdateEnvironment;
            // Blocks on the async call; ConfigureAwait(false) keeps the continuation off any
            // captured synchronization context, avoiding a deadlock on GetResult.
            _licenseToken = LicenseTokenManager.GetLicenseTokenAsync(environment, LogSection.AutoUpdater, TokenType.Launch).ConfigureAwait(false).GetAwaiter().GetResult();

            // Fails on a null token, or on a blank token that comes with an error message. A blank
            // token with no error message passes.
            if (_licenseToken == null || (string.IsNullOrWhiteSpace(_licenseToken.Token) && !string.IsNullOrWhiteSpace(_licenseToken.ErrorMessage)))
            {
                Logger.LogSection(LogSection.AutoUpdater, LogLevel.Verbose, hy.bqi(-1202541524));
                var errorMessage = _licenseToken != null && !string.IsNullOrWhiteSpace(_licenseToken.ErrorMessage) ? hy.bqi(-1202541617) + _licenseToken.ErrorMessage : string.Empty;
                AsServerRepository.UpdateAutoUpdateFeedbackMessage(fetcherServer, hy.bqi(-1202541633) + errorMessage);
                return false;
            }

            AsServerRepository.UpdateAutoUpdateFeedbackMessage(fetcherServer, string.Empty);
            return true;
        }

        /// <summary>
        /// Any exception from the download manager is logged and turned into false, which makes
        /// CheckForUpdate delete the version record.
        /// </summary>
        private bool DownloadUpdateSuccessful(AutoUpdate updateVersion, AsServer asServer, IsUpdateAvailableResponse isUpdateAvailableResponse, string jobName)
        {
            try
            {
                return _autoUpdateDownloadManager.IsUpdateDownloadSuccessful(updateVersion, asServer, isUpdateAvailableResponse, _currentVersion, jobName);
            }
            catch (Exception ex)
            {
                Logger.Error(hy.bqi(-1202541758), ex);
                return false;
            }
        }

        #endregion
    }
}
