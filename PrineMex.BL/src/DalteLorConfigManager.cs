/*
 * Builds the XML configuration sent to an agent. Global scan settings (registries, files, Linux
 * scanning paths, serials and wait times) are loaded into an EchoConfig, and the agent's group
 * adds its URLs and schedule. When group updates are toggled on, the reported version may be
 * overridden. EchoConfigMapper then produces two shapes, each serialized to UTF-8 XML bytes and
 * returned together as a DalteLorConfig. All lookups in one call share a single database context
 * that is disposed when CreateConfig returns.
 */
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Linux;
using PrineMex.IBL;
using System.Xml;
using System.Xml.Serialization;
using LogSection = PrineMex.Logging.LogSection;
using LogLevel = PrineMex.Logging.LogLevel;
using Ralvorix.EF.Toolkit;
using PrineMex.BL.Echo;
using PrineMex.IDL;
using PrineMex.IDL.Echo;
using PrineMex.IDL.Linux;

namespace PrineMex.BL;

public class DalteLorConfigManager : IDalteLorConfigManager
{
    private readonly IEchoGroupRepository _echoGroupRepository;
    private readonly ISystemRegistryRepository _systemRegistryRepository;
    private readonly ISystemFileRepository _systemFileRepository;
    private readonly ISystemSerialRepository _systemSerialRepository;
    private readonly ILinuxFileScanningRepository _linuxFileScanningRepository;
    private readonly IScannedItemIntervalRepository _scannedItemIntervalRepository;

    public DalteLorConfigManager(
        IEchoGroupRepository echoGroupRepository, 
        ISystemRegistryRepository systemRegistryRepository,
        ISystemFileRepository systemFileRepository,
        ISystemSerialRepository systemSerialRepository,
        ILinuxFileScanningRepository linuxFileScanningRepository,
        IScannedItemIntervalRepository scannedItemIntervalRepository)
    {
        _echoGroupRepository = echoGroupRepository ?? throw new ArgumentNullException(nameof(echoGroupRepository));
        _systemRegistryRepository = systemRegistryRepository ?? throw new ArgumentNullException(nameof(systemRegistryRepository));
        _systemFileRepository = systemFileRepository ?? throw new ArgumentNullException(nameof(systemFileRepository));
        _systemSerialRepository = systemSerialRepository ?? throw new ArgumentNullException(nameof(systemSerialRepository));
        _linuxFileScanningRepository = linuxFileScanningRepository ?? throw new ArgumentNullException(nameof(linuxFileScanningRepository));
        _scannedItemIntervalRepository = scannedItemIntervalRepository ?? throw new ArgumentNullException(nameof(scannedItemIntervalRepository));
    }

    /// <summary>
    /// The general settings are filled first, then the group data; the version override runs before
    /// mapping, so only the first mapped shape sees the final version.
    /// </summary>
    public DalteLorConfig CreateConfig(Guid? agentKey, Guid groupId, string dalteLorVersion)
    {
        // A single context serves every repository read in this call and is disposed when the
        // method returns.
        using var repoFactory = new PrineMex.DL.DatabaseContext();

        var config = new EchoConfig();
        FillGeneralConfig(config, repoFactory);

        SetConfigDataForGroup(groupId, config, repoFactory);

        if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsDalteLorGroupUpdateEnabled)
        {
            dalteLorVersion = SetDalteLorVersionForGroup(groupId, repoFactory, dalteLorVersion);
        }
        var configMapper = new EchoConfigMapper();
        var configItems = configMapper.MapConfigItems(agentKey, config, dalteLorVersion);
        var configV2 = configMapper.MapConfigV2(config);
        return new DalteLorConfig(ToXml(configItems), ToXml(configV2));
    }

    private string SetDalteLorVersionForGroup(Guid groupId, IDbContext repoFactory, string dalteLorVersion)
    {
        var group = _echoGroupRepository.GetGroupWithConfig(groupId, repoFactory);
        var enableUpdate = group?.AutoUpdate;
        if (enableUpdate == false)
        {
            dalteLorVersion = "0.0.0.0";
        }
        return dalteLorVersion;
    }

    /// <summary>
    /// Public so that callers can fill a config with their own context; the wait times are
    /// materialized into a list at once, before the context can be disposed.
    /// </summary>
    public void FillGeneralConfig(EchoConfig config, IDbContext dbContext)
    {
        config.SystemRegistries = GetEnabledRegistriesToScan(dbContext);
        config.SystemFiles = GetEnabledFilesToScan(dbContext);
        config.LinuxFileScanningPaths = GetEnabledLinuxFileScanningPaths(dbContext);
        config.SystemSerials = GetSerialsToScan(dbContext);
        config.WaitTimes = _scannedItemIntervalRepository.GetAllAsNoTracking(dbContext).ToList();
    }

    /// <summary>
    /// Serializes by the object's runtime type, so the members of a derived type are written too; a
    /// null config throws at GetType.
    /// </summary>
    public byte[] ToXml<T>(T config)
    {
        XmlSerializer xmlSerializer = new XmlSerializer(config.GetType());
        using var xmlWriter = new StringWriter();
        using (var xw = XmlWriter.Create(xmlWriter))
        {
            xmlSerializer.Serialize(xw, config);
            // The serialized text is read from the StringWriter and encoded as UTF-8 bytes for the
            // response.
            return System.Text.Encoding.UTF8.GetBytes(xmlWriter.ToString());
        }

    }

    /// <summary>
    /// Dereferences the group without a check, so a group id with no matching group ends
    /// CreateConfig with an exception before any mapping is done.
    /// </summary>
    private void SetConfigDataForGroup(Guid groupId, EchoConfig config, IDbContext repoFactory)
    {
        var group = _echoGroupRepository.GetGroupWithConfig(groupId, repoFactory);
        config.EchoGroupUrls = group.EchoGroupUrls;
        config.Schedule = group.Schedule;
    }

    /// <summary>
    /// These helpers only forward to their repositories with the shared context and add no
    /// filtering of their own.
    /// </summary>
    private IList<SystemRegistry> GetEnabledRegistriesToScan(IDbContext dbContext)
    {
        return _systemRegistryRepository.GetEnabledRegistriesToScan(dbContext);
    }

    private IList<SystemFile> GetEnabledFilesToScan(IDbContext dbContext)
    {
        return _systemFileRepository.GetEnabledFilesToScan(dbContext);
    }
    private IList<LinuxFileScanning> GetEnabledLinuxFileScanningPaths(IDbContext dbContext)
    {
        return _linuxFileScanningRepository.GetEnabledLinuxFileScannings(dbContext);
    }

    private IList<SystemSerial> GetSerialsToScan(IDbContext dbContext)
    {
        return _systemSerialRepository.GetSerialsToScan(dbContext);
    }
}
