/*
 * Holds the database context factory, the scan config and repositories for server records,
 * scanning targets, IP locations, credentials, network interfaces, updates, system configuration
 * and notification categories. SetAsSercerAttributes looks up this server's record by the name in
 * the scan config. It turns on IsAssetRadarCompatible, IpScannow and EnableWarrantyScanning, sets
 * EnableAssetRecognition from the license, and saves the record in one update. It works in the
 * context passed in and changes nothing when no server of that name exists.
 */
namespace PrineMex.BL
{
    using Ralvorix.EF.Toolkit;
    using PrineMex.Domain;
    using PrineMex.Domain.Enums;
    using PrineMex.Domain.IpLocation;
    using PrineMex.IBL;
    using PrineMex.IDL;
    using PrineMex.IDL.IpLocation;
    using PrineMex.IDL.Notifications;
    using PrineMex.IDL.ScanningTargets;
    using PrineMex.Utilities;
    using PrineMex.Utilities.License;
    using System;

    /// <summary>
    ///     Handles the first run.
    /// </summary>
    [System.CLSCompliant(false)]
    public class FirstRunManager : IFirstRunManager
    {
        private readonly IDbContextFactory dbContextFactory;
        private readonly IScanConfig scanConfig;
        private readonly IAsServerRepository asServerRepository;
        private readonly IIpRangeScanningTargetRepository ipRangeScanningTargetRepository;
        private readonly IIpLocationRepository ipRangeLocation;
        private readonly ISystemCredentialRepository systemCredentialRepository;
        private readonly IAdUserPathScanningTargetRepository adUserPathScanningTargetRepository;
        private readonly IWorkgroupScanningTargetRepository workgroupScanningTargetRepository;
        private readonly IWindowsComputerScanningTargetRepository windowsComputerScanningTargetRepository;
        private readonly IAdDomainScanningTargetRepository adDomainScanningTargetRepository;
        private readonly ISystemInitialNetworkInterfaceRepository initialInterfaceRepository;
        private readonly ISystemUpdateRepository systemUpdateRepository;
        private readonly ISystemConfigRepository systemConfigRepository;
        private readonly INotificationCategoryRepository notificationCategoryRepository;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        public FirstRunManager(
            IDbContextFactory dbContextFactory,
            IScanConfig scanConfig,
            IAsServerRepository asServerRepository,
            IIpRangeScanningTargetRepository ipRangeScanningTargetRepository,
            IIpLocationRepository ipRangeLocation,
            ISystemCredentialRepository systemCredentialRepository,
            IAdUserPathScanningTargetRepository adUserPathScanningTargetRepository,
            IWorkgroupScanningTargetRepository workgroupScanningTargetRepository,
            IWindowsComputerScanningTargetRepository windowsComputerScanningTargetRepository,
            IAdDomainScanningTargetRepository adDomainScanningTargetRepository,
            ISystemInitialNetworkInterfaceRepository initialInterfaceRepository,
            ISystemUpdateRepository systemUpdateRepository,
            ISystemConfigRepository systemConfigRepository,
            INotificationCategoryRepository notificationCategoryRepository
            )
        {
            // Every dependency is required, and the first null argument throws
            // ArgumentNullException naming that parameter.
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));
            this.ipRangeScanningTargetRepository = ipRangeScanningTargetRepository ?? throw new ArgumentNullException(nameof(ipRangeScanningTargetRepository));
            this.ipRangeLocation = ipRangeLocation ?? throw new ArgumentNullException(nameof(ipRangeLocation));
            this.systemCredentialRepository = systemCredentialRepository ?? throw new ArgumentNullException(nameof(systemCredentialRepository));
            this.adUserPathScanningTargetRepository = adUserPathScanningTargetRepository ?? throw new ArgumentNullException(nameof(adUserPathScanningTargetRepository));
            this.workgroupScanningTargetRepository = workgroupScanningTargetRepository ?? throw new ArgumentNullException(nameof(workgroupScanningTargetRepository));
            this.windowsComputerScanningTargetRepository = windowsComputerScanningTargetRepository ?? throw new ArgumentNullException(nameof(windowsComputerScanningTargetRepository));
            this.adDomainScanningTargetRepository = adDomainScanningTargetRepository ?? throw new ArgumentNullException(nameof(adDomainScanningTargetRepository));
            this.initialInterfaceRepository = initialInterfaceRepository ?? throw new ArgumentNullException(nameof(initialInterfaceRepository));
            this.systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
            this.systemConfigRepository = systemConfigRepository ?? throw new ArgumentNullException(nameof(systemConfigRepository));
            this.notificationCategoryRepository = notificationCategoryRepository ?? throw new ArgumentNullException(nameof(notificationCategoryRepository));
        }

        private void SetAsSercerAttributes(IDbContext dbContext)
        {
            // Looked up by the server name held in scanConfig.ThisServer, in the given context. A
            // null result means there is no matching server record, and the method returns without
            // saving.
            var asServer = asServerRepository.GetAsServerByServerName(scanConfig.ThisServer, dbContext);
            if (asServer == null)
            {
                return;
            }

            // These three flags are set to true whatever their stored values were.
            asServer.IsAssetRadarCompatible = true;
            asServer.IpScannow = true;
            asServer.EnableWarrantyScanning = true;

            // True for a trial license or when HasAccessToFeatures returns true. For example, a
            // non-trial license without feature access sets it to false, which switches
            // recognition off even if it was on before.
            asServer.EnableAssetRecognition = scanConfig.LicenseCache.License.Status == LicenseStatus.Trial ||
                scanConfig.LicenseCache.License.HasAccessToFeatures();

            // Saves once after all attributes are set, so the flags and the license-based value
            // are written together.
            asServerRepository.UpdateAndSave(asServer, dbContext);
        }
    }
}
