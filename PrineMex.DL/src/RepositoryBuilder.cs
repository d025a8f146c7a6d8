/*
 * Builds one process-wide instance of each data repository the first time the class is used and
 * hands them out by type. The static constructor creates a single DbContextFactory, passes it to
 * every repository, and stores each instance under the hash code of its class name.
 * GetRepository<T> hashes typeof(T).Name the same way and casts the stored object back to T. No
 * container wires anything here, so a new repository needs its own entry with its constructor
 * arguments written out.
 */
namespace PrineMex.DL;

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.Azure;
using PrineMex.DL.Repositories.Citrix;
using PrineMex.DL.Repositories.Configuration;
using PrineMex.DL.Repositories.Lec;
using PrineMex.DL.Repositories.Linux;
using PrineMex.DL.Repositories.Powershell;
using PrineMex.DL.Repositories.ScanningTargets;
using PrineMex.DL.Repositories.Softwares;
using PrineMex.DL.Repositories.Vmware;
using PrineMex.DL.Repositories.WebUsers;
using PrineMex.DL.Repositories.WindowsCluster;
using PrineMex.DL.Toolkit;
using PrineMex.Utilities.DateSources;

public static class RepositoryBuilder
{
    /// <summary>
    /// Keys are string.GetHashCode of the short type name. In .NET Core that hash is randomized per
    /// process, so keys hold only within one run and must never be persisted or compared across
    /// processes.
    /// </summary>
    private static readonly Dictionary<int, IRepository> RepositoryDictionary;

