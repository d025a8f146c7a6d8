/*
 * Builds one finished Entity Framework Core model for DatabaseContext entirely in code, so a
 * context can be handed a prebuilt model. A static constructor creates the single instance and
 * runs Initialize, on a dedicated large-stack thread unless an AppContext switch says otherwise.
 * It then finalizes the instance and publishes it through Instance. Initialize runs four passes
 * that share its locals: create all 386 entity types, add foreign keys between them, add
 * many-to-many skip navigations through join types, then add per-type and model-wide annotations.
 * Each pass needs what the earlier ones made, so the pass order must be kept.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Numerics;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.Data.SqlClient;
using Microsoft.Data.SqlTypes;
#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Ties this model to DatabaseContext as the context type it describes. It derives from
    /// RuntimeModel, the Entity Framework Core model type that is filled once in code and
    /// afterwards only read.
    /// </summary>
    [DbContext(typeof(DatabaseContext))]
    public class DatabaseContextModel : RuntimeModel
    {
        /// <summary>
        /// A static field initializer runs before the static constructor body, so this value is
        /// ready for the branch there. It is true only when the switch exists and is set to true.
        /// TryGetSwitch returns false for an unset switch, and an explicit false leaves enabled
        /// false, so both cases take the worker-thread path. Because the field is static readonly,
        /// changing the switch after the type has initialized has no effect in this process.
        /// </summary>
        private static readonly bool useRuntimeModelInitializationLogging =
            AppContext.TryGetSwitch("Microsoft.EntityFrameworkCore.Diagnostics.UseRuntimeModelInitializationLogging", out var enabled) && enabled;

        /// <summary>
        /// The runtime runs this at most once per application domain, the first time the type is
        /// touched, and serializes it, so concurrent first readers all get the same Instance. If it
        /// throws, the runtime wraps the exception in TypeInitializationException. Every later use
        /// of the type then fails the same way, with no retry.
        /// </summary>
        static DatabaseContextModel()
        {
            // The new instance holds no entity types yet; Initialize adds all of them.
            // FinalizeModel is applied only afterwards.
            var instance = new DatabaseContextModel();
        
            // With the switch on, Initialize runs directly on whichever thread triggered type
            // initialization, using that thread's own stack.
            if (useRuntimeModelInitializationLogging)
            {
                // On this path, an exception from Initialize leaves the static constructor and
                // reaches the first caller as TypeInitializationException.
                instance.Initialize();
            }
            else
            {
                // Otherwise Initialize runs on a new thread whose maximum stack is 10 * 1024 *
                // 1024 = 10,485,760 bytes. The very long Initialize body and the hundreds of calls
                // it makes then do not depend on the caller's stack size. The lambda captures the
                // local instance, so the worker fills the same object the constructor later
                // finalizes.
                var thread = new Thread(() => instance.Initialize(), 10 * 1024 * 1024);
                // Start followed by Join makes this path synchronous. The constructor does not
                // reach FinalizeModel until the worker has finished every pass.
                thread.Start();
                // Join does not carry exceptions back. If Initialize throws on the worker, that
                // exception is unhandled on that thread, which in .NET ends the process instead of
                // surfacing here as TypeInitializationException.
                thread.Join();
            }

            // FinalizeModel runs only after Initialize has completed on either path, and returns
            // IModel. The cast throws InvalidCastException if the returned object is not a
            // DatabaseContextModel. This is the only assignment to Instance, so every reader after
            // type initialization sees the same finalized model.
            Instance = (DatabaseContextModel)instance.FinalizeModel();
        }

        /// <summary>
        /// Private, so the static constructor is the only creator and Instance the only model
        /// object. skipDetectChanges: false tells EF Core not to skip change detection for this
        /// model, and modelId is a fixed Guid naming this model. entityTypeCount 386 equals the
        /// number of Create calls in Initialize and should move with them when entity types are
        /// added or removed. typeConfigurationCount 0 matches Initialize adding no type
        /// configurations.
        /// </summary>
        private DatabaseContextModel()
            : base(skipDetectChanges: false, modelId: new Guid("3f025fe3-9d20-46d0-8614-1ebb9bf1d563"), entityTypeCount: 386, typeConfigurationCount: 0)
        {
        }
        /// <summary>
        /// The first read triggers the static constructor and pays the whole build cost. Later
        /// reads return the same cached model, and the private setter keeps outside code from
        /// replacing it.
        /// </summary>
        public static IModel Instance { get; private set; }
    
        /// <summary>
        /// Private and called only from the static constructor, on a freshly constructed instance,
        /// before FinalizeModel. Each local below is the RuntimeEntityType returned by one Create
        /// call, reused by the foreign-key, skip-navigation and annotation passes further down. The
        /// local names do not follow the classes they come from, so find a local by the Create call
        /// that assigns it, never by its name.
        /// </summary>
        private void Initialize()
        {
            // First pass: each Create call adds one entity type to this model and returns it. All
            // 386 are created before any relationship, because a foreign key needs its dependent
            // and its principal to exist already, and many principals appear further down this
            // list. For example, Container is created before Asset yet later gets a foreign key to
            // it.
            RuntimeEntityType deviceEntityType15 = AmiEntityType.Create(this);
            // awsEntityType holds AwsNetworkInterface, the principal for IpAddress.
            // AwsNetworkInterface itself depends on Instance.
            RuntimeEntityType awsEntityType = AwsNetworkInterfaceEntityType.Create(this);
            RuntimeEntityType deviceEntityType16 = AwsRegionEntityType.Create(this);
            // awsEntityType1 holds AwsSubnet, the principal for SubnetIpv6Cidr and one of
            // Instance's five foreign keys. AwsSubnet depends on Container.
            RuntimeEntityType awsEntityType1 = AwsSubnetEntityType.Create(this);
            // deviceEntityType17 holds Container, the principal for AwsSubnet, SecurityGroup and
            // one of Instance's foreign keys. Container in turn depends on Asset.
            RuntimeEntityType deviceEntityType17 = ContainerEntityType.Create(this);
            RuntimeEntityType deviceEntityType18 = ElasticGpuEntityType.Create(this);
            RuntimeEntityType deviceEntityType19 = HostEntityType.Create(this);
            // deviceEntityType20 holds Instance, the most linked type of this group. It depends on
            // five principals and is the principal for AwsNetworkInterface, ElasticGpu,
            // ProductCode, Tag, Volume and the Instance side of TblAWSInstanceSecurityGroup.
            RuntimeEntityType deviceEntityType20 = InstanceEntityType.Create(this);
            RuntimeEntityType deviceEntityType21 = IpAddressEntityType.Create(this);
            RuntimeEntityType deviceEntityType22 = ProductCodeEntityType.Create(this);
            // securityGroupEntityType holds SecurityGroup, principal for SecurityGroupPermission
            // and the other side of the Instance–SecurityGroup many-to-many link.
            RuntimeEntityType securityGroupEntityType = SecurityGroupEntityType.Create(this);
            RuntimeEntityType awsEntityType2 = SecurityGroupPermissionEntityType.Create(this);
            RuntimeEntityType deviceEntityType23 = SecurityGroupPermissionIpRangeEntityType.Create(this);
            RuntimeEntityType deviceEntityType24 = SubnetIpv6CidrEntityType.Create(this);
            RuntimeEntityType deviceEntityType25 = TagEntityType.Create(this);
            RuntimeEntityType deviceEntityType26 = VolumeEntityType.Create(this);
            RuntimeEntityType deviceEntityType27 = AdComputerEntityType.Create(this);
            RuntimeEntityType deviceEntityType28 = AdDomainOuEntityType.Create(this);
            RuntimeEntityType deviceEntityType29 = AdDomainSiteEntityType.Create(this);
            RuntimeEntityType deviceEntityType30 = AdGroupEntityType.Create(this);
            // computerSystemEntityType holds AdObject, the principal for AdComputer and AdGroup.
            RuntimeEntityType computerSystemEntityType = AdObjectEntityType.Create(this);
            RuntimeEntityType azureEntityType = AdPropertyEntityType.Create(this);
            RuntimeEntityType deviceEntityType123 = AdUserEntityType.Create(this);
            RuntimeEntityType awsEntityType3 = BitLockerRecoveryKeyEntityType.Create(this);
            // computerSystemEntityType1 holds LdapConfiguration, the principal for
            // LdapConfigurationServer in the next local.
            RuntimeEntityType computerSystemEntityType1 = LdapConfigurationEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType2 = LdapConfigurationServerEntityType.Create(this);
            RuntimeEntityType totEntityType = WebsiteAdGroupEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType3 = AixVitalProductDataEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType4 = MailConfigEntityType.Create(this);
            RuntimeEntityType deviceEntityType124 = AntivirusEntityType.Create(this);
            // deviceEntityType125 holds AsServer. The AdDomain, AdUserPath, AssetType,
            // BaseEventLog, IpRange, WindowsComputerBase and Workgroup scanning targets each have
            // a foreign key to it, as do EchoGroupUrl and EchoRelayConfig.
            RuntimeEntityType deviceEntityType125 = AsServerEntityType.Create(this);
            // deviceEntityType126 holds Asset, the principal with by far the most dependents in
            // this model: hardware, software, driver, Linux, Azure, Sccm, cluster and many other
            // detail types point to it. A change to Asset's key reaches every one of those foreign
            // keys.
            RuntimeEntityType deviceEntityType126 = AssetEntityType.Create(this);
            RuntimeEntityType deviceEntityType127 = AssetChangeLogEntityType.Create(this);
            RuntimeEntityType deviceEntityType128 = AssetCommentEntityType.Create(this);
            RuntimeEntityType deviceEntityType129 = AssetCustomEntityType.Create(this);
            // computerSystemEntityType5 holds AssetExclusionReason, one of the two principals of
            // AssetTypeExclude.
            RuntimeEntityType computerSystemEntityType5 = AssetExclusionReasonEntityType.Create(this);
            RuntimeEntityType deviceEntityType130 = AssetTypeExcludeEntityType.Create(this);
            RuntimeEntityType deviceEntityType131 = IpExclusionEntityType.Create(this);
            RuntimeEntityType deviceEntityType132 = WindowsComputerExclusionEntityType.Create(this);
            RuntimeEntityType deviceEntityType133 = WindowsEventExclusionEntityType.Create(this);
            RuntimeEntityType deviceEntityType134 = WorkgroupOrDomainExclusionEntityType.Create(this);
            // deviceEntityType135 holds AssetGroup, linked many-to-many with Asset through
            // TblAssetGroupLink. It is also the principal for AssetGroupFilter, OidTarget,
            // PerformanceCounterTarget and AssetTypeScanningTarget.
            RuntimeEntityType deviceEntityType135 = AssetGroupEntityType.Create(this);
            RuntimeEntityType deviceEntityType136 = AssetMacAddressEntityType.Create(this);
            RuntimeEntityType deviceEntityType137 = AssetNetworkEntityType.Create(this);
            RuntimeEntityType deviceEntityType138 = AssetRelationEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType6 = AssetRelationTypeEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType7 = AssetStateEntityType.Create(this);
            // computerSystemEntityType8 holds AssetType, the principal for AssetTypeExclude and
            // PowershellDefinition.
            RuntimeEntityType computerSystemEntityType8 = AssetTypeEntityType.Create(this);
            RuntimeEntityType deviceEntityType139 = AssetUserRelationEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType9 = AutoUpdateConfigEntityType.Create(this);
            RuntimeEntityType deviceEntityType140 = AutorunEntityType.Create(this);
            RuntimeEntityType deviceEntityType141 = AutorunLocEntityType.Create(this);
            RuntimeEntityType deviceEntityType142 = AutorunUniEntityType.Create(this);
            // azureAdObjectEntityType holds AzureAdContainer, the principal for AzureAdObject,
            // AzureAdOrganization and one foreign key of AzureAdGroupMembership.
            RuntimeEntityType azureAdObjectEntityType = AzureAdContainerEntityType.Create(this);
            RuntimeEntityType deviceEntityType143 = AzureAdDeviceEntityType.Create(this);
            RuntimeEntityType deviceEntityType144 = AzureAdGroupEntityType.Create(this);
            RuntimeEntityType azureAdObjectEntityType1 = AzureAdGroupMembershipEntityType.Create(this);
            // computerSystemEntityType10 holds AzureAdObject. AzureAdDevice, AzureAdGroup,
            // AzureAdUser and two separate foreign keys of AzureAdGroupMembership point to it.
            RuntimeEntityType computerSystemEntityType10 = AzureAdObjectEntityType.Create(this);
            RuntimeEntityType deviceEntityType145 = AzureAdOrganizationEntityType.Create(this);
            // deviceEntityType146 holds AzureAdScanningTarget, which depends on ScanSchedule and
            // is the target side of AzureAdScanningTargetCredential.
            RuntimeEntityType deviceEntityType146 = AzureAdScanningTargetEntityType.Create(this);
            RuntimeEntityType deviceEntityType147 = AzureAdUserEntityType.Create(this);
            RuntimeEntityType azureEntityType1 = AzureScanningFilterEntityType.Create(this);
            RuntimeEntityType deviceEntityType148 = AzureVirtualMachineEntityType.Create(this);
            RuntimeEntityType deviceEntityType149 = DataDiskEntityType.Create(this);
            RuntimeEntityType deviceEntityType150 = DiskEntityType.Create(this);
            RuntimeEntityType deviceEntityType151 = NetworkEntityType.Create(this);
            RuntimeEntityType deviceEntityType152 = NetworkInterfaceEntityType.Create(this);
            RuntimeEntityType deviceEntityType153 = NetworkInterfaceIpConfigurationEntityType.Create(this);
            RuntimeEntityType deviceEntityType154 = NetworkSecurityGroupEntityType.Create(this);
            // deviceEntityType155 holds ResourceGroup, the principal for AzureVirtualMachine,
            // Disk, Network, NetworkInterface and NetworkSecurityGroup. ResourceGroup itself
            // depends on Asset.
            RuntimeEntityType deviceEntityType155 = ResourceGroupEntityType.Create(this);
            RuntimeEntityType deviceEntityType156 = SecurityRuleEntityType.Create(this);
            RuntimeEntityType deviceEntityType157 = SubnetEntityType.Create(this);
            RuntimeEntityType deviceEntityType158 = SubnetIpConfigurationEntityType.Create(this);
            RuntimeEntityType deviceEntityType159 = VirtualMachineExtensionEntityType.Create(this);
            RuntimeEntityType deviceEntityType160 = BootConfigurationEntityType.Create(this);
            RuntimeEntityType deviceEntityType161 = BootConfigurationUniEntityType.Create(this);
            // computerSystemEntityType11 holds Certificate, the principal for
            // CertificateEnhancedKeyUsage, CertificateKeyUsage and CertificateLocation.
            RuntimeEntityType computerSystemEntityType11 = CertificateEntityType.Create(this);
            RuntimeEntityType deviceEntityType162 = CertificateEnhancedKeyUsageEntityType.Create(this);
            RuntimeEntityType deviceEntityType163 = CertificateKeyUsageEntityType.Create(this);
            RuntimeEntityType deviceEntityType164 = CertificateLocationEntityType.Create(this);
            // deviceEntityType165 holds ChromeOs. The next four locals hold its dependents, two of
            // them under names that do not start with device.
            RuntimeEntityType deviceEntityType165 = ChromeOsEntityType.Create(this);
            RuntimeEntityType chromeOsEntityType = ChromeOsActiveTimeRangeEntityType.Create(this);
            RuntimeEntityType deviceEntityType166 = ChromeOsRecentUserEntityType.Create(this);
            RuntimeEntityType deviceEntityType167 = ChromeOsTpmEntityType.Create(this);
            RuntimeEntityType totEntityType1 = ChromeOsVolumeEntityType.Create(this);
            RuntimeEntityType deviceEntityType168 = CiscoAccessPointEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType12 = CiscoWirelessClientEntityType.Create(this);
            RuntimeEntityType deviceEntityType169 = CitrixApplianceEntityType.Create(this);
            // citrixEntityType holds CitrixGuest, and citrixEntityType1 to citrixEntityType4 below
            // hold CitrixHost, CitrixNetwork, CitrixPhysicalInterface and CitrixPool, in that
            // order.
            RuntimeEntityType citrixEntityType = CitrixGuestEntityType.Create(this);
            RuntimeEntityType deviceEntityType170 = CitrixGuestExtraInfoEntityType.Create(this);
            RuntimeEntityType citrixEntityType1 = CitrixHostEntityType.Create(this);
            RuntimeEntityType deviceEntityType171 = CitrixHostCrashDumpEntityType.Create(this);
            RuntimeEntityType deviceEntityType172 = CitrixHostExtraInfoEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType13 = CitrixHostPatchEntityType.Create(this);
            RuntimeEntityType deviceEntityType173 = CitrixHostPhysicalCpuEntityType.Create(this);
            RuntimeEntityType citrixEntityType2 = CitrixNetworkEntityType.Create(this);
            RuntimeEntityType deviceEntityType174 = CitrixPciEntityType.Create(this);
            RuntimeEntityType deviceEntityType175 = CitrixPhysicalBlockDeviceEntityType.Create(this);
            RuntimeEntityType citrixEntityType3 = CitrixPhysicalInterfaceEntityType.Create(this);
            // citrixEntityType4 holds CitrixPool, the top principal of the types named Citrix.
            // CitrixAppliance, CitrixHost, CitrixNetwork, CitrixPhysicalInterface,
            // CitrixVirtualInterface, CitrixTemplate, CitrixUser and three pool detail types all
            // point to it.
            RuntimeEntityType citrixEntityType4 = CitrixPoolEntityType.Create(this);
            RuntimeEntityType deviceEntityType176 = CitrixPoolOtherConfigurationEntityType.Create(this);
            RuntimeEntityType deviceEntityType177 = CitrixPoolPatchEntityType.Create(this);
            RuntimeEntityType deviceEntityType178 = CitrixPoolRestrictionEntityType.Create(this);
            // deviceEntityType179 holds CitrixStorage, which depends on CitrixHost and is the
            // principal for CitrixPhysicalBlockDevice and CitrixVirtualDiskImage.
            RuntimeEntityType deviceEntityType179 = CitrixStorageEntityType.Create(this);
            RuntimeEntityType deviceEntityType180 = CitrixTemplateEntityType.Create(this);
            RuntimeEntityType deviceEntityType181 = CitrixUserEntityType.Create(this);
            RuntimeEntityType deviceEntityType182 = CitrixVirtualBlockDeviceEntityType.Create(this);
            RuntimeEntityType deviceEntityType183 = CitrixVirtualDiskImageEntityType.Create(this);
            // deviceEntityType184 holds CitrixVirtualInterface, principal for
            // CitrixVirtualInterfaceAddress and one side of two many-to-many links, with
            // CitrixGuest and with CitrixNetwork.
            RuntimeEntityType deviceEntityType184 = CitrixVirtualInterfaceEntityType.Create(this);
            RuntimeEntityType deviceEntityType185 = CitrixVirtualInterfaceAddressEntityType.Create(this);
            RuntimeEntityType deviceEntityType186 = ComputerSystemEntityType.Create(this);
            RuntimeEntityType deviceEntityType187 = CleanupConfigurationEntityType.Create(this);
            RuntimeEntityType deviceEntityType188 = LicenseTokenEntityType.Create(this);
            RuntimeEntityType deviceEntityType189 = RecognitionConfigurationEntityType.Create(this);
            RuntimeEntityType deviceEntityType190 = RecognitionPrerequisitesEntityType.Create(this);
            RuntimeEntityType deviceEntityType191 = RemoteConfigurationEntityType.Create(this);
            RuntimeEntityType deviceEntityType192 = DbObjectEntityType.Create(this);
            RuntimeEntityType deviceEntityType193 = PackageStepConditionEntityType.Create(this);
            RuntimeEntityType deviceEntityType194 = PnpSignedDriverEntityType.Create(this);
            RuntimeEntityType deviceEntityType195 = PnpSignedDriverUniEntityType.Create(this);
            RuntimeEntityType deviceEntityType196 = PrinterDriverEntityType.Create(this);
            RuntimeEntityType deviceEntityType197 = PrinterDriverDeviceEntityType.Create(this);
            RuntimeEntityType deviceEntityType198 = PrinterDriverUniEntityType.Create(this);
            RuntimeEntityType deviceEntityType199 = SystemDriverEntityType.Create(this);
            RuntimeEntityType deviceEntityType200 = SystemDriverPnpEntityEntityType.Create(this);
            RuntimeEntityType deviceEntityType201 = SystemDriverUniEntityType.Create(this);
            RuntimeEntityType deviceEntityType202 = EchoAssetEntityType.Create(this);
            RuntimeEntityType deviceEntityType203 = EchoGroupEntityType.Create(this);
            RuntimeEntityType deviceEntityType204 = EchoGroupUrlEntityType.Create(this);
            RuntimeEntityType deviceEntityType205 = EchoRelayConfigEntityType.Create(this);
            RuntimeEntityType deviceEntityType206 = EchoUrlEntityType.Create(this);
            RuntimeEntityType deviceEntityType207 = ErrorEntityType.Create(this);
            // exchangeEntityType5 holds ExchangeActiveSyncDevice. The unnumbered
            // exchangeEntityType in the next line holds ExchangeGroup, so the suffixes here do not
            // follow the order of the Create calls.
            RuntimeEntityType exchangeEntityType5 = ExchangeActiveSyncDeviceEntityType.Create(this);
            RuntimeEntityType exchangeEntityType = ExchangeGroupEntityType.Create(this);
            RuntimeEntityType deviceEntityType208 = ExchangeGroupMemberEntityType.Create(this);
            RuntimeEntityType exchangeEntityType1 = ExchangeLicenseEntityType.Create(this);
            RuntimeEntityType exchangeEntityType2 = ExchangeMailboxEntityType.Create(this);
            RuntimeEntityType deviceEntityType209 = ExchangeMailboxAddressEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType14 = ExchangeMailboxStatisticsEntityType.Create(this);
            // exchangeEntityType3 holds ExchangeServer, the principal for
            // ExchangeActiveSyncDevice, ExchangeGroup, ExchangeLicense, ExchangeMailbox and
            // ExchangeUser.
            RuntimeEntityType exchangeEntityType3 = ExchangeServerEntityType.Create(this);
            RuntimeEntityType exchangeEntityType4 = ExchangeUserEntityType.Create(this);
            RuntimeEntityType deviceEntityType210 = ExtendedDisplayUniEntityType.Create(this);
            RuntimeEntityType deviceEntityType211 = FeatureEntityType.Create(this);
            RuntimeEntityType deviceEntityType212 = FeatureUniEntityType.Create(this);
            RuntimeEntityType deviceEntityType213 = FileVersionEntityType.Create(this);
            RuntimeEntityType deviceEntityType214 = GatedMigrationEntityType.Create(this);
            RuntimeEntityType deviceEntityType215 = GroupEntityType.Create(this);
            RuntimeEntityType deviceEntityType216 = GroupUniEntityType.Create(this);
            // The hyperVEntityType local holds EmailAccount; the next two locals hold HyperVGuest
            // and HyperVLog. EmailAccount takes part in no foreign key or skip navigation below,
            // only in the annotation pass.
            RuntimeEntityType hyperVEntityType = EmailAccountEntityType.Create(this);
            RuntimeEntityType hyperVEntityType1 = HyperVGuestEntityType.Create(this);
            RuntimeEntityType hyperVEntityType2 = HyperVLogEntityType.Create(this);
            RuntimeEntityType deviceEntityType217 = ItScannedByEntityType.Create(this);
            RuntimeEntityType deviceEntityType218 = IndirectScanEntityType.Create(this);
            RuntimeEntityType deviceEntityType219 = DeviceActionResultEntityType.Create(this);
            RuntimeEntityType intuneEntityType = IntuneApplicationEntityType.Create(this);
            RuntimeEntityType deviceEntityType220 = IntuneContainerEntityType.Create(this);
            // intuneEntityType1 holds IntuneDevice, which depends on Asset and IntuneContainer. It
            // is the principal for DeviceActionResult and one side of the many-to-many link with
            // IntuneApplication.
            RuntimeEntityType intuneEntityType1 = IntuneDeviceEntityType.Create(this);
            // deviceEntityType221 holds IomtDevice, the principal for the four Iomt detail types
            // that follow its three catalog types.
            RuntimeEntityType deviceEntityType221 = IomtDeviceEntityType.Create(this);
            RuntimeEntityType deviceEntityType222 = IomtDeviceCatalogBrandEntityType.Create(this);
            RuntimeEntityType deviceEntityType223 = IomtDeviceCatalogModelEntityType.Create(this);
            RuntimeEntityType deviceEntityType224 = IomtDeviceCatalogOsEntityType.Create(this);
            RuntimeEntityType deviceEntityType225 = IomtDeviceExtendedInformationEntityType.Create(this);
            RuntimeEntityType deviceEntityType226 = IomtOperationModeEntityType.Create(this);
            RuntimeEntityType deviceEntityType227 = IomtScannedByEntityType.Create(this);
            RuntimeEntityType deviceEntityType228 = IomtScannedByPassiveProtocolEntityType.Create(this);
            RuntimeEntityType deviceEntityType229 = IpLocationEntityType.Create(this);
            RuntimeEntityType deviceEntityType230 = KeyboardEntityType.Create(this);
            RuntimeEntityType deviceEntityType231 = KeyboardLayoutEntityType.Create(this);
            RuntimeEntityType deviceEntityType232 = LapsResultEntityType.Create(this);
            RuntimeEntityType deviceEntityType233 = LastScanEntityType.Create(this);
            RuntimeEntityType logEntityType = AssetJournalRecordEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType15 = CloudConfigurationEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType16 = CloudEncryptionEntityType.Create(this);
            RuntimeEntityType deviceEntityType234 = CloudPrerequisitesCheckEntityType.Create(this);
            RuntimeEntityType deviceEntityType235 = CloudPrerequisitesReasonEntityType.Create(this);
            RuntimeEntityType deviceEntityType236 = CloudSiteInstallationEntityType.Create(this);
            RuntimeEntityType deviceEntityType237 = NetworkDiscoveryMigrationEntityType.Create(this);
            RuntimeEntityType deviceEntityType238 = NetworkDiscoveryMigrationHistoryEntityType.Create(this);
            RuntimeEntityType deviceEntityType239 = ScanningQueueRecordEntityType.Create(this);
            // linuxFileScanningEntityType holds LinuxBaseboard. LinuxFileScanning itself is
            // deviceEntityType243, four lines down.
            RuntimeEntityType linuxFileScanningEntityType = LinuxBaseboardEntityType.Create(this);
            RuntimeEntityType deviceEntityType240 = LinuxBiosEntityType.Create(this);
            RuntimeEntityType deviceEntityType241 = LinuxEnclosureEntityType.Create(this);
            RuntimeEntityType deviceEntityType242 = LinuxFileInfoEntityType.Create(this);
            RuntimeEntityType deviceEntityType243 = LinuxFileScanningEntityType.Create(this);
            RuntimeEntityType deviceEntityType244 = LinuxGraphicsCardEntityType.Create(this);
            RuntimeEntityType deviceEntityType245 = LinuxGroupEntityType.Create(this);
            RuntimeEntityType deviceEntityType246 = LinuxHardDiskEntityType.Create(this);
            RuntimeEntityType deviceEntityType247 = LinuxLogicalVolumeEntityType.Create(this);
            RuntimeEntityType deviceEntityType248 = LinuxMemoryControllerEntityType.Create(this);
            RuntimeEntityType deviceEntityType249 = LinuxMemoryDeviceEntityType.Create(this);
            RuntimeEntityType deviceEntityType250 = LinuxMemoryModuleEntityType.Create(this);
            RuntimeEntityType deviceEntityType251 = LinuxNetworkDetectionEntityType.Create(this);
            RuntimeEntityType deviceEntityType252 = LinuxOpticalDriveEntityType.Create(this);
            RuntimeEntityType deviceEntityType253 = LinuxPciCardEntityType.Create(this);
            // linuxEntityType holds LinuxPhysicalHardDisk, which depends on Asset.
            RuntimeEntityType linuxEntityType = LinuxPhysicalHardDiskEntityType.Create(this);
            RuntimeEntityType deviceEntityType254 = LinuxPhysicalProcessorEntityType.Create(this);
            RuntimeEntityType deviceEntityType255 = LinuxPhysicalVolumeEntityType.Create(this);
            RuntimeEntityType deviceEntityType256 = LinuxProcessorEntityType.Create(this);
            RuntimeEntityType deviceEntityType257 = LinuxSoftwareEntityType.Create(this);
            RuntimeEntityType deviceEntityType258 = LinuxSoundCardEntityType.Create(this);
            RuntimeEntityType deviceEntityType259 = LinuxSystemEntityType.Create(this);
            RuntimeEntityType deviceEntityType260 = LinuxUserEntityType.Create(this);
            RuntimeEntityType deviceEntityType261 = LinuxUserGroupMembershipEntityType.Create(this);
            RuntimeEntityType deviceEntityType262 = LinuxUserLogonEntityType.Create(this);
            RuntimeEntityType deviceEntityType263 = LinuxVolumeEntityType.Create(this);
            RuntimeEntityType deviceEntityType264 = LinuxVolumeGroupEntityType.Create(this);
            RuntimeEntityType deviceEntityType265 = LocalInstallationNotificationEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType17 = LoginPopupEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType18 = LogonInfoEntityType.Create(this);
            RuntimeEntityType deviceEntityType266 = MacApplicationEntityType.Create(this);
            RuntimeEntityType deviceEntityType267 = MacOsInfoEntityType.Create(this);
            RuntimeEntityType deviceEntityType268 = NewFeatureEntityType.Create(this);
            RuntimeEntityType deviceEntityType269 = NotificationEntityType.Create(this);
            RuntimeEntityType deviceEntityType270 = NotificationCategoryEntityType.Create(this);
            RuntimeEntityType deviceEntityType271 = NotificationUserEntityType.Create(this);
            // deviceEntityType272 holds NtlogMessage, the principal for one foreign key each of
            // HyperVLog and WindowsClusterLog.
            RuntimeEntityType deviceEntityType272 = NtlogMessageEntityType.Create(this);
            RuntimeEntityType deviceEntityType273 = BusConfigEntityType.Create(this);
            RuntimeEntityType deviceEntityType274 = HubLinkEntityType.Create(this);
            // deviceEntityType275 holds MainModule, and deviceEntityType278 three lines below
            // holds Module. Both take part in the two-way link with BusConfig.
            RuntimeEntityType deviceEntityType275 = MainModuleEntityType.Create(this);
            RuntimeEntityType deviceEntityType276 = MainModuleExtendedInformationEntityType.Create(this);
            RuntimeEntityType deviceEntityType277 = MainModuleFirmwareHistoryEntityType.Create(this);
            RuntimeEntityType deviceEntityType278 = ModuleEntityType.Create(this);
            RuntimeEntityType deviceEntityType279 = ModuleExtendedInformationEntityType.Create(this);
            RuntimeEntityType deviceEntityType280 = ModuleFirmwareHistoryEntityType.Create(this);
            RuntimeEntityType deviceEntityType281 = OTScannedByEntityType.Create(this);
            RuntimeEntityType deviceEntityType282 = SensorEntityType.Create(this);
            RuntimeEntityType deviceEntityType283 = Office365ActiveSyncDeviceEntityType.Create(this);
            RuntimeEntityType deviceEntityType284 = Office365AssignedPlanEntityType.Create(this);
            RuntimeEntityType deviceEntityType285 = Office365ContactEntityType.Create(this);
            RuntimeEntityType deviceEntityType286 = Office365DomainEntityType.Create(this);
            RuntimeEntityType deviceEntityType287 = Office365GroupEntityType.Create(this);
            RuntimeEntityType deviceEntityType288 = Office365LicenseEntityType.Create(this);
            RuntimeEntityType deviceEntityType289 = Office365MailboxEntityType.Create(this);
            // officeEntityType holds Office365Organization, the principal for most Office365
            // types: ActiveSyncDevice, AssignedPlan, Contact, Domain, Group, License, Mailbox and
            // User.
            RuntimeEntityType officeEntityType = Office365OrganizationEntityType.Create(this);
            RuntimeEntityType deviceEntityType290 = Office365ServicePlanEntityType.Create(this);
            RuntimeEntityType deviceEntityType291 = Office365UserEntityType.Create(this);
            RuntimeEntityType deviceEntityType292 = AssetGroupFilterEntityType.Create(this);
            RuntimeEntityType deviceEntityType293 = OidDataEntityType.Create(this);
            RuntimeEntityType deviceEntityType294 = OidKeyEntityType.Create(this);
            RuntimeEntityType deviceEntityType295 = OidTargetEntityType.Create(this);
            RuntimeEntityType deviceEntityType296 = OperatingSystemEntityType.Create(this);
            // perfCounterTargetEntityType holds PerformanceCounterTarget.
            // perfCounterTargetEntityType1, two lines down, holds PerformanceCounterTargetScan,
            // which depends on it.
            RuntimeEntityType perfCounterTargetEntityType = PerformanceCounterTargetEntityType.Create(this);
            RuntimeEntityType deviceEntityType297 = PerformanceCounterTargetAssetEntityType.Create(this);
            RuntimeEntityType perfCounterTargetEntityType1 = PerformanceCounterTargetScanEntityType.Create(this);
            RuntimeEntityType deviceEntityType298 = PerformanceCountersScanEntityType.Create(this);
            RuntimeEntityType deviceEntityType299 = ScanMetricEntityType.Create(this);
            RuntimeEntityType deviceEntityType300 = ScanMetricIdentifierEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType19 = PermissionEntityType.Create(this);
            RuntimeEntityType deviceEntityType301 = PowershellCategoryEntityType.Create(this);
            RuntimeEntityType deviceEntityType302 = PowershellColumnDefinitionEntityType.Create(this);
            RuntimeEntityType deviceEntityType303 = PowershellDefinitionEntityType.Create(this);
            RuntimeEntityType deviceEntityType304 = PowershellResultEntityType.Create(this);
            RuntimeEntityType deviceEntityType305 = PowershellResultLastscanEntityType.Create(this);
            RuntimeEntityType deviceEntityType306 = AmqDefinitionEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType20 = PrivacyConfigurationEntityType.Create(this);
            RuntimeEntityType deviceEntityType307 = QuickFixEngineeringEntityType.Create(this);
            RuntimeEntityType deviceEntityType308 = QuickFixEngineeringInstalledByEntityType.Create(this);
            RuntimeEntityType deviceEntityType309 = QuickFixEngineeringUniEntityType.Create(this);
            RuntimeEntityType deviceEntityType310 = AssetFingerPrintEntityType.Create(this);
            RuntimeEntityType deviceEntityType311 = AssetRadarDeviceEntityType.Create(this);
            RuntimeEntityType deviceEntityType312 = AssetRecognitionEntityType.Create(this);
            RuntimeEntityType deviceEntityType313 = CatalogBrandEntityType.Create(this);
            RuntimeEntityType deviceEntityType314 = CatalogModelEntityType.Create(this);
            RuntimeEntityType deviceEntityType315 = CatalogOsEntityType.Create(this);
            // deviceEntityType316 holds CatalogSoftware, a shared principal for LinuxSoftware,
            // MacApplication and Software.
            RuntimeEntityType deviceEntityType316 = CatalogSoftwareEntityType.Create(this);
            RuntimeEntityType deviceEntityType317 = DeviceFingerPrintEntityType.Create(this);
            RuntimeEntityType deviceEntityType318 = DeviceRecognitionEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType21 = OperationModeEntityType.Create(this);
            RuntimeEntityType deviceEntityType319 = RiskInsightEntityType.Create(this);
            RuntimeEntityType deviceEntityType320 = RiskInsightDataInformationEntityType.Create(this);
            RuntimeEntityType deviceEntityType321 = RiskInsightDeviceEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType22 = RoleEntityType.Create(this);
            RuntimeEntityType deviceEntityType322 = SqlServerEntityType.Create(this);
            RuntimeEntityType deviceEntityType323 = SqlServerClusterEntityType.Create(this);
            RuntimeEntityType deviceEntityType324 = SqlServerClusterNodeEntityType.Create(this);
            RuntimeEntityType deviceEntityType325 = SqlServerDatabaseEntityType.Create(this);
            RuntimeEntityType deviceEntityType326 = SqlServerServiceEntityType.Create(this);
            // deviceEntityType327 holds ScanSchedule. AwsScanningRegion, AzureAdScanningTarget,
            // AzureScanningTarget and the ChromeOs, Intune, IntuneV2, Office365, Office365V2, Sccm
            // and VMwareWorkspaceOneUem scanning targets each have a foreign key to it.
            RuntimeEntityType deviceEntityType327 = ScanScheduleEntityType.Create(this);
            RuntimeEntityType deviceEntityType328 = ScannedItemIntervalEntityType.Create(this);
            // The credential link types in the next thirteen lines each get a foreign key to
            // SystemCredential, which is created further down as computerSystemEntityType24. Most
            // also get a foreign key to a scanning target.
            RuntimeEntityType deviceEntityType329 = AwsScanningRegionCredentialEntityType.Create(this);
            RuntimeEntityType azureAdObjectEntityType2 = AzureAdScanningTargetCredentialEntityType.Create(this);
            RuntimeEntityType azureEntityType2 = AzureScanningTargetCredentialEntityType.Create(this);
            RuntimeEntityType chromeOsEntityType1 = ChromeOsScanningTargetCredentialEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType23 = DomainCredentialEntityType.Create(this);
            RuntimeEntityType intuneEntityType2 = IntuneScanningTargetCredentialEntityType.Create(this);
            RuntimeEntityType intuneEntityType3 = IntuneV2ScanningTargetCredentialEntityType.Create(this);
            RuntimeEntityType deviceEntityType330 = IpRangeScanningTargetCredentialEntityType.Create(this);
            RuntimeEntityType officeEntityType1 = Office365ScanningTargetCredentialEntityType.Create(this);
            RuntimeEntityType officeEntityType2 = Office365V2ScanningTargetCredentialEntityType.Create(this);
            RuntimeEntityType deviceEntityType331 = SccmScanningTargetCredentialEntityType.Create(this);
            RuntimeEntityType deviceEntityType332 = UniqueIPCredentialEntityType.Create(this);
            RuntimeEntityType deviceEntityType333 = UniqueWindowsCredentialEntityType.Create(this);
            RuntimeEntityType vmwareEntityType = VMwareWorkspaceOneUemScanningTargetCredentialEntityType.Create(this);
            // perfCounterTargetEntityType2 holds AdDomainScanningTarget. It depends on AsServer
            // and is the principal for AdDomainOu and AdDomainSite.
            RuntimeEntityType perfCounterTargetEntityType2 = AdDomainScanningTargetEntityType.Create(this);
            RuntimeEntityType deviceEntityType334 = AdUserPathScanningTargetEntityType.Create(this);
            // awsEntityType4 holds AssetTypeScanningTarget and awsEntityType5 holds
            // AwsScanningRegion. intuneEntityType4 in the line after holds AzureScanningTarget.
            RuntimeEntityType awsEntityType4 = AssetTypeScanningTargetEntityType.Create(this);
            RuntimeEntityType awsEntityType5 = AwsScanningRegionEntityType.Create(this);
            RuntimeEntityType intuneEntityType4 = AzureScanningTargetEntityType.Create(this);
            // emailEntityType holds BaseEventLogScanningTarget, which depends on AsServer.
            RuntimeEntityType emailEntityType = BaseEventLogScanningTargetEntityType.Create(this);
            RuntimeEntityType chromeOsEntityType2 = ChromeOsScanningTargetEntityType.Create(this);
            RuntimeEntityType intuneEntityType5 = IntuneScanningTargetEntityType.Create(this);
            RuntimeEntityType intuneEntityType6 = IntuneV2ScanningTargetEntityType.Create(this);
            // deviceEntityType335 holds IpRangeScanningTarget, the principal for OidTarget and
            // IpRangeScanningTargetCredential. IpRangeScanningTarget depends on AsServer.
            RuntimeEntityType deviceEntityType335 = IpRangeScanningTargetEntityType.Create(this);
            RuntimeEntityType officeEntityType3 = Office365ScanningTargetEntityType.Create(this);
            RuntimeEntityType officeEntityType4 = Office365V2ScanningTargetEntityType.Create(this);
            RuntimeEntityType deviceEntityType336 = SccmScanningTargetEntityType.Create(this);
            RuntimeEntityType deviceEntityType337 = VMwareWorkspaceOneUemScanningTargetEntityType.Create(this);
            RuntimeEntityType deviceEntityType338 = WindowsComputerBaseScanningTargetEntityType.Create(this);
            RuntimeEntityType deviceEntityType339 = WorkgroupScanningTargetEntityType.Create(this);
            RuntimeEntityType deviceEntityType340 = SccmAssetEntityType.Create(this);
            RuntimeEntityType deviceEntityType341 = SccmNetworkAdapterEntityType.Create(this);
            RuntimeEntityType deviceEntityType342 = SccmServerEntityType.Create(this);
            RuntimeEntityType deviceEntityType343 = SccmSiteEntityType.Create(this);
            RuntimeEntityType deviceEntityType344 = SccmSoftwareEntityType.Create(this);
            RuntimeEntityType deviceEntityType345 = AssetServiceEntityType.Create(this);
            RuntimeEntityType deviceEntityType346 = AssetServiceStartModeEntityType.Create(this);
            RuntimeEntityType deviceEntityType347 = AssetServiceStateEntityType.Create(this);
            RuntimeEntityType deviceEntityType348 = AssetServiceUniEntityType.Create(this);
            RuntimeEntityType deviceEntityType349 = ShareEntityType.Create(this);
            RuntimeEntityType deviceEntityType350 = ShareUniEntityType.Create(this);
            RuntimeEntityType deviceEntityType351 = SnmpArpEntityType.Create(this);
            RuntimeEntityType deviceEntityType352 = SnmpInfoEntityType.Create(this);
            RuntimeEntityType deviceEntityType353 = SoftwareEntityType.Create(this);
            RuntimeEntityType deviceEntityType354 = SoftwareHistoryEntityType.Create(this);
            // deviceEntityType355 holds SoftwareUni, the second shared principal, next to
            // CatalogSoftware, for LinuxSoftware, MacApplication and Software.
            RuntimeEntityType deviceEntityType355 = SoftwareUniEntityType.Create(this);
            RuntimeEntityType deviceEntityType356 = SysAntivirusEntityType.Create(this);
            RuntimeEntityType deviceEntityType357 = SystemConfigEntityType.Create(this);
            // computerSystemEntityType24 holds SystemCredential. The first foreign key of every
            // credential link type, and DomainCredential's only one, points to it.
            RuntimeEntityType computerSystemEntityType24 = SystemCredentialEntityType.Create(this);
            RuntimeEntityType deviceEntityType358 = SystemFileEntityType.Create(this);
            RuntimeEntityType deviceEntityType359 = SystemInitialNetworkInterfaceEntityType.Create(this);
            RuntimeEntityType deviceEntityType360 = SystemLastCloudSyncDatesEntityType.Create(this);
            RuntimeEntityType deviceEntityType361 = SystemPackageEntityType.Create(this);
            RuntimeEntityType deviceEntityType362 = SystemPackageLogEntityType.Create(this);
            RuntimeEntityType deviceEntityType363 = SystemPackageScheduleEntityType.Create(this);
            RuntimeEntityType deviceEntityType364 = SystemRecognitionQueueEntityType.Create(this);
            RuntimeEntityType deviceEntityType365 = SystemRegistryEntityType.Create(this);
            // deviceEntityType366 holds SystemReport, the principal for PerformanceCounterTarget
            // and AssetTypeScanningTarget. deviceEntityType368 two lines below holds
            // SystemSchedule, principal for EchoGroup.
            RuntimeEntityType deviceEntityType366 = SystemReportEntityType.Create(this);
            RuntimeEntityType deviceEntityType367 = SystemScanQueueEntityType.Create(this);
            RuntimeEntityType deviceEntityType368 = SystemScheduleEntityType.Create(this);
            RuntimeEntityType deviceEntityType369 = SystemSerialEntityType.Create(this);
            RuntimeEntityType deviceEntityType370 = SystemUpdateEntityType.Create(this);
            RuntimeEntityType vmwareEntityType1 = VMwareWorkspaceOneUemApplicationEntityType.Create(this);
            RuntimeEntityType vmwareEntityType2 = VMwareWorkspaceOneUemDeviceEntityType.Create(this);
            // This local holds VMwareWorkspaceOneUemOrganizationGroup, the principal for the
            // VMwareWorkspaceOneUem device and user types.
            RuntimeEntityType vmware1339360OrganizationGroupEntityType = VMwareWorkspaceOneUemOrganizationGroupEntityType.Create(this);
            RuntimeEntityType vmwareEntityType3 = VMwareWorkspaceOneUemUserEntityType.Create(this);
            // The five warrantyEntityType locals hold InvalidWarrantySerial, SystemWarrantyQueue,
            // Warranty, WarrantyApiKey and WarrantyPrerequisites. None of them appears in a
            // relationship below.
            RuntimeEntityType warrantyEntityType = InvalidWarrantySerialEntityType.Create(this);
            RuntimeEntityType warrantyEntityType1 = SystemWarrantyQueueEntityType.Create(this);
            RuntimeEntityType warrantyEntityType2 = WarrantyEntityType.Create(this);
            RuntimeEntityType warrantyEntityType3 = WarrantyApiKeyEntityType.Create(this);
            RuntimeEntityType warrantyEntityType4 = WarrantyPrerequisitesEntityType.Create(this);
            RuntimeEntityType webEntityType = WebTabEntityType.Create(this);
            RuntimeEntityType webEntityType1 = WebTabControlEntityType.Create(this);
            RuntimeEntityType webEntityType2 = WebUserEntityType.Create(this);
            RuntimeEntityType webEntityType3 = WebsiteClickEntityType.Create(this);
            RuntimeEntityType deviceEntityType371 = WindowsClusterEntityType.Create(this);
            RuntimeEntityType deviceEntityType372 = WindowsClusterLogEntityType.Create(this);
            RuntimeEntityType deviceEntityType373 = WindowsClusterNodeEntityType.Create(this);
            RuntimeEntityType deviceEntityType374 = WindowsOsEntityType.Create(this);
            RuntimeEntityType deviceEntityType375 = DataCenterEntityType.Create(this);
            RuntimeEntityType deviceEntityType376 = DatastoreEntityType.Create(this);
            RuntimeEntityType deviceEntityType377 = DatastoreClusterEntityType.Create(this);
            RuntimeEntityType deviceEntityType378 = DatastoreClusterDrsPodConfigRuleEntityType.Create(this);
            RuntimeEntityType deviceEntityType379 = DatastoreClusterDrsVmOverrideEntityType.Create(this);
            RuntimeEntityType deviceEntityType380 = DatastoreClusterStorageDrsEntityType.Create(this);
            // deviceEntityType381 holds Esxi, the principal for Datastore, VirtualMachine,
            // VmwareNetwork and VmwareProductInfo.
            RuntimeEntityType deviceEntityType381 = EsxiEntityType.Create(this);
            RuntimeEntityType deviceEntityType382 = EsxiClusterEntityType.Create(this);
            RuntimeEntityType deviceEntityType383 = SnapshotEntityType.Create(this);
            // deviceEntityType384 holds VCenter, and deviceEntityType385 in the next line holds
            // VirtualMachine, principal for Snapshot and VmwareGuestNetwork.
            RuntimeEntityType deviceEntityType384 = VCenterEntityType.Create(this);
            RuntimeEntityType deviceEntityType385 = VirtualMachineEntityType.Create(this);
            RuntimeEntityType deviceEntityType386 = VmwareDiskEntityType.Create(this);
            RuntimeEntityType deviceEntityType387 = VmwareGuestNetworkEntityType.Create(this);
            RuntimeEntityType deviceEntityType388 = VmwareNetworkEntityType.Create(this);
            RuntimeEntityType deviceEntityType389 = VmwareProductInfoEntityType.Create(this);
            RuntimeEntityType deviceEntityType390 = AssetErrorEntityType.Create(this);
            // The twelve Create calls from here on (LinuxGroupLinuxUser and the types named Tbl
            // and Tsys) make join entity types. Each later gets two foreign keys and serves as the
            // third argument of one skip-navigation pair.
            RuntimeEntityType linuxEntityType1 = LinuxGroupLinuxUserEntityType.Create(this);
            RuntimeEntityType awsEntityType6 = TblAWSInstanceSecurityGroupEntityType.Create(this);
            RuntimeEntityType dbEntityType = TblAssetGroupLinkEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType25 = TblCitrixGuestVirtualInterfaceEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType26 = TblCitrixHostPhysicalInterfaceEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType27 = TblCitrixNetworkPhysicalInterfaceEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType28 = TblCitrixNetworkVirtualInterfaceEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType29 = TblExchangeUserLicenseEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType30 = TblIntuneDeviceApplicationEntityType.Create(this);
            RuntimeEntityType computerSystemEntityType31 = TblO365AssignedLicenseEntityType.Create(this);
            RuntimeEntityType officeEntityType5 = TblO365GroupMemberEntityType.Create(this);
            // computerSystemEntityType32 holds TsysRolePermissions, the join between Permission
            // and Role. This is the last Create call; all 386 entity types now exist.
            RuntimeEntityType computerSystemEntityType32 = TsysRolePermissionsEntityType.Create(this);

            // Second pass: each CreateForeignKeyN call adds one foreign key, with the dependent
            // (declaring) entity type as the first argument and the principal as the second. The
            // number in the method name picks which of that class's foreign keys is built. Every
            // argument already exists from the first pass.
            AwsNetworkInterfaceEntityType.CreateForeignKey1(awsEntityType, deviceEntityType20);
            AwsSubnetEntityType.CreateForeignKey1(awsEntityType1, deviceEntityType17);
            // Container depends on Asset. Container's own dependents above, AwsSubnet and
            // SecurityGroup, therefore reach Asset through it.
            ContainerEntityType.CreateForeignKey1(deviceEntityType17, deviceEntityType126);
            ElasticGpuEntityType.CreateForeignKey1(deviceEntityType18, deviceEntityType20);
            // Instance has five foreign keys, numbered 1 to 5, to Ami, Asset, Container, AwsSubnet
            // and Host, in that order. Each is a separate relationship.
            InstanceEntityType.CreateForeignKey1(deviceEntityType20, deviceEntityType15);
            InstanceEntityType.CreateForeignKey2(deviceEntityType20, deviceEntityType126);
            InstanceEntityType.CreateForeignKey3(deviceEntityType20, deviceEntityType17);
            InstanceEntityType.CreateForeignKey4(deviceEntityType20, awsEntityType1);
            InstanceEntityType.CreateForeignKey5(deviceEntityType20, deviceEntityType19);
            // IpAddress depends on AwsNetworkInterface, which depends on Instance, giving the
            // chain IpAddress to AwsNetworkInterface to Instance to Asset.
            IpAddressEntityType.CreateForeignKey1(deviceEntityType21, awsEntityType);
            ProductCodeEntityType.CreateForeignKey1(deviceEntityType22, deviceEntityType20);
            // Chain for the security group types: SecurityGroupPermissionIpRange depends on
            // SecurityGroupPermission (awsEntityType2), which depends on SecurityGroup, which
            // depends on Container.
            SecurityGroupEntityType.CreateForeignKey1(securityGroupEntityType, deviceEntityType17);
            SecurityGroupPermissionEntityType.CreateForeignKey1(awsEntityType2, securityGroupEntityType);
            SecurityGroupPermissionIpRangeEntityType.CreateForeignKey1(deviceEntityType23, awsEntityType2);
            SubnetIpv6CidrEntityType.CreateForeignKey1(deviceEntityType24, awsEntityType1);
            TagEntityType.CreateForeignKey1(deviceEntityType25, deviceEntityType20);
            VolumeEntityType.CreateForeignKey1(deviceEntityType26, deviceEntityType20);
            // AdComputer and AdGroup depend on AdObject, while AdDomainOu and AdDomainSite depend
            // on AdDomainScanningTarget (perfCounterTargetEntityType2).
            AdComputerEntityType.CreateForeignKey1(deviceEntityType27, computerSystemEntityType);
            AdDomainOuEntityType.CreateForeignKey1(deviceEntityType28, perfCounterTargetEntityType2);
            AdDomainSiteEntityType.CreateForeignKey1(deviceEntityType29, perfCounterTargetEntityType2);
            AdGroupEntityType.CreateForeignKey1(deviceEntityType30, computerSystemEntityType);
            // LdapConfigurationServer depends on LdapConfiguration; both are held in locals named
            // computerSystemEntityType.
            LdapConfigurationServerEntityType.CreateForeignKey1(computerSystemEntityType2, computerSystemEntityType1);
            // From here on most per-asset detail types get a foreign key to Asset
            // (deviceEntityType126), usually as their ForeignKey1.
            AntivirusEntityType.CreateForeignKey1(deviceEntityType124, deviceEntityType126);
            AssetCustomEntityType.CreateForeignKey1(deviceEntityType129, deviceEntityType126);
            // AssetCustom's second foreign key points to ExtendedDisplayUni (deviceEntityType210),
            // not to Asset.
            AssetCustomEntityType.CreateForeignKey2(deviceEntityType129, deviceEntityType210);
            // AssetTypeExclude depends on both AssetExclusionReason and AssetType. Each of its
            // rows therefore references one of each.
            AssetTypeExcludeEntityType.CreateForeignKey1(deviceEntityType130, computerSystemEntityType5);
            AssetTypeExcludeEntityType.CreateForeignKey2(deviceEntityType130, computerSystemEntityType8);
            AssetMacAddressEntityType.CreateForeignKey1(deviceEntityType136, deviceEntityType126);
            AssetRelationEntityType.CreateForeignKey1(deviceEntityType138, deviceEntityType126);
            AssetUserRelationEntityType.CreateForeignKey1(deviceEntityType139, deviceEntityType126);
            AutorunEntityType.CreateForeignKey1(deviceEntityType140, deviceEntityType126);
            // Autorun depends on Asset, AutorunLoc and AutorunUni. BootConfiguration,
            // PnpSignedDriver, Feature, Group, Share and AssetService below follow the same
            // pattern: Asset plus one or more lookup types with Uni or similar suffixes.
            AutorunEntityType.CreateForeignKey2(deviceEntityType140, deviceEntityType141);
            AutorunEntityType.CreateForeignKey3(deviceEntityType140, deviceEntityType142);
            AzureAdDeviceEntityType.CreateForeignKey1(deviceEntityType143, deviceEntityType126);
            // AzureAdDevice depends on Asset and on AzureAdObject. It is the only AzureAd type
            // here with a foreign key to Asset.
            AzureAdDeviceEntityType.CreateForeignKey2(deviceEntityType143, computerSystemEntityType10);
            AzureAdGroupEntityType.CreateForeignKey1(deviceEntityType144, computerSystemEntityType10);
            // AzureAdGroupMembership has three foreign keys. ForeignKey1 and ForeignKey3 both
            // point to AzureAdObject, and ForeignKey2 points to AzureAdContainer. Each is its own
            // relationship, so removing one call drops only that relationship.
            AzureAdGroupMembershipEntityType.CreateForeignKey1(azureAdObjectEntityType1, computerSystemEntityType10);
            AzureAdGroupMembershipEntityType.CreateForeignKey2(azureAdObjectEntityType1, azureAdObjectEntityType);
            AzureAdGroupMembershipEntityType.CreateForeignKey3(azureAdObjectEntityType1, computerSystemEntityType10);
            // AzureAdObject depends on AzureAdContainer. The types that depend on AzureAdObject
            // therefore reach AzureAdContainer through it.
            AzureAdObjectEntityType.CreateForeignKey1(computerSystemEntityType10, azureAdObjectEntityType);
            AzureAdOrganizationEntityType.CreateForeignKey1(deviceEntityType145, azureAdObjectEntityType);
            // AzureAdScanningTarget depends on ScanSchedule (deviceEntityType327), like most
            // scanning targets handled further down.
            AzureAdScanningTargetEntityType.CreateForeignKey1(deviceEntityType146, deviceEntityType327);
            AzureAdUserEntityType.CreateForeignKey1(deviceEntityType147, computerSystemEntityType10);
            // AzureScanningFilter depends on AzureScanningTarget, which is held in
            // intuneEntityType4.
            AzureScanningFilterEntityType.CreateForeignKey1(azureEntityType1, intuneEntityType4);
            AzureVirtualMachineEntityType.CreateForeignKey1(deviceEntityType148, deviceEntityType126);
            // AzureVirtualMachine depends on Asset and on ResourceGroup. ResourceGroup also
            // depends on Asset, so an AzureVirtualMachine reaches Asset both directly and through
            // its resource group.
            AzureVirtualMachineEntityType.CreateForeignKey2(deviceEntityType148, deviceEntityType155);
            DataDiskEntityType.CreateForeignKey1(deviceEntityType149, deviceEntityType148);
            // DataDisk depends on AzureVirtualMachine and on Disk, and Disk depends on
            // ResourceGroup.
            DataDiskEntityType.CreateForeignKey2(deviceEntityType149, deviceEntityType150);
            DiskEntityType.CreateForeignKey1(deviceEntityType150, deviceEntityType155);
            NetworkEntityType.CreateForeignKey1(deviceEntityType151, deviceEntityType155);
            NetworkInterfaceEntityType.CreateForeignKey1(deviceEntityType152, deviceEntityType148);
            // NetworkInterface has three principals: AzureVirtualMachine, NetworkSecurityGroup and
            // ResourceGroup. NetworkInterfaceIpConfiguration then depends on NetworkInterface.
            NetworkInterfaceEntityType.CreateForeignKey2(deviceEntityType152, deviceEntityType154);
            NetworkInterfaceEntityType.CreateForeignKey3(deviceEntityType152, deviceEntityType155);
            NetworkInterfaceIpConfigurationEntityType.CreateForeignKey1(deviceEntityType153, deviceEntityType152);
            NetworkSecurityGroupEntityType.CreateForeignKey1(deviceEntityType154, deviceEntityType155);
            ResourceGroupEntityType.CreateForeignKey1(deviceEntityType155, deviceEntityType126);
            SecurityRuleEntityType.CreateForeignKey1(deviceEntityType156, deviceEntityType154);
            SubnetEntityType.CreateForeignKey1(deviceEntityType157, deviceEntityType151);
            // Subnet depends on Network and on NetworkSecurityGroup, and SubnetIpConfiguration
            // depends on Subnet. Both NetworkSecurityGroup and Network lead back to ResourceGroup.
            SubnetEntityType.CreateForeignKey2(deviceEntityType157, deviceEntityType154);
            SubnetIpConfigurationEntityType.CreateForeignKey1(deviceEntityType158, deviceEntityType157);
            VirtualMachineExtensionEntityType.CreateForeignKey1(deviceEntityType159, deviceEntityType148);
            BootConfigurationEntityType.CreateForeignKey1(deviceEntityType160, deviceEntityType126);
            BootConfigurationEntityType.CreateForeignKey2(deviceEntityType160, deviceEntityType161);
            // The three certificate detail types depend only on Certificate
            // (computerSystemEntityType11), with no direct foreign key to Asset.
            CertificateEnhancedKeyUsageEntityType.CreateForeignKey1(deviceEntityType162, computerSystemEntityType11);
            CertificateKeyUsageEntityType.CreateForeignKey1(deviceEntityType163, computerSystemEntityType11);
            CertificateLocationEntityType.CreateForeignKey1(deviceEntityType164, computerSystemEntityType11);
            // ChromeOs depends on Asset. ChromeOsActiveTimeRange (chromeOsEntityType),
            // ChromeOsRecentUser, ChromeOsTpm and ChromeOsVolume (totEntityType1) depend on
            // ChromeOs.
            ChromeOsEntityType.CreateForeignKey1(deviceEntityType165, deviceEntityType126);
            ChromeOsActiveTimeRangeEntityType.CreateForeignKey1(chromeOsEntityType, deviceEntityType165);
            ChromeOsRecentUserEntityType.CreateForeignKey1(deviceEntityType166, deviceEntityType165);
            ChromeOsTpmEntityType.CreateForeignKey1(deviceEntityType167, deviceEntityType165);
            ChromeOsVolumeEntityType.CreateForeignKey1(totEntityType1, deviceEntityType165);
            // CitrixAppliance depends on CitrixPool (citrixEntityType4). None of the Citrix types
            // get a foreign key to Asset in this pass.
            CitrixApplianceEntityType.CreateForeignKey1(deviceEntityType169, citrixEntityType4);
            // CitrixGuest has two principals, CitrixAppliance and CitrixHost, so a guest row
            // references both.
            CitrixGuestEntityType.CreateForeignKey1(citrixEntityType, deviceEntityType169);
            CitrixGuestEntityType.CreateForeignKey2(citrixEntityType, citrixEntityType1);
            CitrixGuestExtraInfoEntityType.CreateForeignKey1(deviceEntityType170, citrixEntityType);
            // CitrixHost depends on CitrixPool. CitrixHostCrashDump, CitrixHostExtraInfo,
            // CitrixHostPatch, CitrixHostPhysicalCpu, CitrixPci and CitrixStorage depend on
            // CitrixHost.
            CitrixHostEntityType.CreateForeignKey1(citrixEntityType1, citrixEntityType4);
            CitrixHostCrashDumpEntityType.CreateForeignKey1(deviceEntityType171, citrixEntityType1);
            CitrixHostExtraInfoEntityType.CreateForeignKey1(deviceEntityType172, citrixEntityType1);
            CitrixHostPatchEntityType.CreateForeignKey1(computerSystemEntityType13, citrixEntityType1);
            CitrixHostPhysicalCpuEntityType.CreateForeignKey1(deviceEntityType173, citrixEntityType1);
            CitrixNetworkEntityType.CreateForeignKey1(citrixEntityType2, citrixEntityType4);
            CitrixPciEntityType.CreateForeignKey1(deviceEntityType174, citrixEntityType1);
            // CitrixPhysicalBlockDevice and CitrixVirtualDiskImage depend on CitrixStorage
            // (deviceEntityType179), which depends on CitrixHost.
            CitrixPhysicalBlockDeviceEntityType.CreateForeignKey1(deviceEntityType175, deviceEntityType179);
            CitrixPhysicalInterfaceEntityType.CreateForeignKey1(citrixEntityType3, citrixEntityType4);
            CitrixPoolOtherConfigurationEntityType.CreateForeignKey1(deviceEntityType176, citrixEntityType4);
            CitrixPoolPatchEntityType.CreateForeignKey1(deviceEntityType177, citrixEntityType4);
            CitrixPoolRestrictionEntityType.CreateForeignKey1(deviceEntityType178, citrixEntityType4);
            CitrixStorageEntityType.CreateForeignKey1(deviceEntityType179, citrixEntityType1);
            CitrixTemplateEntityType.CreateForeignKey1(deviceEntityType180, citrixEntityType4);
            CitrixUserEntityType.CreateForeignKey1(deviceEntityType181, citrixEntityType4);
            CitrixVirtualBlockDeviceEntityType.CreateForeignKey1(deviceEntityType182, citrixEntityType);
            CitrixVirtualDiskImageEntityType.CreateForeignKey1(deviceEntityType183, deviceEntityType179);
            CitrixVirtualInterfaceEntityType.CreateForeignKey1(deviceEntityType184, citrixEntityType4);
            // CitrixVirtualInterfaceAddress depends on CitrixVirtualInterface
            // (deviceEntityType184), which depends on CitrixPool.
            CitrixVirtualInterfaceAddressEntityType.CreateForeignKey1(deviceEntityType185, deviceEntityType184);
            PnpSignedDriverEntityType.CreateForeignKey1(deviceEntityType194, deviceEntityType126);
            PnpSignedDriverEntityType.CreateForeignKey2(deviceEntityType194, deviceEntityType195);
            // PrinterDriver gets only a foreign key to PrinterDriverUni, and SystemDriver only one
            // to SystemDriverUni. Neither gets a foreign key to Asset in this pass.
            PrinterDriverEntityType.CreateForeignKey1(deviceEntityType196, deviceEntityType198);
            SystemDriverEntityType.CreateForeignKey1(deviceEntityType199, deviceEntityType201);
            // EchoAsset depends on Asset and EchoGroup. EchoGroup depends on SystemSchedule
            // (deviceEntityType368), and EchoGroupUrl depends on EchoGroup and AsServer.
            EchoAssetEntityType.CreateForeignKey1(deviceEntityType202, deviceEntityType126);
            EchoAssetEntityType.CreateForeignKey2(deviceEntityType202, deviceEntityType203);
            EchoGroupEntityType.CreateForeignKey1(deviceEntityType203, deviceEntityType368);
            EchoGroupUrlEntityType.CreateForeignKey1(deviceEntityType204, deviceEntityType203);
            EchoGroupUrlEntityType.CreateForeignKey2(deviceEntityType204, deviceEntityType125);
            EchoRelayConfigEntityType.CreateForeignKey1(deviceEntityType205, deviceEntityType125);
            // The Exchange types hang off ExchangeServer (exchangeEntityType3): ActiveSyncDevice,
            // Group, License, Mailbox and User each get a foreign key to it.
            ExchangeActiveSyncDeviceEntityType.CreateForeignKey1(exchangeEntityType5, exchangeEntityType3);
            ExchangeGroupEntityType.CreateForeignKey1(exchangeEntityType, exchangeEntityType3);
            // ExchangeGroupMember has two distinct foreign keys to ExchangeGroup (numbered 1 and
            // 2) and a third to ExchangeUser.
            ExchangeGroupMemberEntityType.CreateForeignKey1(deviceEntityType208, exchangeEntityType);
            ExchangeGroupMemberEntityType.CreateForeignKey2(deviceEntityType208, exchangeEntityType);
            ExchangeGroupMemberEntityType.CreateForeignKey3(deviceEntityType208, exchangeEntityType4);
            ExchangeLicenseEntityType.CreateForeignKey1(exchangeEntityType1, exchangeEntityType3);
            ExchangeMailboxEntityType.CreateForeignKey1(exchangeEntityType2, exchangeEntityType3);
            // ExchangeMailboxAddress and ExchangeMailboxStatistics depend on ExchangeMailbox, not
            // directly on ExchangeServer.
            ExchangeMailboxAddressEntityType.CreateForeignKey1(deviceEntityType209, exchangeEntityType2);
            ExchangeMailboxStatisticsEntityType.CreateForeignKey1(computerSystemEntityType14, exchangeEntityType2);
            ExchangeUserEntityType.CreateForeignKey1(exchangeEntityType4, exchangeEntityType3);
            FeatureEntityType.CreateForeignKey1(deviceEntityType211, deviceEntityType126);
            FeatureEntityType.CreateForeignKey2(deviceEntityType211, deviceEntityType212);
            FileVersionEntityType.CreateForeignKey1(deviceEntityType213, deviceEntityType126);
            GroupEntityType.CreateForeignKey1(deviceEntityType215, deviceEntityType126);
            GroupEntityType.CreateForeignKey2(deviceEntityType215, deviceEntityType216);
            // HyperVGuest (hyperVEntityType1) depends on Asset. It is a principal both for
            // HyperVLog and for WindowsClusterLog.
            HyperVGuestEntityType.CreateForeignKey1(hyperVEntityType1, deviceEntityType126);
            // HyperVLog has five foreign keys: to NtlogMessage, to HyperVGuest, and three separate
            // ones to Asset, numbered 3, 4 and 5.
            HyperVLogEntityType.CreateForeignKey1(hyperVEntityType2, deviceEntityType272);
            HyperVLogEntityType.CreateForeignKey2(hyperVEntityType2, hyperVEntityType1);
            HyperVLogEntityType.CreateForeignKey3(hyperVEntityType2, deviceEntityType126);
            HyperVLogEntityType.CreateForeignKey4(hyperVEntityType2, deviceEntityType126);
            HyperVLogEntityType.CreateForeignKey5(hyperVEntityType2, deviceEntityType126);
            IndirectScanEntityType.CreateForeignKey1(deviceEntityType218, deviceEntityType126);
            // DeviceActionResult depends on IntuneDevice (intuneEntityType1), which depends on
            // Asset and IntuneContainer.
            DeviceActionResultEntityType.CreateForeignKey1(deviceEntityType219, intuneEntityType1);
            IntuneDeviceEntityType.CreateForeignKey1(intuneEntityType1, deviceEntityType126);
            IntuneDeviceEntityType.CreateForeignKey2(intuneEntityType1, deviceEntityType220);
            // IomtDeviceExtendedInformation, IomtOperationMode, IomtScannedBy and
            // IomtScannedByPassiveProtocol depend on IomtDevice. IomtDevice gets no foreign key of
            // its own here.
            IomtDeviceExtendedInformationEntityType.CreateForeignKey1(deviceEntityType225, deviceEntityType221);
            IomtOperationModeEntityType.CreateForeignKey1(deviceEntityType226, deviceEntityType221);
            IomtScannedByEntityType.CreateForeignKey1(deviceEntityType227, deviceEntityType221);
            IomtScannedByPassiveProtocolEntityType.CreateForeignKey1(deviceEntityType228, deviceEntityType221);
            // CloudPrerequisitesReason depends on CloudPrerequisitesCheck, and
            // NetworkDiscoveryMigrationHistory depends on NetworkDiscoveryMigration.
            CloudPrerequisitesReasonEntityType.CreateForeignKey1(deviceEntityType235, deviceEntityType234);
            NetworkDiscoveryMigrationHistoryEntityType.CreateForeignKey1(deviceEntityType238, deviceEntityType237);
            // LinuxBaseboard lives in the linuxFileScanningEntityType local. LinuxFileScanning
            // (deviceEntityType243) gets no foreign key in this pass.
            LinuxBaseboardEntityType.CreateForeignKey1(linuxFileScanningEntityType, deviceEntityType126);
            LinuxBiosEntityType.CreateForeignKey1(deviceEntityType240, deviceEntityType126);
            LinuxEnclosureEntityType.CreateForeignKey1(deviceEntityType241, deviceEntityType126);
            LinuxFileInfoEntityType.CreateForeignKey1(deviceEntityType242, deviceEntityType126);
            LinuxGraphicsCardEntityType.CreateForeignKey1(deviceEntityType244, deviceEntityType126);
            LinuxGroupEntityType.CreateForeignKey1(deviceEntityType245, deviceEntityType126);
            LinuxHardDiskEntityType.CreateForeignKey1(deviceEntityType246, deviceEntityType126);
            // LinuxLogicalVolume and LinuxPhysicalVolume depend on LinuxVolumeGroup
            // (deviceEntityType264), which depends on Asset.
            LinuxLogicalVolumeEntityType.CreateForeignKey1(deviceEntityType247, deviceEntityType264);
            LinuxMemoryControllerEntityType.CreateForeignKey1(deviceEntityType248, deviceEntityType126);
            LinuxMemoryDeviceEntityType.CreateForeignKey1(deviceEntityType249, deviceEntityType126);
            LinuxMemoryModuleEntityType.CreateForeignKey1(deviceEntityType250, deviceEntityType126);
            LinuxNetworkDetectionEntityType.CreateForeignKey1(deviceEntityType251, deviceEntityType126);
            LinuxOpticalDriveEntityType.CreateForeignKey1(deviceEntityType252, deviceEntityType126);
            LinuxPciCardEntityType.CreateForeignKey1(deviceEntityType253, deviceEntityType126);
            // LinuxPhysicalHardDisk is held in the linuxEntityType local.
            LinuxPhysicalHardDiskEntityType.CreateForeignKey1(linuxEntityType, deviceEntityType126);
            LinuxPhysicalProcessorEntityType.CreateForeignKey1(deviceEntityType254, deviceEntityType126);
            LinuxPhysicalVolumeEntityType.CreateForeignKey1(deviceEntityType255, deviceEntityType264);
            LinuxProcessorEntityType.CreateForeignKey1(deviceEntityType256, deviceEntityType126);
            LinuxSoftwareEntityType.CreateForeignKey1(deviceEntityType257, deviceEntityType126);
            // LinuxSoftware, MacApplication and Software share one shape: foreign keys to Asset,
            // CatalogSoftware (deviceEntityType316) and SoftwareUni (deviceEntityType355),
            // numbered 1, 2 and 3.
            LinuxSoftwareEntityType.CreateForeignKey2(deviceEntityType257, deviceEntityType316);
            LinuxSoftwareEntityType.CreateForeignKey3(deviceEntityType257, deviceEntityType355);
            LinuxSoundCardEntityType.CreateForeignKey1(deviceEntityType258, deviceEntityType126);
            LinuxSystemEntityType.CreateForeignKey1(deviceEntityType259, deviceEntityType126);
            LinuxUserEntityType.CreateForeignKey1(deviceEntityType260, deviceEntityType126);
            LinuxUserGroupMembershipEntityType.CreateForeignKey1(deviceEntityType261, deviceEntityType126);
            // LinuxUserGroupMembership depends on Asset, LinuxGroup and LinuxUser, and
            // LinuxUserLogon depends on LinuxUser. This is separate from the LinuxGroupLinuxUser
            // join set up at the end of this pass.
            LinuxUserGroupMembershipEntityType.CreateForeignKey2(deviceEntityType261, deviceEntityType245);
            LinuxUserGroupMembershipEntityType.CreateForeignKey3(deviceEntityType261, deviceEntityType260);
            LinuxUserLogonEntityType.CreateForeignKey1(deviceEntityType262, deviceEntityType260);
            LinuxVolumeEntityType.CreateForeignKey1(deviceEntityType263, deviceEntityType126);
            LinuxVolumeGroupEntityType.CreateForeignKey1(deviceEntityType264, deviceEntityType126);
            MacApplicationEntityType.CreateForeignKey1(deviceEntityType266, deviceEntityType126);
            MacApplicationEntityType.CreateForeignKey2(deviceEntityType266, deviceEntityType316);
            MacApplicationEntityType.CreateForeignKey3(deviceEntityType266, deviceEntityType355);
            // Notification depends on NotificationCategory, and NotificationUser depends on
            // Notification.
            NotificationEntityType.CreateForeignKey1(deviceEntityType269, deviceEntityType270);
            NotificationUserEntityType.CreateForeignKey1(deviceEntityType271, deviceEntityType269);
            // BusConfig depends on MainModule and Module, while Module's ForeignKey2 points back
            // at BusConfig. This two-way link works because both types already exist from the
            // first pass.
            BusConfigEntityType.CreateForeignKey1(deviceEntityType273, deviceEntityType275);
            BusConfigEntityType.CreateForeignKey2(deviceEntityType273, deviceEntityType278);
            // MainModuleExtendedInformation, MainModuleFirmwareHistory and OTScannedBy depend on
            // MainModule, which gets no foreign key to Asset here. Module's ForeignKey1 does point
            // to Asset.
            MainModuleExtendedInformationEntityType.CreateForeignKey1(deviceEntityType276, deviceEntityType275);
            MainModuleFirmwareHistoryEntityType.CreateForeignKey1(deviceEntityType277, deviceEntityType275);
            ModuleEntityType.CreateForeignKey1(deviceEntityType278, deviceEntityType126);
            ModuleEntityType.CreateForeignKey2(deviceEntityType278, deviceEntityType273);
            ModuleExtendedInformationEntityType.CreateForeignKey1(deviceEntityType279, deviceEntityType278);
            ModuleFirmwareHistoryEntityType.CreateForeignKey1(deviceEntityType280, deviceEntityType278);
            OTScannedByEntityType.CreateForeignKey1(deviceEntityType281, deviceEntityType275);
            // The Office365 types each get a foreign key to Office365Organization
            // (officeEntityType).
            Office365ActiveSyncDeviceEntityType.CreateForeignKey1(deviceEntityType283, officeEntityType);
            Office365AssignedPlanEntityType.CreateForeignKey1(deviceEntityType284, officeEntityType);
            // Office365AssignedPlan also depends on Office365User, so each plan row references
            // both the organization and the user.
            Office365AssignedPlanEntityType.CreateForeignKey2(deviceEntityType284, deviceEntityType291);
            Office365ContactEntityType.CreateForeignKey1(deviceEntityType285, officeEntityType);
            Office365DomainEntityType.CreateForeignKey1(deviceEntityType286, officeEntityType);
            Office365GroupEntityType.CreateForeignKey1(deviceEntityType287, officeEntityType);
            Office365LicenseEntityType.CreateForeignKey1(deviceEntityType288, officeEntityType);
            Office365MailboxEntityType.CreateForeignKey1(deviceEntityType289, officeEntityType);
            // Office365ServicePlan depends on Office365License (deviceEntityType288), not on the
            // organization.
            Office365ServicePlanEntityType.CreateForeignKey1(deviceEntityType290, deviceEntityType288);
            Office365UserEntityType.CreateForeignKey1(deviceEntityType291, officeEntityType);
            // AssetGroupFilter depends on AssetGroup (deviceEntityType135).
            AssetGroupFilterEntityType.CreateForeignKey1(deviceEntityType292, deviceEntityType135);
            OidDataEntityType.CreateForeignKey1(deviceEntityType293, deviceEntityType126);
            // OidData depends on Asset and OidTarget, and OidKey depends on OidTarget.
            OidDataEntityType.CreateForeignKey2(deviceEntityType293, deviceEntityType295);
            OidKeyEntityType.CreateForeignKey1(deviceEntityType294, deviceEntityType295);
            OidTargetEntityType.CreateForeignKey1(deviceEntityType295, deviceEntityType135);
            OidTargetEntityType.CreateForeignKey2(deviceEntityType295, deviceEntityType126);
            // OidTarget has three principals: AssetGroup, Asset and IpRangeScanningTarget
            // (deviceEntityType335).
            OidTargetEntityType.CreateForeignKey3(deviceEntityType295, deviceEntityType335);
            OperatingSystemEntityType.CreateForeignKey1(deviceEntityType296, deviceEntityType126);
            // PerformanceCounterTarget depends on AssetGroup and SystemReport
            // (deviceEntityType366). PerformanceCounterTargetAsset links Asset and
            // PerformanceCounterTarget, and PerformanceCounterTargetScan depends on
            // PerformanceCounterTarget.
            PerformanceCounterTargetEntityType.CreateForeignKey1(perfCounterTargetEntityType, deviceEntityType135);
            PerformanceCounterTargetEntityType.CreateForeignKey2(perfCounterTargetEntityType, deviceEntityType366);
            PerformanceCounterTargetAssetEntityType.CreateForeignKey1(deviceEntityType297, deviceEntityType126);
            PerformanceCounterTargetAssetEntityType.CreateForeignKey2(deviceEntityType297, perfCounterTargetEntityType);
            PerformanceCounterTargetScanEntityType.CreateForeignKey1(perfCounterTargetEntityType1, perfCounterTargetEntityType);
            // ScanMetric depends on ScanMetricIdentifier and on PerformanceCountersScan.
            ScanMetricEntityType.CreateForeignKey1(deviceEntityType299, deviceEntityType300);
            ScanMetricEntityType.CreateForeignKey2(deviceEntityType299, deviceEntityType298);
            // PowershellColumnDefinition depends on PowershellDefinition, which depends on
            // AssetType. PowershellResult depends on Asset and on the column definition.
            PowershellColumnDefinitionEntityType.CreateForeignKey1(deviceEntityType302, deviceEntityType303);
            PowershellDefinitionEntityType.CreateForeignKey1(deviceEntityType303, computerSystemEntityType8);
            PowershellResultEntityType.CreateForeignKey1(deviceEntityType304, deviceEntityType126);
            PowershellResultEntityType.CreateForeignKey2(deviceEntityType304, deviceEntityType302);
            // QuickFixEngineering depends on Asset, QuickFixEngineeringInstalledBy and
            // QuickFixEngineeringUni.
            QuickFixEngineeringEntityType.CreateForeignKey1(deviceEntityType307, deviceEntityType126);
            QuickFixEngineeringEntityType.CreateForeignKey2(deviceEntityType307, deviceEntityType308);
            QuickFixEngineeringEntityType.CreateForeignKey3(deviceEntityType307, deviceEntityType309);
            // OperationMode (computerSystemEntityType21) depends on AssetRecognition and on
            // DeviceRecognition.
            OperationModeEntityType.CreateForeignKey1(computerSystemEntityType21, deviceEntityType312);
            OperationModeEntityType.CreateForeignKey2(computerSystemEntityType21, deviceEntityType318);
            // RiskInsightDevice depends on RiskInsight.
            RiskInsightDeviceEntityType.CreateForeignKey1(deviceEntityType321, deviceEntityType319);
            // SqlServer and SqlServerClusterNode depend on SqlServerCluster. SqlServerDatabase and
            // SqlServerService depend on SqlServer.
            SqlServerEntityType.CreateForeignKey1(deviceEntityType322, deviceEntityType323);
            SqlServerClusterNodeEntityType.CreateForeignKey1(deviceEntityType324, deviceEntityType323);
            SqlServerDatabaseEntityType.CreateForeignKey1(deviceEntityType325, deviceEntityType322);
            SqlServerServiceEntityType.CreateForeignKey1(deviceEntityType326, deviceEntityType322);
            // In the credential link types, ForeignKey1 always points to SystemCredential
            // (computerSystemEntityType24). ForeignKey2, where present, points to a scanning
            // target. DomainCredential, UniqueIPCredential and UniqueWindowsCredential get only
            // the SystemCredential link.
            AwsScanningRegionCredentialEntityType.CreateForeignKey1(deviceEntityType329, computerSystemEntityType24);
            AwsScanningRegionCredentialEntityType.CreateForeignKey2(deviceEntityType329, awsEntityType5);
            AzureAdScanningTargetCredentialEntityType.CreateForeignKey1(azureAdObjectEntityType2, computerSystemEntityType24);
            AzureAdScanningTargetCredentialEntityType.CreateForeignKey2(azureAdObjectEntityType2, deviceEntityType146);
            AzureScanningTargetCredentialEntityType.CreateForeignKey1(azureEntityType2, computerSystemEntityType24);
            // AzureScanningTargetCredential's target is AzureScanningTarget, which is held in
            // intuneEntityType4 despite the name.
            AzureScanningTargetCredentialEntityType.CreateForeignKey2(azureEntityType2, intuneEntityType4);
            ChromeOsScanningTargetCredentialEntityType.CreateForeignKey1(chromeOsEntityType1, computerSystemEntityType24);
            ChromeOsScanningTargetCredentialEntityType.CreateForeignKey2(chromeOsEntityType1, chromeOsEntityType2);
            DomainCredentialEntityType.CreateForeignKey1(computerSystemEntityType23, computerSystemEntityType24);
            IntuneScanningTargetCredentialEntityType.CreateForeignKey1(intuneEntityType2, computerSystemEntityType24);
            IntuneScanningTargetCredentialEntityType.CreateForeignKey2(intuneEntityType2, intuneEntityType5);
            IntuneV2ScanningTargetCredentialEntityType.CreateForeignKey1(intuneEntityType3, computerSystemEntityType24);
            IntuneV2ScanningTargetCredentialEntityType.CreateForeignKey2(intuneEntityType3, intuneEntityType6);
            IpRangeScanningTargetCredentialEntityType.CreateForeignKey1(deviceEntityType330, computerSystemEntityType24);
            IpRangeScanningTargetCredentialEntityType.CreateForeignKey2(deviceEntityType330, deviceEntityType335);
            Office365ScanningTargetCredentialEntityType.CreateForeignKey1(officeEntityType1, computerSystemEntityType24);
            Office365ScanningTargetCredentialEntityType.CreateForeignKey2(officeEntityType1, officeEntityType3);
            Office365V2ScanningTargetCredentialEntityType.CreateForeignKey1(officeEntityType2, computerSystemEntityType24);
            Office365V2ScanningTargetCredentialEntityType.CreateForeignKey2(officeEntityType2, officeEntityType4);
            SccmScanningTargetCredentialEntityType.CreateForeignKey1(deviceEntityType331, computerSystemEntityType24);
            SccmScanningTargetCredentialEntityType.CreateForeignKey2(deviceEntityType331, deviceEntityType336);
            UniqueIPCredentialEntityType.CreateForeignKey1(deviceEntityType332, computerSystemEntityType24);
            UniqueWindowsCredentialEntityType.CreateForeignKey1(deviceEntityType333, computerSystemEntityType24);
            VMwareWorkspaceOneUemScanningTargetCredentialEntityType.CreateForeignKey1(vmwareEntityType, computerSystemEntityType24);
            VMwareWorkspaceOneUemScanningTargetCredentialEntityType.CreateForeignKey2(vmwareEntityType, deviceEntityType337);
            // Scanning targets hang off one of two principals: AsServer (deviceEntityType125) or
            // ScanSchedule (deviceEntityType327).
            AdDomainScanningTargetEntityType.CreateForeignKey1(perfCounterTargetEntityType2, deviceEntityType125);
            AdUserPathScanningTargetEntityType.CreateForeignKey1(deviceEntityType334, deviceEntityType125);
            // AssetTypeScanningTarget has three principals: AssetGroup, SystemReport and AsServer.
            AssetTypeScanningTargetEntityType.CreateForeignKey1(awsEntityType4, deviceEntityType135);
            AssetTypeScanningTargetEntityType.CreateForeignKey2(awsEntityType4, deviceEntityType366);
            AssetTypeScanningTargetEntityType.CreateForeignKey3(awsEntityType4, deviceEntityType125);
            // AwsScanningRegion depends on AwsRegion (deviceEntityType16) and on ScanSchedule. It
            // is the target side of AwsScanningRegionCredential.
            AwsScanningRegionEntityType.CreateForeignKey1(awsEntityType5, deviceEntityType16);
            AwsScanningRegionEntityType.CreateForeignKey2(awsEntityType5, deviceEntityType327);
            AzureScanningTargetEntityType.CreateForeignKey1(intuneEntityType4, deviceEntityType327);
            BaseEventLogScanningTargetEntityType.CreateForeignKey1(emailEntityType, deviceEntityType125);
            ChromeOsScanningTargetEntityType.CreateForeignKey1(chromeOsEntityType2, deviceEntityType327);
            IntuneScanningTargetEntityType.CreateForeignKey1(intuneEntityType5, deviceEntityType327);
            IntuneV2ScanningTargetEntityType.CreateForeignKey1(intuneEntityType6, deviceEntityType327);
            IpRangeScanningTargetEntityType.CreateForeignKey1(deviceEntityType335, deviceEntityType125);
            Office365ScanningTargetEntityType.CreateForeignKey1(officeEntityType3, deviceEntityType327);
            Office365V2ScanningTargetEntityType.CreateForeignKey1(officeEntityType4, deviceEntityType327);
            SccmScanningTargetEntityType.CreateForeignKey1(deviceEntityType336, deviceEntityType327);
            VMwareWorkspaceOneUemScanningTargetEntityType.CreateForeignKey1(deviceEntityType337, deviceEntityType327);
            WindowsComputerBaseScanningTargetEntityType.CreateForeignKey1(deviceEntityType338, deviceEntityType125);
            WorkgroupScanningTargetEntityType.CreateForeignKey1(deviceEntityType339, deviceEntityType125);
            // SccmAsset depends on Asset and SccmSite. SccmSite depends on SccmServer, which
            // depends on Asset. SccmNetworkAdapter and SccmSoftware depend on SccmAsset, giving
            // the chain SccmNetworkAdapter to SccmAsset to SccmSite to SccmServer to Asset.
            SccmAssetEntityType.CreateForeignKey1(deviceEntityType340, deviceEntityType126);
            SccmAssetEntityType.CreateForeignKey2(deviceEntityType340, deviceEntityType343);
            SccmNetworkAdapterEntityType.CreateForeignKey1(deviceEntityType341, deviceEntityType340);
            SccmServerEntityType.CreateForeignKey1(deviceEntityType342, deviceEntityType126);
            SccmSiteEntityType.CreateForeignKey1(deviceEntityType343, deviceEntityType342);
            SccmSoftwareEntityType.CreateForeignKey1(deviceEntityType344, deviceEntityType340);
            // AssetService has four foreign keys: Asset, AssetServiceUni, AssetServiceStartMode
            // and AssetServiceState, numbered 1 to 4.
            AssetServiceEntityType.CreateForeignKey1(deviceEntityType345, deviceEntityType126);
            AssetServiceEntityType.CreateForeignKey2(deviceEntityType345, deviceEntityType348);
            AssetServiceEntityType.CreateForeignKey3(deviceEntityType345, deviceEntityType346);
            AssetServiceEntityType.CreateForeignKey4(deviceEntityType345, deviceEntityType347);
            // Share depends on Asset and ShareUni. SnmpInfo and SoftwareHistory below each get
            // only a foreign key to Asset.
            ShareEntityType.CreateForeignKey1(deviceEntityType349, deviceEntityType126);
            ShareEntityType.CreateForeignKey2(deviceEntityType349, deviceEntityType350);
            SnmpInfoEntityType.CreateForeignKey1(deviceEntityType352, deviceEntityType126);
            SoftwareEntityType.CreateForeignKey1(deviceEntityType353, deviceEntityType126);
            SoftwareEntityType.CreateForeignKey2(deviceEntityType353, deviceEntityType316);
            SoftwareEntityType.CreateForeignKey3(deviceEntityType353, deviceEntityType355);
            SoftwareHistoryEntityType.CreateForeignKey1(deviceEntityType354, deviceEntityType126);
            // VMwareWorkspaceOneUemApplication depends on the Uem device. The device depends on
            // Asset, the organization group and the Uem user, and the user depends on the
            // organization group too.
            VMwareWorkspaceOneUemApplicationEntityType.CreateForeignKey1(vmwareEntityType1, vmwareEntityType2);
            VMwareWorkspaceOneUemDeviceEntityType.CreateForeignKey1(vmwareEntityType2, deviceEntityType126);
            VMwareWorkspaceOneUemDeviceEntityType.CreateForeignKey2(vmwareEntityType2, vmware1339360OrganizationGroupEntityType);
            VMwareWorkspaceOneUemDeviceEntityType.CreateForeignKey3(vmwareEntityType2, vmwareEntityType3);
            VMwareWorkspaceOneUemUserEntityType.CreateForeignKey1(vmwareEntityType3, vmware1339360OrganizationGroupEntityType);
            // WindowsClusterLog has six foreign keys: to NtlogMessage, HyperVGuest
            // (hyperVEntityType1), WindowsCluster, and three separate ones to WindowsClusterNode,
            // numbered 4, 5 and 6.
            WindowsClusterLogEntityType.CreateForeignKey1(deviceEntityType372, deviceEntityType272);
            WindowsClusterLogEntityType.CreateForeignKey2(deviceEntityType372, hyperVEntityType1);
            WindowsClusterLogEntityType.CreateForeignKey3(deviceEntityType372, deviceEntityType371);
            WindowsClusterLogEntityType.CreateForeignKey4(deviceEntityType372, deviceEntityType373);
            WindowsClusterLogEntityType.CreateForeignKey5(deviceEntityType372, deviceEntityType373);
            WindowsClusterLogEntityType.CreateForeignKey6(deviceEntityType372, deviceEntityType373);
            // WindowsClusterNode depends on Asset and WindowsCluster.
            WindowsClusterNodeEntityType.CreateForeignKey1(deviceEntityType373, deviceEntityType126);
            WindowsClusterNodeEntityType.CreateForeignKey2(deviceEntityType373, deviceEntityType371);
            // DataCenter depends on VCenter (deviceEntityType384), which depends on Asset.
            // DatastoreCluster, EsxiCluster, Esxi and Datastore then depend on DataCenter.
            DataCenterEntityType.CreateForeignKey1(deviceEntityType375, deviceEntityType384);
            DatastoreEntityType.CreateForeignKey1(deviceEntityType376, deviceEntityType375);
            DatastoreEntityType.CreateForeignKey2(deviceEntityType376, deviceEntityType377);
            // Datastore has three principals: DataCenter, DatastoreCluster and Esxi.
            DatastoreEntityType.CreateForeignKey3(deviceEntityType376, deviceEntityType381);
            DatastoreClusterEntityType.CreateForeignKey1(deviceEntityType377, deviceEntityType375);
            // The three DatastoreCluster detail types depend on DatastoreCluster. One of them,
            // DatastoreClusterDrsVmOverride, is also a principal for VirtualMachine.
            DatastoreClusterDrsPodConfigRuleEntityType.CreateForeignKey1(deviceEntityType378, deviceEntityType377);
            DatastoreClusterDrsVmOverrideEntityType.CreateForeignKey1(deviceEntityType379, deviceEntityType377);
            DatastoreClusterStorageDrsEntityType.CreateForeignKey1(deviceEntityType380, deviceEntityType377);
            // Esxi depends on Asset, DataCenter and EsxiCluster.
            EsxiEntityType.CreateForeignKey1(deviceEntityType381, deviceEntityType126);
            EsxiEntityType.CreateForeignKey2(deviceEntityType381, deviceEntityType375);
            EsxiEntityType.CreateForeignKey3(deviceEntityType381, deviceEntityType382);
            EsxiClusterEntityType.CreateForeignKey1(deviceEntityType382, deviceEntityType375);
            // Snapshot depends on VirtualMachine. VirtualMachine depends on Asset,
            // DatastoreClusterDrsVmOverride (deviceEntityType379) and Esxi.
            SnapshotEntityType.CreateForeignKey1(deviceEntityType383, deviceEntityType385);
            VCenterEntityType.CreateForeignKey1(deviceEntityType384, deviceEntityType126);
            VirtualMachineEntityType.CreateForeignKey1(deviceEntityType385, deviceEntityType126);
            VirtualMachineEntityType.CreateForeignKey2(deviceEntityType385, deviceEntityType379);
            VirtualMachineEntityType.CreateForeignKey3(deviceEntityType385, deviceEntityType381);
            // VmwareDisk depends on Datastore, VmwareGuestNetwork on VirtualMachine, and
            // VmwareNetwork on Esxi. VmwareProductInfo depends on both Esxi and VCenter.
            VmwareDiskEntityType.CreateForeignKey1(deviceEntityType386, deviceEntityType376);
            VmwareGuestNetworkEntityType.CreateForeignKey1(deviceEntityType387, deviceEntityType385);
            VmwareNetworkEntityType.CreateForeignKey1(deviceEntityType388, deviceEntityType381);
            VmwareProductInfoEntityType.CreateForeignKey1(deviceEntityType389, deviceEntityType381);
            VmwareProductInfoEntityType.CreateForeignKey2(deviceEntityType389, deviceEntityType384);
            // The join types get exactly two foreign keys each, one to each side of their
            // many-to-many link. These must exist before the skip navigations, which name the join
            // type as their third argument.
            LinuxGroupLinuxUserEntityType.CreateForeignKey1(linuxEntityType1, deviceEntityType245);
            LinuxGroupLinuxUserEntityType.CreateForeignKey2(linuxEntityType1, deviceEntityType260);
            TblAWSInstanceSecurityGroupEntityType.CreateForeignKey1(awsEntityType6, deviceEntityType20);
            TblAWSInstanceSecurityGroupEntityType.CreateForeignKey2(awsEntityType6, securityGroupEntityType);
            // TblAssetGroupLink (dbEntityType) links AssetGroup and Asset. The Tbl Citrix joins
            // that follow link the guest, host and network types to the interface types.
            TblAssetGroupLinkEntityType.CreateForeignKey1(dbEntityType, deviceEntityType135);
            TblAssetGroupLinkEntityType.CreateForeignKey2(dbEntityType, deviceEntityType126);
            TblCitrixGuestVirtualInterfaceEntityType.CreateForeignKey1(computerSystemEntityType25, citrixEntityType);
            TblCitrixGuestVirtualInterfaceEntityType.CreateForeignKey2(computerSystemEntityType25, deviceEntityType184);
            TblCitrixHostPhysicalInterfaceEntityType.CreateForeignKey1(computerSystemEntityType26, citrixEntityType1);
            TblCitrixHostPhysicalInterfaceEntityType.CreateForeignKey2(computerSystemEntityType26, citrixEntityType3);
            TblCitrixNetworkPhysicalInterfaceEntityType.CreateForeignKey1(computerSystemEntityType27, citrixEntityType3);
            TblCitrixNetworkPhysicalInterfaceEntityType.CreateForeignKey2(computerSystemEntityType27, citrixEntityType2);
            TblCitrixNetworkVirtualInterfaceEntityType.CreateForeignKey1(computerSystemEntityType28, deviceEntityType184);
            TblCitrixNetworkVirtualInterfaceEntityType.CreateForeignKey2(computerSystemEntityType28, citrixEntityType2);
            TblExchangeUserLicenseEntityType.CreateForeignKey1(computerSystemEntityType29, exchangeEntityType1);
            TblExchangeUserLicenseEntityType.CreateForeignKey2(computerSystemEntityType29, exchangeEntityType4);
            TblIntuneDeviceApplicationEntityType.CreateForeignKey1(computerSystemEntityType30, intuneEntityType);
            TblIntuneDeviceApplicationEntityType.CreateForeignKey2(computerSystemEntityType30, intuneEntityType1);
            TblO365AssignedLicenseEntityType.CreateForeignKey1(computerSystemEntityType31, deviceEntityType288);
            TblO365AssignedLicenseEntityType.CreateForeignKey2(computerSystemEntityType31, deviceEntityType291);
            TblO365GroupMemberEntityType.CreateForeignKey1(officeEntityType5, deviceEntityType287);
            TblO365GroupMemberEntityType.CreateForeignKey2(officeEntityType5, deviceEntityType291);
            // TsysRolePermissions links Permission (computerSystemEntityType19) and Role
            // (computerSystemEntityType22); this is the last foreign key.
            TsysRolePermissionsEntityType.CreateForeignKey1(computerSystemEntityType32, computerSystemEntityType19);
            TsysRolePermissionsEntityType.CreateForeignKey2(computerSystemEntityType32, computerSystemEntityType22);

            // Third pass: each CreateSkipNavigationN call adds a many-to-many navigation. It sits
            // on the first argument, targets the second and runs through the join type in the
            // third. Calls come in pairs with the first two arguments swapped and the same join,
            // forming the two ends of one link. Keep a pair together when adding or removing one.
            InstanceEntityType.CreateSkipNavigation1(deviceEntityType20, securityGroupEntityType, awsEntityType6);
            SecurityGroupEntityType.CreateSkipNavigation1(securityGroupEntityType, deviceEntityType20, awsEntityType6);
            // Asset and AssetGroup link through TblAssetGroupLink (dbEntityType), which is
            // separate from AssetGroup's plain foreign keys.
            AssetEntityType.CreateSkipNavigation1(deviceEntityType126, deviceEntityType135, dbEntityType);
            AssetGroupEntityType.CreateSkipNavigation1(deviceEntityType135, deviceEntityType126, dbEntityType);
            // Four Citrix joins give four pairs. CitrixNetwork, CitrixPhysicalInterface and
            // CitrixVirtualInterface each carry two skip navigations, numbered 1 and 2, because
            // each takes part in two links.
            CitrixGuestEntityType.CreateSkipNavigation1(citrixEntityType, deviceEntityType184, computerSystemEntityType25);
            CitrixHostEntityType.CreateSkipNavigation1(citrixEntityType1, citrixEntityType3, computerSystemEntityType26);
            CitrixNetworkEntityType.CreateSkipNavigation1(citrixEntityType2, citrixEntityType3, computerSystemEntityType27);
            CitrixNetworkEntityType.CreateSkipNavigation2(citrixEntityType2, deviceEntityType184, computerSystemEntityType28);
            CitrixPhysicalInterfaceEntityType.CreateSkipNavigation1(citrixEntityType3, citrixEntityType1, computerSystemEntityType26);
            CitrixPhysicalInterfaceEntityType.CreateSkipNavigation2(citrixEntityType3, citrixEntityType2, computerSystemEntityType27);
            CitrixVirtualInterfaceEntityType.CreateSkipNavigation1(deviceEntityType184, citrixEntityType, computerSystemEntityType25);
            CitrixVirtualInterfaceEntityType.CreateSkipNavigation2(deviceEntityType184, citrixEntityType2, computerSystemEntityType28);
            // ExchangeLicense and ExchangeUser link through TblExchangeUserLicense;
            // IntuneApplication and IntuneDevice link through TblIntuneDeviceApplication.
            ExchangeLicenseEntityType.CreateSkipNavigation1(exchangeEntityType1, exchangeEntityType4, computerSystemEntityType29);
            ExchangeUserEntityType.CreateSkipNavigation1(exchangeEntityType4, exchangeEntityType1, computerSystemEntityType29);
            IntuneApplicationEntityType.CreateSkipNavigation1(intuneEntityType, intuneEntityType1, computerSystemEntityType30);
            IntuneDeviceEntityType.CreateSkipNavigation1(intuneEntityType1, intuneEntityType, computerSystemEntityType30);
            // LinuxGroup and LinuxUser link through LinuxGroupLinuxUser (linuxEntityType1),
            // separately from LinuxUserGroupMembership's foreign keys.
            LinuxGroupEntityType.CreateSkipNavigation1(deviceEntityType245, deviceEntityType260, linuxEntityType1);
            LinuxUserEntityType.CreateSkipNavigation1(deviceEntityType260, deviceEntityType245, linuxEntityType1);
            // Office365User takes part in two links, with Office365Group through
            // TblO365GroupMember and with Office365License through TblO365AssignedLicense. It
            // therefore carries SkipNavigation1 and SkipNavigation2.
            Office365GroupEntityType.CreateSkipNavigation1(deviceEntityType287, deviceEntityType291, officeEntityType5);
            Office365LicenseEntityType.CreateSkipNavigation1(deviceEntityType288, deviceEntityType291, computerSystemEntityType31);
            Office365UserEntityType.CreateSkipNavigation1(deviceEntityType291, deviceEntityType287, officeEntityType5);
            Office365UserEntityType.CreateSkipNavigation2(deviceEntityType291, deviceEntityType288, computerSystemEntityType31);
            // Permission and Role link through TsysRolePermissions; this is the last pair.
            PermissionEntityType.CreateSkipNavigation1(computerSystemEntityType19, computerSystemEntityType22, computerSystemEntityType32);
            RoleEntityType.CreateSkipNavigation1(computerSystemEntityType22, computerSystemEntityType19, computerSystemEntityType32);

            // Fourth pass: CreateAnnotations is called once for each of the 386 entity types, in
            // the same order as the Create calls, attaching that type's annotations. It runs after
            // the relationship passes. A new entity type needs a Create call, a call here and, if
            // it has relationships, calls in the passes above.
            AmiEntityType.CreateAnnotations(deviceEntityType15);
            AwsNetworkInterfaceEntityType.CreateAnnotations(awsEntityType);
            AwsRegionEntityType.CreateAnnotations(deviceEntityType16);
            AwsSubnetEntityType.CreateAnnotations(awsEntityType1);
            ContainerEntityType.CreateAnnotations(deviceEntityType17);
            ElasticGpuEntityType.CreateAnnotations(deviceEntityType18);
            HostEntityType.CreateAnnotations(deviceEntityType19);
            InstanceEntityType.CreateAnnotations(deviceEntityType20);
            IpAddressEntityType.CreateAnnotations(deviceEntityType21);
            ProductCodeEntityType.CreateAnnotations(deviceEntityType22);
            SecurityGroupEntityType.CreateAnnotations(securityGroupEntityType);
            SecurityGroupPermissionEntityType.CreateAnnotations(awsEntityType2);
            SecurityGroupPermissionIpRangeEntityType.CreateAnnotations(deviceEntityType23);
            SubnetIpv6CidrEntityType.CreateAnnotations(deviceEntityType24);
            TagEntityType.CreateAnnotations(deviceEntityType25);
            VolumeEntityType.CreateAnnotations(deviceEntityType26);
            AdComputerEntityType.CreateAnnotations(deviceEntityType27);
            AdDomainOuEntityType.CreateAnnotations(deviceEntityType28);
            AdDomainSiteEntityType.CreateAnnotations(deviceEntityType29);
            AdGroupEntityType.CreateAnnotations(deviceEntityType30);
            AdObjectEntityType.CreateAnnotations(computerSystemEntityType);
            AdPropertyEntityType.CreateAnnotations(azureEntityType);
            AdUserEntityType.CreateAnnotations(deviceEntityType123);
            BitLockerRecoveryKeyEntityType.CreateAnnotations(awsEntityType3);
            LdapConfigurationEntityType.CreateAnnotations(computerSystemEntityType1);
            LdapConfigurationServerEntityType.CreateAnnotations(computerSystemEntityType2);
            WebsiteAdGroupEntityType.CreateAnnotations(totEntityType);
            AixVitalProductDataEntityType.CreateAnnotations(computerSystemEntityType3);
            MailConfigEntityType.CreateAnnotations(computerSystemEntityType4);
            AntivirusEntityType.CreateAnnotations(deviceEntityType124);
            AsServerEntityType.CreateAnnotations(deviceEntityType125);
            // Asset's annotations go on deviceEntityType126, the same local its many dependents
            // used as principal.
            AssetEntityType.CreateAnnotations(deviceEntityType126);
            AssetChangeLogEntityType.CreateAnnotations(deviceEntityType127);
            AssetCommentEntityType.CreateAnnotations(deviceEntityType128);
            AssetCustomEntityType.CreateAnnotations(deviceEntityType129);
            AssetExclusionReasonEntityType.CreateAnnotations(computerSystemEntityType5);
            AssetTypeExcludeEntityType.CreateAnnotations(deviceEntityType130);
            IpExclusionEntityType.CreateAnnotations(deviceEntityType131);
            WindowsComputerExclusionEntityType.CreateAnnotations(deviceEntityType132);
            WindowsEventExclusionEntityType.CreateAnnotations(deviceEntityType133);
            WorkgroupOrDomainExclusionEntityType.CreateAnnotations(deviceEntityType134);
            AssetGroupEntityType.CreateAnnotations(deviceEntityType135);
            AssetMacAddressEntityType.CreateAnnotations(deviceEntityType136);
            AssetNetworkEntityType.CreateAnnotations(deviceEntityType137);
            AssetRelationEntityType.CreateAnnotations(deviceEntityType138);
            AssetRelationTypeEntityType.CreateAnnotations(computerSystemEntityType6);
            AssetStateEntityType.CreateAnnotations(computerSystemEntityType7);
            AssetTypeEntityType.CreateAnnotations(computerSystemEntityType8);
            AssetUserRelationEntityType.CreateAnnotations(deviceEntityType139);
            AutoUpdateConfigEntityType.CreateAnnotations(computerSystemEntityType9);
            AutorunEntityType.CreateAnnotations(deviceEntityType140);
            AutorunLocEntityType.CreateAnnotations(deviceEntityType141);
            AutorunUniEntityType.CreateAnnotations(deviceEntityType142);
            AzureAdContainerEntityType.CreateAnnotations(azureAdObjectEntityType);
            AzureAdDeviceEntityType.CreateAnnotations(deviceEntityType143);
            AzureAdGroupEntityType.CreateAnnotations(deviceEntityType144);
            AzureAdGroupMembershipEntityType.CreateAnnotations(azureAdObjectEntityType1);
            AzureAdObjectEntityType.CreateAnnotations(computerSystemEntityType10);
            AzureAdOrganizationEntityType.CreateAnnotations(deviceEntityType145);
            AzureAdScanningTargetEntityType.CreateAnnotations(deviceEntityType146);
            AzureAdUserEntityType.CreateAnnotations(deviceEntityType147);
            AzureScanningFilterEntityType.CreateAnnotations(azureEntityType1);
            AzureVirtualMachineEntityType.CreateAnnotations(deviceEntityType148);
            DataDiskEntityType.CreateAnnotations(deviceEntityType149);
            DiskEntityType.CreateAnnotations(deviceEntityType150);
            NetworkEntityType.CreateAnnotations(deviceEntityType151);
            NetworkInterfaceEntityType.CreateAnnotations(deviceEntityType152);
            NetworkInterfaceIpConfigurationEntityType.CreateAnnotations(deviceEntityType153);
            NetworkSecurityGroupEntityType.CreateAnnotations(deviceEntityType154);
            ResourceGroupEntityType.CreateAnnotations(deviceEntityType155);
            SecurityRuleEntityType.CreateAnnotations(deviceEntityType156);
            SubnetEntityType.CreateAnnotations(deviceEntityType157);
            SubnetIpConfigurationEntityType.CreateAnnotations(deviceEntityType158);
            VirtualMachineExtensionEntityType.CreateAnnotations(deviceEntityType159);
            BootConfigurationEntityType.CreateAnnotations(deviceEntityType160);
            BootConfigurationUniEntityType.CreateAnnotations(deviceEntityType161);
            CertificateEntityType.CreateAnnotations(computerSystemEntityType11);
            CertificateEnhancedKeyUsageEntityType.CreateAnnotations(deviceEntityType162);
            CertificateKeyUsageEntityType.CreateAnnotations(deviceEntityType163);
            CertificateLocationEntityType.CreateAnnotations(deviceEntityType164);
            ChromeOsEntityType.CreateAnnotations(deviceEntityType165);
            ChromeOsActiveTimeRangeEntityType.CreateAnnotations(chromeOsEntityType);
            ChromeOsRecentUserEntityType.CreateAnnotations(deviceEntityType166);
            ChromeOsTpmEntityType.CreateAnnotations(deviceEntityType167);
            ChromeOsVolumeEntityType.CreateAnnotations(totEntityType1);
            CiscoAccessPointEntityType.CreateAnnotations(deviceEntityType168);
            CiscoWirelessClientEntityType.CreateAnnotations(computerSystemEntityType12);
            CitrixApplianceEntityType.CreateAnnotations(deviceEntityType169);
            CitrixGuestEntityType.CreateAnnotations(citrixEntityType);
            CitrixGuestExtraInfoEntityType.CreateAnnotations(deviceEntityType170);
            CitrixHostEntityType.CreateAnnotations(citrixEntityType1);
            CitrixHostCrashDumpEntityType.CreateAnnotations(deviceEntityType171);
            CitrixHostExtraInfoEntityType.CreateAnnotations(deviceEntityType172);
            CitrixHostPatchEntityType.CreateAnnotations(computerSystemEntityType13);
            CitrixHostPhysicalCpuEntityType.CreateAnnotations(deviceEntityType173);
            CitrixNetworkEntityType.CreateAnnotations(citrixEntityType2);
            CitrixPciEntityType.CreateAnnotations(deviceEntityType174);
            CitrixPhysicalBlockDeviceEntityType.CreateAnnotations(deviceEntityType175);
            CitrixPhysicalInterfaceEntityType.CreateAnnotations(citrixEntityType3);
            CitrixPoolEntityType.CreateAnnotations(citrixEntityType4);
            CitrixPoolOtherConfigurationEntityType.CreateAnnotations(deviceEntityType176);
            CitrixPoolPatchEntityType.CreateAnnotations(deviceEntityType177);
            CitrixPoolRestrictionEntityType.CreateAnnotations(deviceEntityType178);
            CitrixStorageEntityType.CreateAnnotations(deviceEntityType179);
            CitrixTemplateEntityType.CreateAnnotations(deviceEntityType180);
            CitrixUserEntityType.CreateAnnotations(deviceEntityType181);
            CitrixVirtualBlockDeviceEntityType.CreateAnnotations(deviceEntityType182);
            CitrixVirtualDiskImageEntityType.CreateAnnotations(deviceEntityType183);
            CitrixVirtualInterfaceEntityType.CreateAnnotations(deviceEntityType184);
            CitrixVirtualInterfaceAddressEntityType.CreateAnnotations(deviceEntityType185);
            ComputerSystemEntityType.CreateAnnotations(deviceEntityType186);
            CleanupConfigurationEntityType.CreateAnnotations(deviceEntityType187);
            LicenseTokenEntityType.CreateAnnotations(deviceEntityType188);
            RecognitionConfigurationEntityType.CreateAnnotations(deviceEntityType189);
            RecognitionPrerequisitesEntityType.CreateAnnotations(deviceEntityType190);
            RemoteConfigurationEntityType.CreateAnnotations(deviceEntityType191);
            DbObjectEntityType.CreateAnnotations(deviceEntityType192);
            PackageStepConditionEntityType.CreateAnnotations(deviceEntityType193);
            PnpSignedDriverEntityType.CreateAnnotations(deviceEntityType194);
            PnpSignedDriverUniEntityType.CreateAnnotations(deviceEntityType195);
            PrinterDriverEntityType.CreateAnnotations(deviceEntityType196);
            PrinterDriverDeviceEntityType.CreateAnnotations(deviceEntityType197);
            PrinterDriverUniEntityType.CreateAnnotations(deviceEntityType198);
            SystemDriverEntityType.CreateAnnotations(deviceEntityType199);
            SystemDriverPnpEntityEntityType.CreateAnnotations(deviceEntityType200);
            SystemDriverUniEntityType.CreateAnnotations(deviceEntityType201);
            EchoAssetEntityType.CreateAnnotations(deviceEntityType202);
            EchoGroupEntityType.CreateAnnotations(deviceEntityType203);
            EchoGroupUrlEntityType.CreateAnnotations(deviceEntityType204);
            EchoRelayConfigEntityType.CreateAnnotations(deviceEntityType205);
            EchoUrlEntityType.CreateAnnotations(deviceEntityType206);
            ErrorEntityType.CreateAnnotations(deviceEntityType207);
            ExchangeActiveSyncDeviceEntityType.CreateAnnotations(exchangeEntityType5);
            ExchangeGroupEntityType.CreateAnnotations(exchangeEntityType);
            ExchangeGroupMemberEntityType.CreateAnnotations(deviceEntityType208);
            ExchangeLicenseEntityType.CreateAnnotations(exchangeEntityType1);
            ExchangeMailboxEntityType.CreateAnnotations(exchangeEntityType2);
            ExchangeMailboxAddressEntityType.CreateAnnotations(deviceEntityType209);
            ExchangeMailboxStatisticsEntityType.CreateAnnotations(computerSystemEntityType14);
            ExchangeServerEntityType.CreateAnnotations(exchangeEntityType3);
            ExchangeUserEntityType.CreateAnnotations(exchangeEntityType4);
            ExtendedDisplayUniEntityType.CreateAnnotations(deviceEntityType210);
            FeatureEntityType.CreateAnnotations(deviceEntityType211);
            FeatureUniEntityType.CreateAnnotations(deviceEntityType212);
            FileVersionEntityType.CreateAnnotations(deviceEntityType213);
            GatedMigrationEntityType.CreateAnnotations(deviceEntityType214);
            GroupEntityType.CreateAnnotations(deviceEntityType215);
            GroupUniEntityType.CreateAnnotations(deviceEntityType216);
            // EmailAccount's annotations go on the hyperVEntityType local, matching the Create
            // call that filled it.
            EmailAccountEntityType.CreateAnnotations(hyperVEntityType);
            HyperVGuestEntityType.CreateAnnotations(hyperVEntityType1);
            HyperVLogEntityType.CreateAnnotations(hyperVEntityType2);
            ItScannedByEntityType.CreateAnnotations(deviceEntityType217);
            IndirectScanEntityType.CreateAnnotations(deviceEntityType218);
            DeviceActionResultEntityType.CreateAnnotations(deviceEntityType219);
            IntuneApplicationEntityType.CreateAnnotations(intuneEntityType);
            IntuneContainerEntityType.CreateAnnotations(deviceEntityType220);
            IntuneDeviceEntityType.CreateAnnotations(intuneEntityType1);
            IomtDeviceEntityType.CreateAnnotations(deviceEntityType221);
            IomtDeviceCatalogBrandEntityType.CreateAnnotations(deviceEntityType222);
            IomtDeviceCatalogModelEntityType.CreateAnnotations(deviceEntityType223);
            IomtDeviceCatalogOsEntityType.CreateAnnotations(deviceEntityType224);
            IomtDeviceExtendedInformationEntityType.CreateAnnotations(deviceEntityType225);
            IomtOperationModeEntityType.CreateAnnotations(deviceEntityType226);
            IomtScannedByEntityType.CreateAnnotations(deviceEntityType227);
            IomtScannedByPassiveProtocolEntityType.CreateAnnotations(deviceEntityType228);
            IpLocationEntityType.CreateAnnotations(deviceEntityType229);
            KeyboardEntityType.CreateAnnotations(deviceEntityType230);
            KeyboardLayoutEntityType.CreateAnnotations(deviceEntityType231);
            LapsResultEntityType.CreateAnnotations(deviceEntityType232);
            LastScanEntityType.CreateAnnotations(deviceEntityType233);
            AssetJournalRecordEntityType.CreateAnnotations(logEntityType);
            CloudConfigurationEntityType.CreateAnnotations(computerSystemEntityType15);
            CloudEncryptionEntityType.CreateAnnotations(computerSystemEntityType16);
            CloudPrerequisitesCheckEntityType.CreateAnnotations(deviceEntityType234);
            CloudPrerequisitesReasonEntityType.CreateAnnotations(deviceEntityType235);
            CloudSiteInstallationEntityType.CreateAnnotations(deviceEntityType236);
            NetworkDiscoveryMigrationEntityType.CreateAnnotations(deviceEntityType237);
            NetworkDiscoveryMigrationHistoryEntityType.CreateAnnotations(deviceEntityType238);
            ScanningQueueRecordEntityType.CreateAnnotations(deviceEntityType239);
            // LinuxBaseboard's annotations go on linuxFileScanningEntityType; LinuxFileScanning's
            // own go on deviceEntityType243 a few lines down.
            LinuxBaseboardEntityType.CreateAnnotations(linuxFileScanningEntityType);
            LinuxBiosEntityType.CreateAnnotations(deviceEntityType240);
            LinuxEnclosureEntityType.CreateAnnotations(deviceEntityType241);
            LinuxFileInfoEntityType.CreateAnnotations(deviceEntityType242);
            LinuxFileScanningEntityType.CreateAnnotations(deviceEntityType243);
            LinuxGraphicsCardEntityType.CreateAnnotations(deviceEntityType244);
            LinuxGroupEntityType.CreateAnnotations(deviceEntityType245);
            LinuxHardDiskEntityType.CreateAnnotations(deviceEntityType246);
            LinuxLogicalVolumeEntityType.CreateAnnotations(deviceEntityType247);
            LinuxMemoryControllerEntityType.CreateAnnotations(deviceEntityType248);
            LinuxMemoryDeviceEntityType.CreateAnnotations(deviceEntityType249);
            LinuxMemoryModuleEntityType.CreateAnnotations(deviceEntityType250);
            LinuxNetworkDetectionEntityType.CreateAnnotations(deviceEntityType251);
            LinuxOpticalDriveEntityType.CreateAnnotations(deviceEntityType252);
            LinuxPciCardEntityType.CreateAnnotations(deviceEntityType253);
            LinuxPhysicalHardDiskEntityType.CreateAnnotations(linuxEntityType);
            LinuxPhysicalProcessorEntityType.CreateAnnotations(deviceEntityType254);
            LinuxPhysicalVolumeEntityType.CreateAnnotations(deviceEntityType255);
            LinuxProcessorEntityType.CreateAnnotations(deviceEntityType256);
            LinuxSoftwareEntityType.CreateAnnotations(deviceEntityType257);
            LinuxSoundCardEntityType.CreateAnnotations(deviceEntityType258);
            LinuxSystemEntityType.CreateAnnotations(deviceEntityType259);
            LinuxUserEntityType.CreateAnnotations(deviceEntityType260);
            LinuxUserGroupMembershipEntityType.CreateAnnotations(deviceEntityType261);
            LinuxUserLogonEntityType.CreateAnnotations(deviceEntityType262);
            LinuxVolumeEntityType.CreateAnnotations(deviceEntityType263);
            LinuxVolumeGroupEntityType.CreateAnnotations(deviceEntityType264);
            LocalInstallationNotificationEntityType.CreateAnnotations(deviceEntityType265);
            LoginPopupEntityType.CreateAnnotations(computerSystemEntityType17);
            LogonInfoEntityType.CreateAnnotations(computerSystemEntityType18);
            MacApplicationEntityType.CreateAnnotations(deviceEntityType266);
            MacOsInfoEntityType.CreateAnnotations(deviceEntityType267);
            NewFeatureEntityType.CreateAnnotations(deviceEntityType268);
            NotificationEntityType.CreateAnnotations(deviceEntityType269);
            NotificationCategoryEntityType.CreateAnnotations(deviceEntityType270);
            NotificationUserEntityType.CreateAnnotations(deviceEntityType271);
            NtlogMessageEntityType.CreateAnnotations(deviceEntityType272);
            BusConfigEntityType.CreateAnnotations(deviceEntityType273);
            HubLinkEntityType.CreateAnnotations(deviceEntityType274);
            MainModuleEntityType.CreateAnnotations(deviceEntityType275);
            MainModuleExtendedInformationEntityType.CreateAnnotations(deviceEntityType276);
            MainModuleFirmwareHistoryEntityType.CreateAnnotations(deviceEntityType277);
            ModuleEntityType.CreateAnnotations(deviceEntityType278);
            ModuleExtendedInformationEntityType.CreateAnnotations(deviceEntityType279);
            ModuleFirmwareHistoryEntityType.CreateAnnotations(deviceEntityType280);
            OTScannedByEntityType.CreateAnnotations(deviceEntityType281);
            SensorEntityType.CreateAnnotations(deviceEntityType282);
            Office365ActiveSyncDeviceEntityType.CreateAnnotations(deviceEntityType283);
            Office365AssignedPlanEntityType.CreateAnnotations(deviceEntityType284);
            Office365ContactEntityType.CreateAnnotations(deviceEntityType285);
            Office365DomainEntityType.CreateAnnotations(deviceEntityType286);
            Office365GroupEntityType.CreateAnnotations(deviceEntityType287);
            Office365LicenseEntityType.CreateAnnotations(deviceEntityType288);
            Office365MailboxEntityType.CreateAnnotations(deviceEntityType289);
            Office365OrganizationEntityType.CreateAnnotations(officeEntityType);
            Office365ServicePlanEntityType.CreateAnnotations(deviceEntityType290);
            Office365UserEntityType.CreateAnnotations(deviceEntityType291);
            AssetGroupFilterEntityType.CreateAnnotations(deviceEntityType292);
            OidDataEntityType.CreateAnnotations(deviceEntityType293);
            OidKeyEntityType.CreateAnnotations(deviceEntityType294);
            OidTargetEntityType.CreateAnnotations(deviceEntityType295);
            OperatingSystemEntityType.CreateAnnotations(deviceEntityType296);
            PerformanceCounterTargetEntityType.CreateAnnotations(perfCounterTargetEntityType);
            PerformanceCounterTargetAssetEntityType.CreateAnnotations(deviceEntityType297);
            PerformanceCounterTargetScanEntityType.CreateAnnotations(perfCounterTargetEntityType1);
            PerformanceCountersScanEntityType.CreateAnnotations(deviceEntityType298);
            ScanMetricEntityType.CreateAnnotations(deviceEntityType299);
            ScanMetricIdentifierEntityType.CreateAnnotations(deviceEntityType300);
            PermissionEntityType.CreateAnnotations(computerSystemEntityType19);
            PowershellCategoryEntityType.CreateAnnotations(deviceEntityType301);
            PowershellColumnDefinitionEntityType.CreateAnnotations(deviceEntityType302);
            PowershellDefinitionEntityType.CreateAnnotations(deviceEntityType303);
            PowershellResultEntityType.CreateAnnotations(deviceEntityType304);
            PowershellResultLastscanEntityType.CreateAnnotations(deviceEntityType305);
            AmqDefinitionEntityType.CreateAnnotations(deviceEntityType306);
            PrivacyConfigurationEntityType.CreateAnnotations(computerSystemEntityType20);
            QuickFixEngineeringEntityType.CreateAnnotations(deviceEntityType307);
            QuickFixEngineeringInstalledByEntityType.CreateAnnotations(deviceEntityType308);
            QuickFixEngineeringUniEntityType.CreateAnnotations(deviceEntityType309);
            AssetFingerPrintEntityType.CreateAnnotations(deviceEntityType310);
            AssetRadarDeviceEntityType.CreateAnnotations(deviceEntityType311);
            AssetRecognitionEntityType.CreateAnnotations(deviceEntityType312);
            CatalogBrandEntityType.CreateAnnotations(deviceEntityType313);
            CatalogModelEntityType.CreateAnnotations(deviceEntityType314);
            CatalogOsEntityType.CreateAnnotations(deviceEntityType315);
            CatalogSoftwareEntityType.CreateAnnotations(deviceEntityType316);
            DeviceFingerPrintEntityType.CreateAnnotations(deviceEntityType317);
            DeviceRecognitionEntityType.CreateAnnotations(deviceEntityType318);
            OperationModeEntityType.CreateAnnotations(computerSystemEntityType21);
            RiskInsightEntityType.CreateAnnotations(deviceEntityType319);
            RiskInsightDataInformationEntityType.CreateAnnotations(deviceEntityType320);
            RiskInsightDeviceEntityType.CreateAnnotations(deviceEntityType321);
            RoleEntityType.CreateAnnotations(computerSystemEntityType22);
            SqlServerEntityType.CreateAnnotations(deviceEntityType322);
            SqlServerClusterEntityType.CreateAnnotations(deviceEntityType323);
            SqlServerClusterNodeEntityType.CreateAnnotations(deviceEntityType324);
            SqlServerDatabaseEntityType.CreateAnnotations(deviceEntityType325);
            SqlServerServiceEntityType.CreateAnnotations(deviceEntityType326);
            ScanScheduleEntityType.CreateAnnotations(deviceEntityType327);
            ScannedItemIntervalEntityType.CreateAnnotations(deviceEntityType328);
            AwsScanningRegionCredentialEntityType.CreateAnnotations(deviceEntityType329);
            AzureAdScanningTargetCredentialEntityType.CreateAnnotations(azureAdObjectEntityType2);
            AzureScanningTargetCredentialEntityType.CreateAnnotations(azureEntityType2);
            ChromeOsScanningTargetCredentialEntityType.CreateAnnotations(chromeOsEntityType1);
            DomainCredentialEntityType.CreateAnnotations(computerSystemEntityType23);
            IntuneScanningTargetCredentialEntityType.CreateAnnotations(intuneEntityType2);
            IntuneV2ScanningTargetCredentialEntityType.CreateAnnotations(intuneEntityType3);
            IpRangeScanningTargetCredentialEntityType.CreateAnnotations(deviceEntityType330);
            Office365ScanningTargetCredentialEntityType.CreateAnnotations(officeEntityType1);
            Office365V2ScanningTargetCredentialEntityType.CreateAnnotations(officeEntityType2);
            SccmScanningTargetCredentialEntityType.CreateAnnotations(deviceEntityType331);
            UniqueIPCredentialEntityType.CreateAnnotations(deviceEntityType332);
            UniqueWindowsCredentialEntityType.CreateAnnotations(deviceEntityType333);
            VMwareWorkspaceOneUemScanningTargetCredentialEntityType.CreateAnnotations(vmwareEntityType);
            // AdDomainScanningTarget's annotations go on perfCounterTargetEntityType2, the local
            // its Create call filled.
            AdDomainScanningTargetEntityType.CreateAnnotations(perfCounterTargetEntityType2);
            AdUserPathScanningTargetEntityType.CreateAnnotations(deviceEntityType334);
            AssetTypeScanningTargetEntityType.CreateAnnotations(awsEntityType4);
            AwsScanningRegionEntityType.CreateAnnotations(awsEntityType5);
            AzureScanningTargetEntityType.CreateAnnotations(intuneEntityType4);
            BaseEventLogScanningTargetEntityType.CreateAnnotations(emailEntityType);
            ChromeOsScanningTargetEntityType.CreateAnnotations(chromeOsEntityType2);
            IntuneScanningTargetEntityType.CreateAnnotations(intuneEntityType5);
            IntuneV2ScanningTargetEntityType.CreateAnnotations(intuneEntityType6);
            IpRangeScanningTargetEntityType.CreateAnnotations(deviceEntityType335);
            Office365ScanningTargetEntityType.CreateAnnotations(officeEntityType3);
            Office365V2ScanningTargetEntityType.CreateAnnotations(officeEntityType4);
            SccmScanningTargetEntityType.CreateAnnotations(deviceEntityType336);
            VMwareWorkspaceOneUemScanningTargetEntityType.CreateAnnotations(deviceEntityType337);
            WindowsComputerBaseScanningTargetEntityType.CreateAnnotations(deviceEntityType338);
            WorkgroupScanningTargetEntityType.CreateAnnotations(deviceEntityType339);
            SccmAssetEntityType.CreateAnnotations(deviceEntityType340);
            SccmNetworkAdapterEntityType.CreateAnnotations(deviceEntityType341);
            SccmServerEntityType.CreateAnnotations(deviceEntityType342);
            SccmSiteEntityType.CreateAnnotations(deviceEntityType343);
            SccmSoftwareEntityType.CreateAnnotations(deviceEntityType344);
            AssetServiceEntityType.CreateAnnotations(deviceEntityType345);
            AssetServiceStartModeEntityType.CreateAnnotations(deviceEntityType346);
            AssetServiceStateEntityType.CreateAnnotations(deviceEntityType347);
            AssetServiceUniEntityType.CreateAnnotations(deviceEntityType348);
            ShareEntityType.CreateAnnotations(deviceEntityType349);
            ShareUniEntityType.CreateAnnotations(deviceEntityType350);
            SnmpArpEntityType.CreateAnnotations(deviceEntityType351);
            SnmpInfoEntityType.CreateAnnotations(deviceEntityType352);
            SoftwareEntityType.CreateAnnotations(deviceEntityType353);
            SoftwareHistoryEntityType.CreateAnnotations(deviceEntityType354);
            SoftwareUniEntityType.CreateAnnotations(deviceEntityType355);
            SysAntivirusEntityType.CreateAnnotations(deviceEntityType356);
            SystemConfigEntityType.CreateAnnotations(deviceEntityType357);
            // SystemCredential's annotations go on computerSystemEntityType24, the principal of
            // every credential link type.
            SystemCredentialEntityType.CreateAnnotations(computerSystemEntityType24);
            SystemFileEntityType.CreateAnnotations(deviceEntityType358);
            SystemInitialNetworkInterfaceEntityType.CreateAnnotations(deviceEntityType359);
            SystemLastCloudSyncDatesEntityType.CreateAnnotations(deviceEntityType360);
            SystemPackageEntityType.CreateAnnotations(deviceEntityType361);
            SystemPackageLogEntityType.CreateAnnotations(deviceEntityType362);
            SystemPackageScheduleEntityType.CreateAnnotations(deviceEntityType363);
            SystemRecognitionQueueEntityType.CreateAnnotations(deviceEntityType364);
            SystemRegistryEntityType.CreateAnnotations(deviceEntityType365);
            SystemReportEntityType.CreateAnnotations(deviceEntityType366);
            SystemScanQueueEntityType.CreateAnnotations(deviceEntityType367);
            SystemScheduleEntityType.CreateAnnotations(deviceEntityType368);
            SystemSerialEntityType.CreateAnnotations(deviceEntityType369);
            SystemUpdateEntityType.CreateAnnotations(deviceEntityType370);
            VMwareWorkspaceOneUemApplicationEntityType.CreateAnnotations(vmwareEntityType1);
            VMwareWorkspaceOneUemDeviceEntityType.CreateAnnotations(vmwareEntityType2);
            VMwareWorkspaceOneUemOrganizationGroupEntityType.CreateAnnotations(vmware1339360OrganizationGroupEntityType);
            VMwareWorkspaceOneUemUserEntityType.CreateAnnotations(vmwareEntityType3);
            InvalidWarrantySerialEntityType.CreateAnnotations(warrantyEntityType);
            SystemWarrantyQueueEntityType.CreateAnnotations(warrantyEntityType1);
            WarrantyEntityType.CreateAnnotations(warrantyEntityType2);
            WarrantyApiKeyEntityType.CreateAnnotations(warrantyEntityType3);
            WarrantyPrerequisitesEntityType.CreateAnnotations(warrantyEntityType4);
            WebTabEntityType.CreateAnnotations(webEntityType);
            WebTabControlEntityType.CreateAnnotations(webEntityType1);
            WebUserEntityType.CreateAnnotations(webEntityType2);
            WebsiteClickEntityType.CreateAnnotations(webEntityType3);
            WindowsClusterEntityType.CreateAnnotations(deviceEntityType371);
            WindowsClusterLogEntityType.CreateAnnotations(deviceEntityType372);
            WindowsClusterNodeEntityType.CreateAnnotations(deviceEntityType373);
            WindowsOsEntityType.CreateAnnotations(deviceEntityType374);
            DataCenterEntityType.CreateAnnotations(deviceEntityType375);
            DatastoreEntityType.CreateAnnotations(deviceEntityType376);
            DatastoreClusterEntityType.CreateAnnotations(deviceEntityType377);
            DatastoreClusterDrsPodConfigRuleEntityType.CreateAnnotations(deviceEntityType378);
            DatastoreClusterDrsVmOverrideEntityType.CreateAnnotations(deviceEntityType379);
            DatastoreClusterStorageDrsEntityType.CreateAnnotations(deviceEntityType380);
            EsxiEntityType.CreateAnnotations(deviceEntityType381);
            EsxiClusterEntityType.CreateAnnotations(deviceEntityType382);
            SnapshotEntityType.CreateAnnotations(deviceEntityType383);
            VCenterEntityType.CreateAnnotations(deviceEntityType384);
            VirtualMachineEntityType.CreateAnnotations(deviceEntityType385);
            VmwareDiskEntityType.CreateAnnotations(deviceEntityType386);
            VmwareGuestNetworkEntityType.CreateAnnotations(deviceEntityType387);
            VmwareNetworkEntityType.CreateAnnotations(deviceEntityType388);
            VmwareProductInfoEntityType.CreateAnnotations(deviceEntityType389);
            AssetErrorEntityType.CreateAnnotations(deviceEntityType390);
            // The join types are annotated last, like any other entity type; being joins does not
            // exempt them from this pass.
            LinuxGroupLinuxUserEntityType.CreateAnnotations(linuxEntityType1);
            TblAWSInstanceSecurityGroupEntityType.CreateAnnotations(awsEntityType6);
            TblAssetGroupLinkEntityType.CreateAnnotations(dbEntityType);
            TblCitrixGuestVirtualInterfaceEntityType.CreateAnnotations(computerSystemEntityType25);
            TblCitrixHostPhysicalInterfaceEntityType.CreateAnnotations(computerSystemEntityType26);
            TblCitrixNetworkPhysicalInterfaceEntityType.CreateAnnotations(computerSystemEntityType27);
            TblCitrixNetworkVirtualInterfaceEntityType.CreateAnnotations(computerSystemEntityType28);
            TblExchangeUserLicenseEntityType.CreateAnnotations(computerSystemEntityType29);
            TblIntuneDeviceApplicationEntityType.CreateAnnotations(computerSystemEntityType30);
            TblO365AssignedLicenseEntityType.CreateAnnotations(computerSystemEntityType31);
            TblO365GroupMemberEntityType.CreateAnnotations(officeEntityType5);
            TsysRolePermissionsEntityType.CreateAnnotations(computerSystemEntityType32);

            // Model-wide annotations come after every entity type is complete. ProductVersion
            // stores the Entity Framework Core product version string as a plain annotation on the
            // model.
            AddAnnotation("ProductVersion", "10.0.7");
            // Gives the relational layer a 128-character limit for database identifiers, the SQL
            // Server limit. EF Core uses it when shortening names it derives, such as for keys,
            // constraints and indexes.
            AddAnnotation("Relational:MaxIdentifierLength", 128);
            // Sets the model-wide default for SQL Server key value generation to IDENTITY columns.
            // Numeric keys without their own strategy are then filled by the database on insert.
            AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
        }
    }
}
