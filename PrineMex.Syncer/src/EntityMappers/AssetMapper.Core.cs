// The entry points of AssetMapper that the context managers and stages call, and the
// mapping of the Asset root (its fields from the Asset message and the Asset schema's properties).
using Google.Protobuf;
using PrineMex.Syncer.GrpcSender;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        public static EntityRequest GetDefaultEntity(GrpcHeadersData headersData)
        {
            var request = new EntityRequest();
            if (headersData != null)
            {
                request.EntityName = headersData.EntityName ?? string.Empty;
                request.Headers = ParseHeader(headersData);
            }
            return request;
        }

        public static EntityRequest DynamicToEntityRequest(object entity, string entityName, GrpcHeadersData headersData)
        {
            return DynamicToEntityRequest(entity, entityName, headersData.InstallKey, headersData.ClientKey, headersData);
        }

        /// <summary>
        /// The request carrying one root entity, chosen by its name.
        /// </summary>
        public static EntityRequest DynamicToEntityRequest(object entity, string entityName, string installKey, string clientKey, GrpcHeadersData headersData = null)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            var request = GetDefaultEntity(headersData);
            request.EntityName = entityName;
            SetEntity(request, (dynamic)entity, entityName, installKey, clientKey, headersData);
            return request;
        }

        private static void SetEntity(EntityRequest request, dynamic entity, string entityName, string installKey, string clientKey, GrpcHeadersData headersData)
        {
            switch (entityName)
            {
                case "Asset":
                    request.Asset = DynamicToAsset(entity, headersData);
                    break;
                case "AirWatchUser":
                    request.AirWatchUser = DynamicToAirWatchUser(entity, installKey);
                    break;
                case "AwsSecurityGroupPermissionIpRange":
                    request.AwsSecurityGroupPermissionIpRange = DynamicToAwsSecurityGroupPermissionIpRange(entity, installKey);
                    break;
                case "DalteLorAssetState":
                    request.DalteLorAssetState = DynamicToDalteLorAssetState(entity, installKey);
                    break;
                case "VmwareDisk":
                    request.VmwareDisk = DynamicToVmwareDisk(entity);
                    break;
                case "O365AssignedPlan":
                    request.O365AssignedPlan = DynamicToO365AssignedPlan(entity, installKey);
                    break;
                case "O365Group":
                    request.O365Group = DynamicToO365Group(entity, installKey);
                    break;
                case "ExchangeActiveSyncDevice":
                    request.ExchangeActiveSyncDevice = DynamicToExchangeActiveSyncDevice(entity, installKey);
                    break;
                case "ExchangeGroup":
                    request.ExchangeGroup = DynamicToExchangeGroup(entity, installKey);
                    break;
                case "ExchangeLicense":
                    request.ExchangeLicense = DynamicToExchangeLicense(entity, installKey);
                    break;
                case "AntiVirusSoftware":
                    request.AntiVirusSoftware = DynamicToAntiVirusSoftware(entity, installKey);
                    break;
                case "AssetUserRelation":
                    request.AssetUserRelation = DynamicToAssetUserRelation(entity, installKey, clientKey);
                    break;
                case "AwsAmi":
                    request.AwsAmi = DynamicToAwsAmi(entity, installKey);
                    break;
                case "AwsHost":
                    request.AwsHost = DynamicToAwsHost(entity, installKey);
                    break;
                case "AzureDisk":
                    request.AzureDisk = DynamicToAzureDisk(entity, installKey);
                    break;
                case "AzureNetworkInterface":
                    request.AzureNetworkInterface = DynamicToAzureNetworkInterface(entity, installKey);
                    break;
                case "AzureIpConfiguration":
                    request.AzureIpConfiguration = DynamicToAzureIpConfiguration(entity, installKey);
                    break;
                case "AzureSubnetIpConfiguration":
                    request.AzureSubnetIpConfiguration = DynamicToAzureSubnetIpConfiguration(entity, installKey);
                    break;
                case "IpLocation":
                    request.IpLocation = DynamicToIpLocation(entity, installKey);
                    break;
                case "SnmpAssetMac":
                    request.SnmpAssetMac = DynamicToSnmpAssetMac(entity, installKey);
                    break;
                case "State":
                    request.State = DynamicToState(entity, installKey, clientKey);
                    break;
                case "WindowsCluster":
                    request.WindowsCluster = DynamicToWindowsCluster(entity, installKey);
                    break;
                case "VmwareGuest":
                    request.VmwareGuest = DynamicToVmwareGuest(entity, installKey);
                    break;
                case "VmwareNetwork":
                    request.VmwareNetwork = DynamicToVmwareNetwork(entity);
                    break;
                case "VmwareProductInfo":
                    request.VmwareProductInfo = DynamicToVmwareProductInfo(entity);
                    break;
                case "VmwareDatastore":
                    request.VmwareDatastore = DynamicToVmwareDatastore(entity);
                    break;
                case "HyperVGuest":
                    request.HyperVGuest = DynamicToHyperVGuest(entity, installKey);
                    break;
                case "CitrixPhysicalBlockDevice":
                    request.CitrixPhysicalBlockDevice = DynamicToCitrixPhysicalBlockDevice(entity);
                    break;
                case "CitrixVirtualDiskImage":
                    request.CitrixVirtualDiskImage = DynamicToCitrixVirtualDiskImage(entity);
                    break;
                case "CitrixPhysicalInterface":
                    request.CitrixPhysicalInterface = DynamicToCitrixPhysicalInterface(entity);
                    break;
                case "CitrixPool":
                    request.CitrixPool = DynamicToCitrixPool(entity, installKey);
                    break;
                case "AirWatchOrganizationGroup":
                    request.AirWatchOrganizationGroup = DynamicToAirWatchOrganizationGroup(entity, installKey);
                    break;
                case "ExchangeMailboxStatistics":
                    request.ExchangeMailboxStatistics = DynamicToExchangeMailboxStatistics(entity, installKey);
                    break;
                case "ExchangeUserLicense":
                    request.ExchangeUserLicense = DynamicToExchangeUserLicense(entity, installKey);
                    break;
                case "O365Contact":
                    request.O365Contact = DynamicToO365Contact(entity, installKey);
                    break;
                case "O365License":
                    request.O365License = DynamicToO365License(entity, installKey);
                    break;
                case "O365Mailbox":
                    request.O365Mailbox = DynamicToO365Mailbox(entity, installKey);
                    break;
                case "O365Organization":
                    request.O365Organization = DynamicToO365Organization(entity, installKey);
                    break;
                case "O365ServicePlan":
                    request.O365ServicePlan = DynamicToO365ServicePlan(entity, installKey);
                    break;
                case "O365Sku":
                    request.O365Sku = DynamicToO365Sku(entity, installKey);
                    break;
                case "OnpremUser":
                    request.OnpremUser = DynamicToOnpremUser(entity, installKey);
                    break;
                default:
                    throw new Exceptions.SchemaNotFoundException($"No mapping for entity {entityName}");
            }
        }

        private static Ralvorix.Asset.GRPC.Asset DynamicToAsset(dynamic entity, GrpcHeadersData headersData)
        {
            string installKey = headersData?.InstallKey, clientKey = headersData?.ClientKey;
            return DynamicToAsset(entity, headersData, installKey, clientKey);
        }

        private static Ralvorix.Asset.GRPC.Asset DynamicToAsset(dynamic entity, GrpcHeadersData headersData, string installKey, string clientKey)
        {
            var asset = new Ralvorix.Asset.GRPC.Asset();
            asset.AssetId = TypesMapper.CheckFieldExists(entity, "assetId") ? new() { Data = TypesMapper.GetStringProperty(entity, "assetId") } : null;
            asset.AssetUnique = TypesMapper.CheckFieldExists(entity, "assetUnique") ? new() { Data = TypesMapper.GetStringProperty(entity, "assetUnique") } : null;
            asset.AssetDomain = TypesMapper.CheckFieldExists(entity, "assetDomain") ? new() { Data = TypesMapper.GetStringProperty(entity, "assetDomain") } : null;
            asset.UserName = TypesMapper.CheckFieldExists(entity, "userName") ? new() { Data = TypesMapper.GetStringProperty(entity, "userName") } : null;
            asset.UserDomain = TypesMapper.CheckFieldExists(entity, "userDomain") ? new() { Data = TypesMapper.GetStringProperty(entity, "userDomain") } : null;
            asset.Fqdn = TypesMapper.CheckFieldExists(entity, "fqdn") ? new() { Data = TypesMapper.GetStringProperty(entity, "fqdn") } : null;
            asset.IpAddress = TypesMapper.CheckFieldExists(entity, "ipAddress") ? new() { Data = TypesMapper.GetStringProperty(entity, "ipAddress") } : null;
            asset.SiteId = TypesMapper.CheckFieldExists(entity, "siteId") ? new() { Data = TypesMapper.GetStringProperty(entity, "siteId") } : null;
            asset.AsServerId = TypesMapper.CheckFieldExists(entity, "asServerId") ? new() { Data = TypesMapper.GetStringProperty(entity, "asServerId") } : null;
            asset.OsCodeId = TypesMapper.CheckFieldExists(entity, "osCodeId") ? new() { Data = TypesMapper.GetStringProperty(entity, "osCodeId") } : null;
            asset.ServicePack = TypesMapper.CheckFieldExists(entity, "servicePack") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "servicePack") } : null;
            asset.Description = TypesMapper.CheckFieldExists(entity, "description") ? new() { Data = TypesMapper.GetStringProperty(entity, "description") } : null;
            asset.DescriptionLock = TypesMapper.CheckFieldExists(entity, "descriptionLock") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "descriptionLock") } : null;
            asset.AssetTypeId = TypesMapper.CheckFieldExists(entity, "assetTypeId") ? new() { Data = TypesMapper.GetStringProperty(entity, "assetTypeId") } : null;
            asset.AssetTypeLock = TypesMapper.CheckFieldExists(entity, "assetTypeLock") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "assetTypeLock") } : null;
            asset.AssetName = TypesMapper.CheckFieldExists(entity, "assetName") ? new() { Data = TypesMapper.GetStringProperty(entity, "assetName") } : null;
            asset.AssetNameLock = TypesMapper.CheckFieldExists(entity, "assetNameLock") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "assetNameLock") } : null;
            asset.Mac = TypesMapper.CheckFieldExists(entity, "mac") ? new() { Data = TypesMapper.GetStringProperty(entity, "mac") } : null;
            asset.FirstSeen = TypesMapper.CheckFieldExists(entity, "firstSeen") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "firstSeen") } : null;
            asset.LastSeen = TypesMapper.CheckFieldExists(entity, "lastSeen") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastSeen") } : null;
            asset.LastTried = TypesMapper.CheckFieldExists(entity, "lastTried") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastTried") } : null;
            asset.LastTriggered = TypesMapper.CheckFieldExists(entity, "lastTriggered") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastTriggered") } : null;
            asset.LastScheduled = TypesMapper.CheckFieldExists(entity, "lastScheduled") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastScheduled") } : null;
            asset.LastActiveScan = TypesMapper.CheckFieldExists(entity, "lastActiveScan") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastActiveScan") } : null;
            asset.LastIpScan = TypesMapper.CheckFieldExists(entity, "lastIpScan") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastIpScan") } : null;
            asset.LastBriviVel = TypesMapper.CheckFieldExists(entity, "lastBriviVel") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastBriviVel") } : null;
            asset.LastSaved = TypesMapper.CheckFieldExists(entity, "lastSaved") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastSaved") } : null;
            asset.UpTime = TypesMapper.CheckFieldExists(entity, "upTime") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "upTime") } : null;
            asset.Memory = TypesMapper.CheckFieldExists(entity, "memory") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "memory") } : null;
            asset.NrProcessors = TypesMapper.CheckFieldExists(entity, "nrProcessors") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "nrProcessors") } : null;
            asset.Processor = TypesMapper.CheckFieldExists(entity, "processor") ? new() { Data = TypesMapper.GetStringProperty(entity, "processor") } : null;
            asset.ServiceVersion = TypesMapper.CheckFieldExists(entity, "serviceVersion") ? new() { Data = TypesMapper.GetStringProperty(entity, "serviceVersion") } : null;
            asset.BriviVelVersion = TypesMapper.CheckFieldExists(entity, "briviVelVersion") ? new() { Data = TypesMapper.GetStringProperty(entity, "briviVelVersion") } : null;
            asset.LastWorkGroupScan = TypesMapper.CheckFieldExists(entity, "lastWorkGroupScan") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastWorkGroupScan") } : null;
            asset.IpLocationId = TypesMapper.CheckFieldExists(entity, "ipLocationId") ? new() { Data = TypesMapper.GetStringProperty(entity, "ipLocationId") } : null;
            asset.ManualMac = TypesMapper.CheckFieldExists(entity, "manualMac") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "manualMac") } : null;
            asset.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastChanged") } : null;
            asset.LastLsFallBack = TypesMapper.CheckFieldExists(entity, "lastLsFallBack") ? new() { Data = TypesMapper.GetStringProperty(entity, "lastLsFallBack") } : null;
            asset.BuildNumber = TypesMapper.CheckFieldExists(entity, "buildNumber") ? new() { Data = TypesMapper.GetStringProperty(entity, "buildNumber") } : null;
            asset.Version = TypesMapper.CheckFieldExists(entity, "version") ? new() { Data = TypesMapper.GetStringProperty(entity, "version") } : null;
            asset.DalteLorVersion = TypesMapper.CheckFieldExists(entity, "dalteLorVersion") ? new() { Data = TypesMapper.GetStringProperty(entity, "dalteLorVersion") } : null;
            asset.LastDalteLor = TypesMapper.CheckFieldExists(entity, "lastDalteLor") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastDalteLor") } : null;
            asset.LastPerformanceScan = TypesMapper.CheckFieldExists(entity, "lastPerformanceScan") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastPerformanceScan") } : null;
            asset.ScannedBy = TypesMapper.CheckFieldExists(entity, "scannedBy") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "scannedBy") } : null;
            asset.LastSccmScan = TypesMapper.CheckFieldExists(entity, "lastSccmScan") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastSccmScan") } : null;
            asset.HostTypeId = TypesMapper.CheckFieldExists(entity, "hostTypeId") ? new() { Data = TypesMapper.GetStringProperty(entity, "hostTypeId") } : null;
            asset.LastAssetRadarScan = TypesMapper.CheckFieldExists(entity, "lastAssetRadarScan") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastAssetRadarScan") } : null;
            asset.CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new() { Data = TypesMapper.GetStringProperty(entity, "cloudId") } : null;
            asset.AssetKey = TypesMapper.CheckFieldExists(entity, "assetKey") ? new() { Data = TypesMapper.GetStringProperty(entity, "assetKey") } : null;
            asset.IpLocationKey = TypesMapper.CheckFieldExists(entity, "ipLocationKey") ? new() { Data = TypesMapper.GetStringProperty(entity, "ipLocationKey") } : null;
            asset.AssetTypeKey = TypesMapper.CheckFieldExists(entity, "assetTypeKey") ? new() { Data = TypesMapper.GetStringProperty(entity, "assetTypeKey") } : null;
            asset.AssetTypeName = TypesMapper.CheckFieldExists(entity, "assetTypeName") ? new() { Data = TypesMapper.GetStringProperty(entity, "assetTypeName") } : null;
            asset.HostTypeName = TypesMapper.CheckFieldExists(entity, "hostTypeName") ? new() { Data = TypesMapper.GetStringProperty(entity, "hostTypeName") } : null;
            asset.WindowsOperatingSystemId = TypesMapper.CheckFieldExists(entity, "windowsOperatingSystemId") ? new() { Data = TypesMapper.GetStringProperty(entity, "windowsOperatingSystemId") } : null;
            asset.WindowsName = TypesMapper.CheckFieldExists(entity, "windowsName") ? new() { Data = TypesMapper.GetStringProperty(entity, "windowsName") } : null;
            asset.WindowsImage = TypesMapper.CheckFieldExists(entity, "windowsImage") ? new() { Data = TypesMapper.GetStringProperty(entity, "windowsImage") } : null;
            asset.WindowsSortOrder = TypesMapper.CheckFieldExists(entity, "windowsSortOrder") ? new() { Data = TypesMapper.GetStringProperty(entity, "windowsSortOrder") } : null;
            asset.WindowsOSCodeNumeric = TypesMapper.CheckFieldExists(entity, "windowsOSCodeNumeric") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "windowsOSCodeNumeric") } : null;
            asset.IpNumeric = TypesMapper.CheckFieldExists(entity, "ipNumeric") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "ipNumeric") } : null;
            asset.AsServerKey = TypesMapper.CheckFieldExists(entity, "asServerKey") ? new() { Data = TypesMapper.GetStringProperty(entity, "asServerKey") } : null;
            asset.AssetDomainKey = TypesMapper.CheckFieldExists(entity, "assetDomainKey") ? new() { Data = TypesMapper.GetStringProperty(entity, "assetDomainKey") } : null;
            asset.LastDalteLorThroughRelay = TypesMapper.CheckFieldExists(entity, "lastDalteLorThroughRelay") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastDalteLorThroughRelay") } : null;
            asset.LastDalteLorDirect = TypesMapper.CheckFieldExists(entity, "lastDalteLorDirect") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastDalteLorDirect") } : null;
            asset.ScannedByText = TypesMapper.CheckFieldExists(entity, "scannedByText") ? new() { Data = TypesMapper.GetStringProperty(entity, "scannedByText") } : null;
            asset.EnvironmentId = TypesMapper.CheckFieldExists(entity, "environmentId") ? new() { Data = TypesMapper.GetStringProperty(entity, "environmentId") } : null;
            asset.CloudProvider = TypesMapper.CheckFieldExists(entity, "cloudProvider") ? new() { Data = TypesMapper.GetStringProperty(entity, "cloudProvider") } : null;
            asset.RegionId = TypesMapper.CheckFieldExists(entity, "regionId") ? new() { Data = TypesMapper.GetStringProperty(entity, "regionId") } : null;
            asset.EnvironmentName = TypesMapper.CheckFieldExists(entity, "environmentName") ? new() { Data = TypesMapper.GetStringProperty(entity, "environmentName") } : null;
            asset.Category = TypesMapper.CheckFieldExists(entity, "category") ? new() { Data = TypesMapper.GetStringProperty(entity, "category") } : null;
            asset.LastseenCredentials = TypesMapper.CheckFieldExists(entity, "lastseenCredentials") ? new() { Data = TypesMapper.GetStringProperty(entity, "lastseenCredentials") } : null;
            asset.LasttriedCredentials = TypesMapper.CheckFieldExists(entity, "lasttriedCredentials") ? new() { Data = TypesMapper.GetStringProperty(entity, "lasttriedCredentials") } : null;
            asset.LasttriggeredCredentials = TypesMapper.CheckFieldExists(entity, "lasttriggeredCredentials") ? new() { Data = TypesMapper.GetStringProperty(entity, "lasttriggeredCredentials") } : null;
            asset.UserDisplayName = TypesMapper.CheckFieldExists(entity, "userDisplayName") ? new() { Data = TypesMapper.GetStringProperty(entity, "userDisplayName") } : null;
            asset.UserFirstName = TypesMapper.CheckFieldExists(entity, "userFirstName") ? new() { Data = TypesMapper.GetStringProperty(entity, "userFirstName") } : null;
            asset.UserLastName = TypesMapper.CheckFieldExists(entity, "userLastName") ? new() { Data = TypesMapper.GetStringProperty(entity, "userLastName") } : null;
            asset.Upn = TypesMapper.CheckFieldExists(entity, "upn") ? new() { Data = TypesMapper.GetStringProperty(entity, "upn") } : null;
            asset.UserSid = TypesMapper.CheckFieldExists(entity, "userSid") ? new() { Data = TypesMapper.GetStringProperty(entity, "userSid") } : null;
            asset.IsLicensed = TypesMapper.CheckFieldExists(entity, "isLicensed") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "isLicensed") } : null;
            asset.IsBillable = TypesMapper.CheckFieldExists(entity, "isBillable") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "isBillable") } : null;
            // Child collections: those read (the changed ones) and mapped by the pieces below.
            asset.AssetGroupLinks = TypesMapper.CheckFieldExists(entity, "assetGroupLink") ? new() { Data = new AssetGroupLinkList { Items = { ((IEnumerable<object>)entity.assetGroupLink).Select(e => DynamicToAssetGroupLink(e, installKey)) } } } : null;
            asset.Batteries = TypesMapper.CheckFieldExists(entity, "battery") ? new() { Data = new BatteryList { Items = { ((IEnumerable<object>)entity.battery).Select(e => DynamicToBattery(e)) } } } : null;
            asset.Buses = TypesMapper.CheckFieldExists(entity, "bus") ? new() { Data = new BusList { Items = { ((IEnumerable<object>)entity.bus).Select(e => DynamicToBus(e)) } } } : null;
            asset.DesktopMonitors = TypesMapper.CheckFieldExists(entity, "desktopMonitor") ? new() { Data = DynamicToDesktopMonitorList(entity.desktopMonitor) } : null;
            asset.DiskPartitions = TypesMapper.CheckFieldExists(entity, "diskPartition") ? new() { Data = DynamicToDiskPartitionList(entity.diskPartition) } : null;
            asset.DisplayConfigurations = TypesMapper.CheckFieldExists(entity, "displayConfiguration") ? new() { Data = DynamicToDisplayConfigurationList(entity.displayConfiguration) } : null;
            asset.DisplayControllerConfigurations = TypesMapper.CheckFieldExists(entity, "displayControllerConfiguration") ? new() { Data = DynamicToDisplayControllerConfigurationList(entity.displayControllerConfiguration) } : null;
            asset.Errors = TypesMapper.CheckFieldExists(entity, "error") ? new() { Data = DynamicToErrorList(entity.error) } : null;
            asset.IeActiveXes = TypesMapper.CheckFieldExists(entity, "ieActiveX") ? new() { Data = DynamicToIeActiveXList(entity.ieActiveX) } : null;
            asset.IebHos = TypesMapper.CheckFieldExists(entity, "iebHo") ? new() { Data = DynamicToIebHoList(entity.iebHo) } : null;
            asset.IeExtensions = TypesMapper.CheckFieldExists(entity, "ieExtension") ? new() { Data = DynamicToIeExtensionList(entity.ieExtension) } : null;
            asset.LastScans = TypesMapper.CheckFieldExists(entity, "lastScan") ? new() { Data = DynamicToLastScanList(entity.lastScan, installKey) } : null;
            asset.LinuxMemoryModules = TypesMapper.CheckFieldExists(entity, "linuxMemoryModule") ? new() { Data = new LinuxMemoryModuleList { Items = { ((IEnumerable<object>)entity.linuxMemoryModule).Select(e => DynamicToLinuxMemoryModule(e)) } } } : null;
            asset.LinuxNetworkDetections = TypesMapper.CheckFieldExists(entity, "linuxNetworkDetection") ? new() { Data = new LinuxNetworkDetectionList { Items = { ((IEnumerable<object>)entity.linuxNetworkDetection).Select(e => DynamicToLinuxNetworkDetection(e)) } } } : null;
            asset.LinuxSoundCards = TypesMapper.CheckFieldExists(entity, "linuxSoundCard") ? new() { Data = new LinuxSoundCardList { Items = { ((IEnumerable<object>)entity.linuxSoundCard).Select(e => DynamicToLinuxSoundCard(e)) } } } : null;
            asset.LinuxVolumes = TypesMapper.CheckFieldExists(entity, "linuxVolume") ? new() { Data = new LinuxVolumeList { Items = { ((IEnumerable<object>)entity.linuxVolume).Select(e => DynamicToLinuxVolume(e)) } } } : null;
            asset.LogonInfos = TypesMapper.CheckFieldExists(entity, "logonInfo") ? new() { Data = DynamicToLogonInfoList(entity.logonInfo) } : null;
            asset.MacDisplays = TypesMapper.CheckFieldExists(entity, "macDisplay") ? new() { Data = new MacDisplayList { Items = { ((IEnumerable<object>)entity.macDisplay).Select(e => DynamicToMacDisplay(e)) } } } : null;
            asset.MacFirewires = TypesMapper.CheckFieldExists(entity, "macFirewire") ? new() { Data = new MacFirewireList { Items = { ((IEnumerable<object>)entity.macFirewire).Select(e => DynamicToMacFirewire(e)) } } } : null;
            asset.MacHwOverviews = TypesMapper.CheckFieldExists(entity, "macHwOverview") ? new() { Data = new MacHwOverviewList { Items = { ((IEnumerable<object>)entity.macHwOverview).Select(e => DynamicToMacHwOverview(e)) } } } : null;
            asset.MacMemories = TypesMapper.CheckFieldExists(entity, "macMemory") ? new() { Data = new MacMemoryList { Items = { ((IEnumerable<object>)entity.macMemory).Select(e => DynamicToMacMemory(e)) } } } : null;
            asset.MacNetworkVolumes = TypesMapper.CheckFieldExists(entity, "macNetworkVolume") ? new() { Data = new MacNetworkVolumeList { Items = { ((IEnumerable<object>)entity.macNetworkVolume).Select(e => DynamicToMacNetworkVolume(e)) } } } : null;
            asset.MacPartitions = TypesMapper.CheckFieldExists(entity, "macPartition") ? new() { Data = new MacPartitionList { Items = { ((IEnumerable<object>)entity.macPartition).Select(e => DynamicToMacPartition(e)) } } } : null;
            asset.Networks = TypesMapper.CheckFieldExists(entity, "network") ? new() { Data = DynamicToNetworkList(entity.network) } : null;
            asset.PhysicalMemoryArrays = TypesMapper.CheckFieldExists(entity, "physicalMemoryArray") ? new() { Data = DynamicToPhysicalMemoryArrayList(entity.physicalMemoryArray) } : null;
            asset.PortConnectors = TypesMapper.CheckFieldExists(entity, "portConnector") ? new() { Data = DynamicToPortConnectorList(entity.portConnector) } : null;
            asset.Registries = TypesMapper.CheckFieldExists(entity, "registry") ? new() { Data = new RegistryList { Items = { ((IEnumerable<object>)entity.registry).Select(e => DynamicToRegistry(e)) } } } : null;
            asset.QuickFixEngineerings = TypesMapper.CheckFieldExists(entity, "quickFixEngineering") ? new() { Data = new QuickFixEngineeringList { Items = { ((IEnumerable<object>)entity.quickFixEngineering).Select(e => DynamicToQuickFixEngineering(e)) } } } : null;
            asset.UserInGroups = TypesMapper.CheckFieldExists(entity, "userInGroup") ? new() { Data = new UserInGroupList { Items = { ((IEnumerable<object>)entity.userInGroup).Select(e => DynamicToUserInGroup(e)) } } } : null;
            asset.Users = TypesMapper.CheckFieldExists(entity, "user") ? new() { Data = new UserList { Items = { ((IEnumerable<object>)entity.user).Select(e => DynamicToUser(e)) } } } : null;
            asset.SystemDrivers = TypesMapper.CheckFieldExists(entity, "systemDriver") ? new() { Data = new SystemDriverList { Items = { ((IEnumerable<object>)entity.systemDriver).Select(e => DynamicToSystemDriver(e)) } } } : null;
            asset.LinuxUsers = TypesMapper.CheckFieldExists(entity, "linuxUser") ? new() { Data = new LinuxUserList { Items = { ((IEnumerable<object>)entity.linuxUser).Select(e => DynamicToLinuxUser(e)) } } } : null;
            asset.ComputerSystems = TypesMapper.CheckFieldExists(entity, "computerSystem") ? new() { Data = DynamicToComputerSystemList(entity.computerSystem) } : null;
            asset.DiskDrives = TypesMapper.CheckFieldExists(entity, "diskDrive") ? new() { Data = DynamicToDiskDriveList(entity.diskDrive) } : null;
            asset.OperatingSystems = TypesMapper.CheckFieldExists(entity, "operatingSystem") ? new() { Data = DynamicToOperatingSystemList(entity.operatingSystem) } : null;
            return asset;
        }

        internal static Headers ParseHeader(GrpcHeadersData headersData)
        {
            var headers = new Headers
            {
                Action = (Ralvorix.Stream.GRPC.Action)headersData.Action,
                EntityId = headersData.EntityId?.ToString() ?? string.Empty,
                EntityName = headersData.EntityName ?? string.Empty,
                SyncType = headersData.SyncType.Equals(SyncType.FullSync) ? Ralvorix.Stream.GRPC.SyncType.Fulllsync : Ralvorix.Stream.GRPC.SyncType.Regularsync,
                RetryNumber = new NullableInt32 { Data = headersData.RetryCount },
                LastSynced = TypesMapper.GetDateTimeProperty(headersData.LastSynced, "lastSynced")
            };
            if (headersData.EntityId != null && headersData.EntityName != null)
                headers.EntityKey = headersData.EntityKey;
            if (!string.IsNullOrEmpty(headersData.OperationId))
                headers.OperationId = new NullableString { Data = headersData.OperationId };
            if (headersData.Policies.Any())
                headers.Policies = new NullableStringList { Data = new StringList { Items = { headersData.Policies } } };
            if (headersData.PropertiesChanged.Any())
                headers.PropertiesChanged = new NullableStringList { Data = new StringList { Items = { headersData.PropertiesChanged } } };
            return headers;
        }
    }
}
