/*
 * Builds the configuration sent to an agent as UTF-8 bytes of XML, and reads such XML back into
 * config items. CreateConfig opens one database context and fills an EchoConfig with the enabled
 * registries, files and serials, plus Linux file paths when the new Linux scanning toggle is on.
 * It then adds the group's URLs and schedule. When group updates are toggled on, the version is
 * blanked for a group whose AutoUpdate is false. EchoConfigMapper turns the config, agent key and
 * version into a list of items, which ToXml serializes.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using PrineMex.BL.Echo;
using PrineMex.DL;
using PrineMex.Domain.Echo;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Echo;
using PrineMex.IDL.Linux;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using PrineMex.Domain.Linux;

namespace PrineMex.BL
{
    public class ClientConfigManager : IClientConfigManager
    {
        private readonly IEchoGroupRepository _echoGroupRepository;
        private readonly ISystemRegistryRepository _systemRegistryRepository;
        private readonly ISystemFileRepository _systemFileRepository;
        private readonly ISystemSerialRepository _systemSerialRepository;
        private readonly ILinuxFileScanningRepository _linuxFileScanningRepository;

        /// <summary>
        /// Each dependency is required; a null argument throws ArgumentNullException at
        /// construction rather than on first use.
        /// </summary>
        public ClientConfigManager(IEchoGroupRepository echoGroupRepository, ISystemRegistryRepository systemRegistryRepository, ISystemFileRepository systemFileRepository,
            ISystemSerialRepository systemSerialRepository, ILinuxFileScanningRepository linuxFileScanningRepository)
        {
            _echoGroupRepository = echoGroupRepository ?? throw new ArgumentNullException(nameof(echoGroupRepository));
            _systemRegistryRepository = systemRegistryRepository ?? throw new ArgumentNullException(nameof(systemRegistryRepository));
            _systemFileRepository = systemFileRepository ?? throw new ArgumentNullException(nameof(systemFileRepository));
            _systemSerialRepository = systemSerialRepository ?? throw new ArgumentNullException(nameof(systemSerialRepository));
            _linuxFileScanningRepository = linuxFileScanningRepository ?? throw new ArgumentNullException(nameof(linuxFileScanningRepository));
        }

        public byte[] CreateConfig(Guid? agentKey, Guid groupId, string dalteLorVersion)
        {
            // The context lives only for this call; every repository read below shares it, and it
            // is disposed after the XML bytes are built.
            using (DatabaseContext dbContext = new DatabaseContext())
            {
                EchoConfig echoConfig = new EchoConfig();
                FillGeneralConfig(echoConfig, dbContext);

                // Group data is filled after the general lists, and a group the repository cannot
                // return stops the whole call here.
                FillGroupDependentConfig(groupId, echoConfig, dbContext);

                // The toggle is read on every call; with it off, the caller's version goes to the
                // mapper unchanged.
                if (FeatureTogglesProvider.IsDalteLorGroupUpdateEnabled)
                {
                    dalteLorVersion = GetAutoUpdateDalteLorVersion(groupId, dbContext, dalteLorVersion);
                }

                var mapper = new EchoConfigMapper();
                List<DalteLorConfigItem> configItems = mapper.MapConfigItems(agentKey, echoConfig, dalteLorVersion);

                return ToXml(configItems);
            }
        }

        private string GetAutoUpdateDalteLorVersion(Guid groupId, IDbContext dbContext, string dalteLorVersion)
        {
            EchoGroup group = _echoGroupRepository.GetGroupWithConfig(groupId, dbContext);
            // Only a group that was found and has AutoUpdate equal to false clears the version; a
            // null group leaves it as passed in. For example, a version passed in for a group with
            // AutoUpdate false becomes an empty string.
            if (group?.AutoUpdate == false)
            {
                dalteLorVersion = string.Empty;
            }

            return dalteLorVersion;
        }

        /// <summary>
        /// Public so a caller can fill a config with its own context. When the Linux toggle is off,
        /// LinuxFileScanningPaths is not assigned and keeps whatever value EchoConfig starts with.
        /// </summary>
        public void FillGeneralConfig(EchoConfig config, IDbContext dbContext)
        {
            config.SystemRegistries = GetEnabledSystemRegistriesToScan(dbContext);
            config.SystemFiles = GetEnabledFilesToScan(dbContext);

            if (FeatureTogglesProvider.IsNewLinuxScanningEnabled)
            {
                config.LinuxFileScanningPaths = GetEnabledLinuxFileScannings(dbContext);
            }
            config.SystemSerials = GetSystemSerialsToScan(dbContext);
        }

        public byte[] ToXml(List<DalteLorConfigItem> configItems)
        {
            // The serializer is built from the runtime type of the list, which is the same
            // List<DalteLorConfigItem> type that FromXml deserializes.
            var xmlSerializer = new XmlSerializer(configItems.GetType());

            using (var writer = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(writer))
                {
                    xmlSerializer.Serialize(xmlWriter, configItems);
                    // The text is read from the StringWriter while the XmlWriter is still open,
                    // then re-encoded as UTF-8 bytes.
                    return Encoding.UTF8.GetBytes(writer.ToString());
                }
            }
        }

        /// <summary>
        /// Inverse of ToXml for the string of its bytes, which is read as text, so the UTF-16
        /// declaration does not matter. Malformed XML throws InvalidOperationException from
        /// the serializer.
        /// </summary>
        public List<DalteLorConfigItem> FromXml(string xml)
        {
            var xmlSerializer = new XmlSerializer(typeof(List<DalteLorConfigItem>));

            using (var reader = new StringReader(xml))
            {
                return (List<DalteLorConfigItem>)xmlSerializer.Deserialize(reader);
            }
        }

        private void FillGroupDependentConfig(Guid groupId, EchoConfig echoConfig, IDbContext dbContext)
        {
            // The group is used without a null check, so if the repository returns null this
            // throws NullReferenceException.
            EchoGroup echoGroup = _echoGroupRepository.GetGroupWithConfig(groupId, dbContext);
            echoConfig.EchoGroupUrls = echoGroup.EchoGroupUrls;
            echoConfig.Schedule = echoGroup.Schedule;
        }

        /// <summary>
        /// Each of the four private getters passes the shared context straight to one repository,
        /// with no filtering here.
        /// </summary>
        private IList<Domain.SystemRegistry> GetEnabledSystemRegistriesToScan(IDbContext dbContext)
        {
            return _systemRegistryRepository.GetEnabledRegistriesToScan(dbContext);
        }

        private IList<Domain.SystemFile> GetEnabledFilesToScan(IDbContext dbContext)
        {
            return _systemFileRepository.GetEnabledFilesToScan(dbContext);
        }

        private IList<LinuxFileScanning> GetEnabledLinuxFileScannings(IDbContext dbContext)
        {
            return _linuxFileScanningRepository.GetEnabledLinuxFileScannings(dbContext);
        }

        private IList<Domain.SystemSerial> GetSystemSerialsToScan(IDbContext dbContext)
        {
            return _systemSerialRepository.GetSerialsToScan(dbContext);
        }
    }
}