    /// <summary>
    /// The CLR runs this constructor once, thread-safely, before the first GetRepository call. If
    /// any repository constructor or key insertion throws, the class fails with
    /// TypeInitializationException, and every later call fails the same way.
    /// </summary>
    static RepositoryBuilder()
    {
        // This one factory is shared by every repository below, so they all obtain contexts from
        // the same source.
        var dbContextFactory = new DbContextFactory();
        // Built without a context factory and passed only to OidTargetRepository; it is not
        // registered, so GetRepository cannot return it.
        var dynamicGroupRepository = new DynamicGroupRepository();
        // This instance goes only to OidTargetRepository. The AssetGroupRepository registered
        // below is a separate object, so state held in one is not seen by the other.
        var assetGroupRepository = new AssetGroupRepository(dbContextFactory);

        // The collection initializer calls Add, so two classes with the same short Name, even from
        // different namespaces, or two names whose hash codes are equal, throw ArgumentException
        // here. EchoGroupRepository and IndirectScanRepository each get their own
        // DummyDateTimeService.
        RepositoryDictionary = new ()
        {
            { typeof(AsServerRepository).Name.GetHashCode(), new AsServerRepository(dbContextFactory) },
            { typeof(CitrixPoolRepository).Name.GetHashCode(), new CitrixPoolRepository(dbContextFactory) },
            { typeof(CitrixHostRepository).Name.GetHashCode(), new CitrixHostRepository(dbContextFactory) },
            { typeof(EchoRelayConfigRepository).Name.GetHashCode(), new EchoRelayConfigRepository(dbContextFactory) },
            { typeof(EchoGroupRepository).Name.GetHashCode(), new EchoGroupRepository(dbContextFactory, new DummyDateTimeService()) },
            { typeof(EchoAssetRepository).Name.GetHashCode(), new EchoAssetRepository(dbContextFactory) },
            { typeof(SystemConfigRepository).Name.GetHashCode(), new SystemConfigRepository(dbContextFactory) },
            { typeof(SystemRegistryRepository).Name.GetHashCode(), new SystemRegistryRepository(dbContextFactory) },
            { typeof(SystemFileRepository).Name.GetHashCode(), new SystemFileRepository(dbContextFactory) },
            { typeof(SystemSerialRepository).Name.GetHashCode(), new SystemSerialRepository(dbContextFactory) },
            { typeof(VcenterRepository).Name.GetHashCode(), new VcenterRepository(dbContextFactory) },
            { typeof(AssetRepository).Name.GetHashCode(), new AssetRepository(dbContextFactory) },
            { typeof(EsxiRepository).Name.GetHashCode(), new EsxiRepository(dbContextFactory) },
            { typeof(AssetGroupRepository).Name.GetHashCode(), new AssetGroupRepository(dbContextFactory) },
            { typeof(AssetMacAddressRepository).Name.GetHashCode(), new AssetMacAddressRepository(dbContextFactory) },
            { typeof(DatacenterRepository).Name.GetHashCode(), new DatacenterRepository(dbContextFactory) },
            { typeof(VmwareGuestRepository).Name.GetHashCode(), new VmwareGuestRepository(dbContextFactory) },
            { typeof(SnmpInfoRepository).Name.GetHashCode(), new SnmpInfoRepository(dbContextFactory) },
            { typeof(SnmpArpRepository).Name.GetHashCode(), new SnmpArpRepository(dbContextFactory) },
            { typeof(AssetErrorRepository).Name.GetHashCode(), new AssetErrorRepository(dbContextFactory) },
            { typeof(AssetCustomRepository).Name.GetHashCode(), new AssetCustomRepository(dbContextFactory) },
            { typeof(PowershellDefinitionRepository).Name.GetHashCode(), new PowershellDefinitionRepository(dbContextFactory) },
            { typeof(PowershellResultLastscanRepository).Name.GetHashCode(), new PowershellResultLastscanRepository(dbContextFactory) },
            { typeof(PowershellResultRepository).Name.GetHashCode(), new PowershellResultRepository(dbContextFactory) },
            { typeof(SoftwareRepository).Name.GetHashCode(), new SoftwareRepository(dbContextFactory) },
            { typeof(OidTargetRepository).Name.GetHashCode(), new OidTargetRepository(dbContextFactory, dynamicGroupRepository, assetGroupRepository) },
            { typeof(OidDataRepository).Name.GetHashCode(), new OidDataRepository(dbContextFactory) },
            { typeof(OidKeyRepository).Name.GetHashCode(), new OidKeyRepository(dbContextFactory) },
            { typeof(AdComputerScanningTargetRepository).Name.GetHashCode(), new AdComputerScanningTargetRepository(dbContextFactory) },
            { typeof(AdPathEventLogScanningTargetRepository).Name.GetHashCode(), new AdPathEventLogScanningTargetRepository(dbContextFactory) },
            { typeof(AdUserPathScanningTargetRepository).Name.GetHashCode(), new AdUserPathScanningTargetRepository(dbContextFactory) },
            { typeof(AssetGroupScanningTargetRepository).Name.GetHashCode(), new AssetGroupScanningTargetRepository(dbContextFactory) },
            { typeof(AssetTypeScanningTargetRepository).Name.GetHashCode(), new AssetTypeScanningTargetRepository(dbContextFactory) },
            { typeof(AwsScanningRegionRepository).Name.GetHashCode(), new AwsScanningRegionRepository(dbContextFactory) },
            { typeof(AzureScanningTargetRepository).Name.GetHashCode(), new AzureScanningTargetRepository(dbContextFactory) },
            { typeof(IntuneScanningTargetRepository).Name.GetHashCode(), new IntuneScanningTargetRepository(dbContextFactory) },
            { typeof(IntuneV2ScanningTargetRepository).Name.GetHashCode(), new IntuneV2ScanningTargetRepository(dbContextFactory) },
            { typeof(IpRangeScanningTargetRepository).Name.GetHashCode(), new IpRangeScanningTargetRepository(dbContextFactory) },
            { typeof(Office365V2ScanningTargetRepository).Name.GetHashCode(), new Office365V2ScanningTargetRepository(dbContextFactory) },
            { typeof(Office365ScanningTargetRepository).Name.GetHashCode(), new Office365ScanningTargetRepository(dbContextFactory) },
            { typeof(ReportScanningTargetRepository).Name.GetHashCode(), new ReportScanningTargetRepository(dbContextFactory) },
            { typeof(WindowsComputerEventLogScanningTargetRepository).Name.GetHashCode(), new WindowsComputerEventLogScanningTargetRepository(dbContextFactory) },
            { typeof(WindowsComputerScanningTargetRepository).Name.GetHashCode(), new WindowsComputerScanningTargetRepository(dbContextFactory) },
            { typeof(WorkgroupScanningTargetRepository).Name.GetHashCode(), new WorkgroupScanningTargetRepository(dbContextFactory) },
            { typeof(ScanScheduleRepository).Name.GetHashCode(), new ScanScheduleRepository(dbContextFactory) },
            { typeof(AdDomainScanningTargetRepository).Name.GetHashCode(), new AdDomainScanningTargetRepository(dbContextFactory) },
            { typeof(SystemCredentialRepository).Name.GetHashCode(), new SystemCredentialRepository(dbContextFactory) },
            { typeof(AzureScanningFilterRepository).Name.GetHashCode(), new AzureScanningFilterRepository(dbContextFactory) },
            { typeof(NewFeatureRepository).Name.GetHashCode(), new NewFeatureRepository(dbContextFactory) },
            { typeof(ScanningQueueStatusRepository).Name.GetHashCode(), new ScanningQueueStatusRepository(dbContextFactory) },
            { typeof(RecognitionConfigurationRepository).Name.GetHashCode(), new RecognitionConfigurationRepository(dbContextFactory) },
            { typeof(WebUserRepository).Name.GetHashCode(), new WebUserRepository(dbContextFactory) },
            { typeof(WebTabRepository).Name.GetHashCode(), new WebTabRepository(dbContextFactory) },
            { typeof(WebTabControlRepository).Name.GetHashCode(), new WebTabControlRepository(dbContextFactory) },
            { typeof(LinuxFileScanningRepository).Name.GetHashCode(), new LinuxFileScanningRepository(dbContextFactory) },
            { typeof(ScannedItemIntervalRepository).Name.GetHashCode(), new ScannedItemIntervalRepository(dbContextFactory) },
            { typeof(IndirectScanRepository).Name.GetHashCode(), new IndirectScanRepository(dbContextFactory, new DummyDateTimeService()) },
            { typeof(Repositories.Intune.IntuneDeviceRepository).Name.GetHashCode(), new Repositories.Intune.IntuneDeviceRepository(dbContextFactory) },
            { typeof(Repositories.AutoUpdate.AutoUpdateConfigRepository).Name.GetHashCode(), new Repositories.AutoUpdate.AutoUpdateConfigRepository(dbContextFactory) },
        };
    }

    /// <summary>
    /// T must be the concrete class registered above, not its interface. For example, asking for
    /// IAssetRepository hashes a different name and finds no entry. Every caller receives the same
    /// shared instance for the life of the process.
    /// </summary>
    public static T? GetRepository<T>()
        where T : class
    {
        // The indexer throws KeyNotFoundException for a name that was never registered. The as T
        // cast yields null only when the stored object is a different class with the same short
        // name or hash, such as a same-named type from another namespace.
        return RepositoryDictionary[typeof(T).Name.GetHashCode()] as T;
    }
}
