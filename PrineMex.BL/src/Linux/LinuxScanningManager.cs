/*
 * Runs the Linux side of asset scanning: ProcessLinuxScan scans a device over an SSH session and
 * maps the result onto a ScanningAsset, and SaveLinuxInfo later writes that result to the database
 * section by section. During the scan, the client is handed ResolveScanIntervals as a callback.
 * That callback builds the device's AssetUnique, matches it to a stored asset, loads wait-time
 * settings and last-scanned times, and returns the enabled intervals keyed by priority. Saving
 * stamps every section with one database timestamp, refreshes the wait-time cache that
 * ShouldScanItem reads, and finishes by recording the last-scan times. The baseboard handler shows
 * the per-section rule: a section whose scan failed is left untouched, while a successful section
 * with no data has its stored rows deleted.
 */
using Ralvorix.EF.Toolkit;

using Ralvorix.FeatureToggles;

using Ralvorix.PowerShell;
using Ralvorix.Scanning.Linux;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Linux.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.Linux;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.Linux;
using PrineMex.IDL.Softwares;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using Rebex.Net;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.BL.Linux
{
    public partial class LinuxScanningManager : ILinuxScanningManager
    {
        private readonly IDateTimeService dateTimeService;
        private readonly IScanConfig scanConfig;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IDatabase db;
        private readonly ILastScanRepository lastScanRepository;
        private readonly ILinuxScanningClient linuxScanningClient;
        private readonly ILinuxBaseboardRepository baseboardRepository;
        private readonly ILinuxBiosRepository biosRepository;
        private readonly ILinuxEnclosureRepository enclosureRepository;
        private readonly ILinuxGraphicsCardRepository graphicsCardRepository;
        private readonly ILinuxHardDiskRepository hardDiskRepository;
        private readonly ILinuxMemoryControllerRepository memoryControllerRepository;
        private readonly ILinuxMemoryDeviceRepository memoryDeviceRepository;
        private readonly ILinuxMemoryModuleRepository memoryModuleRepository;
        private readonly ILinuxNetworkDetectionRepository networkDetectionRepository;
        private readonly ILinuxOpticalDriveRepository opticalDriveRepository;
        private readonly ILinuxPciCardRepository pciCardRepository;
        private readonly ILinuxPhysicalProcessorRepository physicalProcessorRepository;
        private readonly ILinuxProcessorRepository processorRepository;
        private readonly ILinuxSoftwareRepository softwareRepository;
        private readonly ILinuxSoundCardRepository soundCardRepository;
        private readonly ILinuxSystemRepository systemRepository;
        private readonly ILinuxVolumeRepository volumeRepository;
        private readonly ILinuxVolumeGroupRepository volumeGroupRepository;
        private readonly ILinuxFileScanningRepository fileScanningRepository;
        private readonly ILinuxFileInfoRepository fileInfoRepository;
        private readonly ILinuxUserRepository userRepository;
        private readonly ILinuxGroupRepository groupRepository;
        private readonly ILinuxUserGroupMembershipRepository userGroupMembershipRepository;
        private readonly ILinuxUserLogonRepository userLogonRepository;
        private readonly ILinuxPhysicalHardDiskRepository physicalHardDiskRepository;
        private readonly ISoftwareUniRepository softwareUniRepository;
        private readonly IAssetRepository assetRepository;
        private readonly IAssetManager assetManager;

        /// <summary>
        /// Wait-time settings keyed by CODE, ignoring case. SaveLinuxInfo rebuilds this cache on
        /// every call, and ShouldScanItem fills it lazily if it is still null, so scan decisions
        /// use the settings as of the latest save.
        /// </summary>
        private Dictionary<string, ScannedItemInterval> waitTimeCache;

        private readonly IEqualityComparer<LinuxSoftware> softwareComparer;

        private readonly object syncLock = new object();

        /// <summary>
        /// Each injected dependency is checked on entry, and a null one throws
        /// ArgumentNullException naming that parameter. The software comparer is not injected; it
        /// is created here as a LinuxSoftwareComparer.
        /// </summary>
        [CLSCompliant(false)]
        public LinuxScanningManager(IDateTimeService dateTimeService,
                                    IScanConfig scanConfig,
                                    IDbContextFactory dbContextFactory,
                                    ILinuxScanningClient linuxScanningClient,
                                    ILinuxBaseboardRepository linuxBaseboardRepo,
                                    ILinuxBiosRepository linuxBiosRepo,
                                    ILinuxEnclosureRepository linuxEnclosureRepo,
                                    ILinuxGraphicsCardRepository linuxGraphicsCardsRepo,
                                    ILinuxHardDiskRepository linuxHardDiskRepo,
                                    ILinuxMemoryControllerRepository linuxMemoryControllerRepo,
                                    ILinuxMemoryDeviceRepository linuxMemoryDeviceRepo,
                                    ILinuxMemoryModuleRepository linuxMemoryModuleRepo,
                                    ILinuxNetworkDetectionRepository linuxNetworkDetectionRepo,
                                    ILinuxOpticalDriveRepository linuxOpticalDriveRepo,
                                    ILinuxPciCardRepository linuxPciCardsRepo,
                                    ILinuxProcessorRepository linuxProcessorRepo,
                                    ILinuxSoftwareRepository linuxSoftwareRepo,
                                    ILinuxSoundCardRepository linuxSoundCardRepo,
                                    ILinuxSystemRepository linuxSystemRepo,
                                    ILinuxVolumeRepository linuxVolumeRepo,
                                    IAssetRepository assetRepo,
                                    ILinuxPhysicalProcessorRepository linuxPhysicalProcessorRepo,
                                    IDatabase db,
                                    IAssetManager assetManager,
                                    ILinuxFileScanningRepository linuxFileScanningRepo,
                                    ILinuxFileInfoRepository linuxFileInfoRepo,
                                    ILinuxUserRepository linuxUserRepository,
                                    ILinuxGroupRepository linuxGroupRepository,
                                    ILinuxUserGroupMembershipRepository linuxUserGroupMembershipRepository,
                                    ILinuxUserLogonRepository linuxUserLogonRepository,
                                    ILinuxPhysicalHardDiskRepository linuxPhysicalHardDiskRepo,
                                    ILastScanRepository lastScanRepository,
                                    ISoftwareUniRepository softwareUniRepository,
                                    ILinuxVolumeGroupRepository linuxVolumeGroupRepo)
        {
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));

            this.linuxScanningClient = linuxScanningClient ?? throw new ArgumentNullException(nameof(linuxScanningClient));
            this.baseboardRepository = linuxBaseboardRepo ?? throw new ArgumentNullException(nameof(linuxBaseboardRepo));
            this.biosRepository = linuxBiosRepo ?? throw new ArgumentNullException(nameof(linuxBiosRepo));
            this.enclosureRepository = linuxEnclosureRepo ?? throw new ArgumentNullException(nameof(linuxEnclosureRepo));
            this.graphicsCardRepository = linuxGraphicsCardsRepo ?? throw new ArgumentNullException(nameof(linuxGraphicsCardsRepo));
            this.hardDiskRepository = linuxHardDiskRepo ?? throw new ArgumentNullException(nameof(linuxHardDiskRepo));
            this.memoryControllerRepository = linuxMemoryControllerRepo ?? throw new ArgumentNullException(nameof(linuxMemoryControllerRepo));
            this.memoryDeviceRepository = linuxMemoryDeviceRepo ?? throw new ArgumentNullException(nameof(linuxMemoryDeviceRepo));
            this.memoryModuleRepository = linuxMemoryModuleRepo ?? throw new ArgumentNullException(nameof(linuxMemoryModuleRepo));
            this.networkDetectionRepository = linuxNetworkDetectionRepo ?? throw new ArgumentNullException(nameof(linuxNetworkDetectionRepo));
            this.opticalDriveRepository = linuxOpticalDriveRepo ?? throw new ArgumentNullException(nameof(linuxOpticalDriveRepo));
            this.pciCardRepository = linuxPciCardsRepo ?? throw new ArgumentNullException(nameof(linuxPciCardsRepo));
            this.processorRepository = linuxProcessorRepo ?? throw new ArgumentNullException(nameof(linuxProcessorRepo));
            this.softwareRepository = linuxSoftwareRepo ?? throw new ArgumentNullException(nameof(linuxSoftwareRepo));
            this.soundCardRepository = linuxSoundCardRepo ?? throw new ArgumentNullException(nameof(linuxSoundCardRepo));
            this.systemRepository = linuxSystemRepo ?? throw new ArgumentNullException(nameof(linuxSystemRepo));
            this.volumeRepository = linuxVolumeRepo ?? throw new ArgumentNullException(nameof(linuxVolumeRepo));
            this.assetRepository = assetRepo ?? throw new ArgumentNullException(nameof(assetRepo));
            this.physicalProcessorRepository = linuxPhysicalProcessorRepo ?? throw new ArgumentNullException(nameof(linuxPhysicalProcessorRepo));
            this.fileScanningRepository = linuxFileScanningRepo ?? throw new ArgumentNullException(nameof(linuxFileScanningRepo));
            this.fileInfoRepository = linuxFileInfoRepo ?? throw new ArgumentNullException(nameof(linuxFileInfoRepo));
            this.userRepository = linuxUserRepository ?? throw new ArgumentNullException(nameof(linuxUserRepository));
            this.groupRepository = linuxGroupRepository ?? throw new ArgumentNullException(nameof(linuxGroupRepository));
            this.lastScanRepository = lastScanRepository ?? throw new ArgumentNullException(nameof(lastScanRepository));
            this.userGroupMembershipRepository = linuxUserGroupMembershipRepository ?? throw new ArgumentNullException(nameof(linuxUserGroupMembershipRepository));
            this.userLogonRepository = linuxUserLogonRepository ?? throw new ArgumentNullException(nameof(linuxUserLogonRepository));
            this.physicalHardDiskRepository = linuxPhysicalHardDiskRepo ?? throw new ArgumentNullException(nameof(linuxPhysicalHardDiskRepo));
            this.softwareUniRepository = softwareUniRepository ?? throw new ArgumentNullException(nameof(softwareUniRepository));

            this.volumeGroupRepository = linuxVolumeGroupRepo ?? throw new ArgumentNullException(nameof(linuxVolumeGroupRepo));

            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.assetManager = assetManager ?? throw new ArgumentNullException(nameof(assetManager));
            this.softwareComparer = new LinuxSoftwareComparer();
        }

        /// <summary>
        /// Reads the enabled file-scanning paths before the scan starts, because the client needs
        /// them up front. It then passes ResolveScanIntervals as a delegate, so asset matching and
        /// interval lookup happen inside the client's scan. The raw result is mapped back onto the
        /// same device instance that was passed in.
        /// </summary>
        public ScanningAsset ProcessLinuxScan(string sudo, Ssh ssh, ScanningAsset device, string serverName = "")
        {
            var fileScanningPaths = this.GetFileScanningPaths();
            return LinuxScanMapper.MapLinuxScanResultToAsset(
                this.linuxScanningClient.ScanLinux(sudo, ssh, device, this.ResolveScanIntervals, fileScanningPaths, serverName),
                device);
        }

        /// <summary>
        /// Opens its own context on a fresh connection, which is disposed when the using block
        /// ends, and returns the enabled paths from the repository.
        /// </summary>
        private IEnumerable<string> GetFileScanningPaths()
        {
            using (IDbContext db = this.dbContextFactory.Create(this.db.NewDbConnection(135, StringLookup.bfa(1317179820), StringLookup.bfa(1317179788)), 135, StringLookup.bfa(1317179820), StringLookup.bfa(1317179788)))
            {
                return this.fileScanningRepository.GetAllEnabledFileScanningPaths(db);
            }
        }

        /// <summary>
        /// Builds the device's AssetUnique from its identity fields, using only the first MAC
        /// address; a null HostType becomes the enum's default value. The order of the next three
        /// calls matters. ResolveExistingAsset may replace AssetUnique and sets AssetID.
        /// LoadLastScannedTimes reads AssetIdNumeric, so it must run after the asset has been
        /// resolved.
        /// </summary>
        private Dictionary<int, ScannedItemInterval> ResolveScanIntervals(ILinux device, string ip, LinkedList<string> macAddresses)
        {
            var createAsset = new Asset.CreateAssetUniqueModel
            {
                AssetType = AssetTypes.Linux,
                Domain = device.Domain,
                AssetName = device.AssetName,
                Mac = macAddresses.FirstOrDefault(),
                Ip = ip,
                Manufacturer = device.Manufacturer,
                SerialNumber = device.SerialNumber,
                HostType = device.HostType.GetValueOrDefault()
            };
            device.AssetUnique = Domain.Asset.CreateAssetUnique(createAsset);

            this.ResolveExistingAsset(device, ip, macAddresses);
            this.LoadWaitTimes(device);
            this.LoadLastScannedTimes(device);

            return this.BuildWaitTimeDictionary();
        }

        /// <summary>
        /// Tries up to three lookups, and each one runs only if the earlier ones found nothing. If
        /// both the MAC and the IP are empty it returns at once, leaving AssetID and AssetUnique as
        /// they were.
        /// </summary>
        private void ResolveExistingAsset(IScanningAsset device, string ip, LinkedList<string> macAddresses)
        {
            // Get first MAC address
            var macAddress = macAddresses.FirstOrDefault();

            if (string.IsNullOrEmpty(macAddress) && string.IsNullOrEmpty(ip))
            {
                return; // No identification information available
            }

            IEnumerable<Asset> assets;
            using (IDbContext dbContext = this.dbContextFactory.Create(this.db.NewDbConnection(169, StringLookup.bfa(1317179960), StringLookup.bfa(1317179788)), 169, StringLookup.bfa(1317179960), StringLookup.bfa(1317179788)))
            {
                // The candidate keys are the computed AssetUnique plus every non-empty MAC
                // address, without duplicates. For example, AssetUnique "A" with MACs ["M1", "",
                // "M1"] gives ["A", "M1"].
                List<string> assetUniques = new[] { device.AssetUnique }
                    .Concat(macAddresses.Where(x => !string.IsNullOrEmpty(x)))
                    .Where(x => !string.IsNullOrEmpty(x))
                    .Distinct()
                    .ToList();

                // The first lookup keeps only matching assets that have no stored IP address.
                assets = this.assetRepository.GetAssetByAssetUnique(assetUniques, dbContext)
                    .Where(x => string.IsNullOrEmpty(x.IPAddress))
                    .ToList();

                //Extra checks if no assets were found by AssetUnique
                if (!assets.Any() && FeatureTogglesProvider.IsNewNonWindowsMergingLogicEnabled && !string.IsNullOrEmpty(macAddress))
                {
                    // When the feature toggle is on and a MAC address exists, this lookup matches
                    // on MAC and serial number, and it keeps only assets that do have an IP
                    // address.
                    assets = this.assetRepository.GetAssetsByMacAddressAndSerial(macAddress, device.SerialNumber, dbContext)
                        .Where(x => !string.IsNullOrEmpty(x.IPAddress))
                        .ToList();
                }

                if (!assets.Any() && !string.IsNullOrEmpty(macAddress))
                {
                    // The last lookup matches on IP and MAC, then drops assets whose serial number
                    // conflicts with the device's. For example, stored "S2" against device "S1" is
                    // dropped, "S1" against "S1" is kept, and an empty serial on either side is
                    // kept. This lookup and the previous one need a MAC address, so with only an
                    // IP address available, just the AssetUnique lookup runs.
                    assets = this.assetRepository.GetAssetsByIpAndMacAddress(ip, macAddress, dbContext)
                        .Where(x => string.IsNullOrEmpty(x.SerialNumber) || string.IsNullOrEmpty(device.SerialNumber) || x.SerialNumber == device.SerialNumber)
                        .ToList();
                }
            }

            Logger.LogSection(LogSection.Scanning, LogLevel.Debug,
                $"Found [{assets.Count()}] assets with IP [{ip}] or MAC address [{macAddress}]", LoggingType.Verbose);

            var firstAsset = assets.FirstOrDefault();
            // AssetID is always overwritten here: it becomes null when no lookup found a match,
            // and otherwise takes the first match's Id as a string.
            device.AssetID = firstAsset?.Id.ToString();

            // The stored AssetUnique replaces the computed one only when it is non-empty, so a
            // matched asset keeps its existing identity key.
            if (firstAsset != null && !string.IsNullOrEmpty(firstAsset.AssetUnique))
            {
                device.AssetUnique = firstAsset.AssetUnique;
            }
        }

        /// <summary>
        /// Copies every wait-time row onto the device, keyed by CODE and ignoring case. If two CODE
        /// values differ only in case, ToDictionary throws.
        /// </summary>
        private void LoadWaitTimes(IScanningAsset device)
        {
            device.TblWaitTime = this.scanConfig.TsysWaitTime.GetData().ToDictionary(
                k => k.CODE,
                v => v,
                StringComparer.OrdinalIgnoreCase);
        }

        private void LoadLastScannedTimes(IScanningAsset device)
        {
            using (IDbContext dbContext = this.dbContextFactory.Create(this.db.NewDbConnection(208, StringLookup.bfa(1317180157), StringLookup.bfa(1317179788)), 208, StringLookup.bfa(1317180157), StringLookup.bfa(1317179788)))
            {
                // Uses the numeric asset id set by ResolveExistingAsset. Its own context and
                // connection are disposed right after the read.
                device.SectionLastScannedTimes = this.assetManager.GetLastScannedTimes(device.AssetIdNumeric, dbContext);
            }
        }

        /// <summary>
        /// Only rows with FLAG set are returned, keyed by SCAN_PRIO. Two flagged rows with the same
        /// SCAN_PRIO would make ToDictionary throw.
        /// </summary>
        private Dictionary<int, ScannedItemInterval> BuildWaitTimeDictionary()
        {
            return this.scanConfig.TsysWaitTime.GetData().Where(x => x.FLAG).ToDictionary(
                x => x.SCAN_PRIO,
                x => x);
        }

        /// <summary>
        /// Nothing is written when the device carries no Linux scan result. Otherwise every section
        /// handler gets the same asset id, connection and timestamp.
        /// </summary>
        public void SaveLinuxInfo(ScanningAsset myDevice, IDbConnection sqlCon)
        {
            if (myDevice.LinuxScanResult == null)
            {
                return;
            }

            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Start LINUX info", LoggingType.Verbose);

            var assetId = myDevice.AssetIdNumeric;
            // Reading the time once from the database means all sections and last-scan records
            // written in this call share one timestamp.
            DateTime lastChangeDateTime = this.dateTimeService.GetDatabaseDateTime();
            LinuxScanResult linuxScanResult = myDevice.LinuxScanResult;
            // Rebuilt on each save, so ShouldScanItem calls made by the handlers below see current
            // wait-time settings.
            this.waitTimeCache = this.scanConfig.TsysWaitTime.GetData().ToDictionary(
                k => k.CODE,
                v => v,
                StringComparer.OrdinalIgnoreCase);

            // Get baseboard information
            this.ProcessBaseboardInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get BIOS information
            this.ProcessBiosInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get enclosure information
            this.ProcessEnclosureInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get graphics cards information
            this.ProcessGraphicsCardsInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get hard disks information
            this.ProcessHardDisksInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get memory controller information
            this.ProcessMemoryControllerInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get memory devices information
            this.ProcessMemoryDevicesInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get memory modules information
            this.ProcessMemoryModulesInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get network detection information
            this.ProcessNetworkDetectionsInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get optical drives information
            this.ProcessOpticalDrivesInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get PciCards information
            this.ProcessPciCardsInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get physical processor information
            this.ProcessPhysicalProcessorsInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime, myDevice.ScanMethod);

            // Get processor information
            this.ProcessProcessorsInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime, myDevice.ScanMethod);

            // Get software information
            this.ProcessSoftwareInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get sound card information
            this.ProcessSoundCardsInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get system information
            this.ProcessSystemInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get volume information
            this.ProcessVolumesInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get volume group information
            this.ProcessVolumeGroupsInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Get FileInfos informations
            this.ProcessFileInfos(linuxScanResult, assetId, sqlCon, lastChangeDateTime, myDevice.ScanMethod);

            // Get Users informations
            this.ProcessUsersInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime, myDevice.ScanMethod);

            // Get UserLogons informations
            this.ProcessUserLogonsInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime, myDevice.ScanMethod);

            // Get Groups informations
            this.ProcessGroupsInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime, myDevice.ScanMethod);

            //Get Group - UserGroupMembership informations
            this.ProcessUserGroupMembershipsInfo(linuxScanResult, assetId, sqlCon, myDevice.ScanMethod);

            // Get Physical HardDisks information
            this.ProcessPhysicalHardDisksInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);


            // Runs after all section handlers and before the last-scan times are recorded. It
            // receives the same result, asset id, connection and timestamp as the handlers.
            this.UpdateAssetWithExtraGeneralInfo(linuxScanResult, assetId, sqlCon, lastChangeDateTime);

            // Update Last Scan time
            this.SaveLastScanTime(linuxScanResult.LastScanInfos, assetId, sqlCon, lastChangeDateTime);

            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "End LINUX info", LoggingType.Verbose);
        }

        /// <summary>
        /// Returns false when the code is not configured or the scan method is SemiDeep. For
        /// VTManagerFix, the item is scanned when its mode is Enabled or ExPWSOnly; for any other
        /// method, when its mode is Enabled or VTManagerScanOnly. For example, a code with mode
        /// ExPWSOnly gives true under VTManagerFix and false under Deep.
        /// </summary>
        private bool ShouldScanItem(string parameter, ScanMethod scanMethod)
        {
            bool scan = false;

            if (this.waitTimeCache is null)
            {
                this.waitTimeCache = this.scanConfig.TsysWaitTime.GetData().ToDictionary(
                    k => k.CODE,
                    v => v,
                    StringComparer.OrdinalIgnoreCase);
            }

            if (this.waitTimeCache.ContainsKey(parameter) && scanMethod != ScanMethod.SemiDeep)
            {
                if (scanMethod == ScanMethod.VTManagerFix)
                {
                    scan = this.waitTimeCache[parameter].Mode == ScanItemMode.Enabled || this.waitTimeCache[parameter].Mode == ScanItemMode.ExPWSOnly;
                }
                else
                {
                    scan = this.waitTimeCache[parameter].Mode == ScanItemMode.Enabled || this.waitTimeCache[parameter].Mode == ScanItemMode.VTManagerScanOnly;
                }
            }

            return scan;
        }

        /// <summary>
        /// For each scan info, this deletes any existing record for the same asset and code, then
        /// adds a new one, so each code keeps at most one record per asset. Every new record gets
        /// the shared timestamp and its own total scan time. The list must not be null, or the
        /// foreach throws.
        /// </summary>
        public void SaveLastScanTime(List<LinuxLastScanInfo> lastScanInfos, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            using (IDbContext dbContext = this.dbContextFactory.Create(sqlCon, 289, StringLookup.bfa(1317180276), StringLookup.bfa(1317179788)))
            {
                foreach (var scanInfo in lastScanInfos)
                {
                    var oldLastScan = this.lastScanRepository.GetLastScanByAssetIdAndCode(assetId, scanInfo.WaitTimeType, dbContext);

                    if (oldLastScan != null)
                    {
                        this.lastScanRepository.RemoveAndSave(oldLastScan, dbContext);
                    }

                    var newLastScan = new LastScan
                    {
                        AssetID = assetId,
                        CFGcode = (int)scanInfo.WaitTimeType,
                        Lasttime = lastChangeDateTime,
                        Scantime = scanInfo.ScanTimeTotal
                    };

                    this.lastScanRepository.AddAndSave(newLastScan, dbContext);
                }
            }
        }

        /// <summary>
        /// A missing section entry counts as not scanned. Each skipped section is logged at debug
        /// level.
        /// </summary>
        private static bool IsSectionScanned(LinuxSectionInfo sectionInfo, LinuxSection section)
        {
            var scanned = sectionInfo?.SectionScanned ?? false;

            if (!scanned)
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Debug, $"{section} skipped, because scan didn't complete with success.", LoggingType.Verbose);
            }

            return scanned;
        }

        public void ProcessBaseboardInfo(LinuxScanResult linuxScanResult, int assetId, IDbConnection sqlCon, DateTime lastChangeDateTime)
        {
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Start LINUX baseboard", LoggingType.Verbose);

            // If the section is missing or failed, the method returns without touching stored
            // data, so the previous baseboard rows stay in place.
            if (!IsSectionScanned(linuxScanResult.SectionInfos.FirstOrDefault(x => x.Section == LinuxSection.BaseBoard), LinuxSection.BaseBoard))
            {
                return;
            }

            if (linuxScanResult.Baseboard != null)
            {
                this.SaveBaseboard(linuxScanResult, assetId, sqlCon, lastChangeDateTime);
            }
            else
            {
                // The scan succeeded but reported no baseboard, so any baseboard rows stored for
                // this asset are deleted.
                this.DeleteSectionByAssetId<LinuxBaseboard>(assetId, sqlCon, this.baseboardRepository, LinuxSection.BaseBoard);
            }
        }
    }
}
