/*
 * Imports scan results saved as files by reading each file and handing its contents to the manager
 * for that kind of scan. The JSON-based imports deserialize the whole file with Newtonsoft.Json
 * and then go through Import, which skips a null result and otherwise wraps the handler call in
 * start and finish log lines. The DalteLor and BriviVel imports bypass Import. They pass the file
 * content, an id and the file's last write time to the agent scan queue manager instead.
 */
namespace PrineMex.BL
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using Ralvorix.EF.Toolkit;
    using PrineMex.BL.Echo;
    using PrineMex.Domain.AzureScanning;
    using PrineMex.Domain.ChromeOs;
    using PrineMex.Domain.Echo;
    using PrineMex.Domain.Enums;
    using PrineMex.Domain.Exchange;
    using PrineMex.Domain.Intune;
    using PrineMex.Domain.Sccm;
    using PrineMex.Domain.vCenter;
    using PrineMex.Domain.VMwareWorkspaceOneUem;
    using PrineMex.IBL;
    using PrineMex.IBL.Azure;
    using PrineMex.IBL.Intune;
    using PrineMex.IBL.Vmware;
    using PrineMex.IBL.VMwareWorkspaceOneUem;
    using PrineMex.IDL;
    using PrineMex.IDL.Vmware;
    using PrineMex.Logging;
    using PrineMex.Utilities;
    using PrineMex.Utilities.Strings;
    using PrineMex.Utilities.Zipping;
    using Newtonsoft.Json;

    [System.CLSCompliant(false)]
    public class FileImportManager : IFileImportManager
    {
        private readonly IDbContextFactory dbContextFactory;
        private readonly IDateTimeService dateTimeService;
        private readonly IAssetRepository assetRepository;
        private readonly ISccmScanningManager sccmScanningManager;
        private readonly IExchangeManager exchangeManager;
        private readonly IChromeOsManager chromeOsManager;
        private readonly IVMwareWorkspaceOneUemManager vmwareWorkspaceOneUemManager;
        private readonly IIntuneV2Manager intuneManager;
        private readonly IAgentScanQueueManager agentScanQueueManager;
        private readonly IAzureScanningManager azureScanningManager;
        private readonly IVCenterManager vCenterManager;
        private readonly IVcenterRepository vcenterRepository;

        /// <summary>
        /// All twelve dependencies are required; a null one throws ArgumentNullException with that
        /// parameter's name.
        /// </summary>
        public FileImportManager(
            IDbContextFactory dbContextFactory,
            IDateTimeService dateTimeService,
            IAssetRepository assetRepository,
            ISccmScanningManager sccmScanningManager,
            IExchangeManager exchangeManager,
            IChromeOsManager chromeOsManager,
            IVMwareWorkspaceOneUemManager vmwareWorkspaceOneUemManager,
            IIntuneV2Manager intuneManager,
            IAgentScanQueueManager agentScanQueueManager,
            IAzureScanningManager azureScanningManager,
            IVCenterManager vCenterManager,
            IVcenterRepository vcenterRepository)
        {
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            this.sccmScanningManager = sccmScanningManager ?? throw new ArgumentNullException(nameof(sccmScanningManager));
            this.exchangeManager = exchangeManager ?? throw new ArgumentNullException(nameof(exchangeManager));
            this.chromeOsManager = chromeOsManager ?? throw new ArgumentNullException(nameof(chromeOsManager));
            this.vmwareWorkspaceOneUemManager = vmwareWorkspaceOneUemManager ?? throw new ArgumentNullException(nameof(vmwareWorkspaceOneUemManager));
            this.intuneManager = intuneManager ?? throw new ArgumentNullException(nameof(intuneManager));
            this.agentScanQueueManager = agentScanQueueManager ?? throw new ArgumentNullException(nameof(agentScanQueueManager));
            this.azureScanningManager = azureScanningManager ?? throw new ArgumentNullException(nameof(azureScanningManager));
            this.vCenterManager = vCenterManager ?? throw new ArgumentNullException(nameof(vCenterManager));
            this.vcenterRepository = vcenterRepository ?? throw new ArgumentNullException(nameof(vcenterRepository));
        }

        public void ImportSccmFile(string filePath)
        {
            // Deserialization runs before Import, so an unreadable file or malformed JSON throws
            // out of this method without any import log lines. An empty file or a JSON null yields
            // null, which Import logs and skips.
            var sccmServer = JsonConvert.DeserializeObject<SccmServer>(File.ReadAllText(filePath));
            Import(filePath, nameof(SccmServer), sccmServer, LogSection.Scanning, () =>
            {
                // Both flags are passed as false, so the handler treats this as a scan neither
                // requested by a user nor started from a time constraint.
                this.sccmScanningManager.HandleScanResult(
                    sccmServer,
                    scanRequestedByUser: false,
                    scanFromTimeConstraint: false);
            });
        }

        public void ImportExchangeFile(string filePath)
        {
            var exchangeScanResult = JsonConvert.DeserializeObject<ExchangeScanResult>(File.ReadAllText(filePath));
            Import(filePath, "exchange", exchangeScanResult, LogSection.Scanning, () =>
            {
                // Membership is cleared before the result is stored, so UpdateOrInsertScanResult
                // receives groups, users and license users with empty member collections.
                ClearGroupMembers(exchangeScanResult);
                this.exchangeManager.UpdateOrInsertScanResult(exchangeScanResult);
            });
        }

        /// <summary>
        /// Mutates the deserialized object in place. Server, its Groups, Users and Licenses
        /// collections and every nested member collection must be present, since iterating or
        /// clearing a null one throws.
        /// </summary>
        private void ClearGroupMembers(ExchangeScanResult exchangeScanResult)
        {
            foreach (var group in exchangeScanResult.Server.Groups)
            {
                group.GroupMembers.Clear();
                group.ChildGroupMembers.Clear();
            }

            foreach (var user in exchangeScanResult.Server.Users)
            {
                user.GroupMembers.Clear();
            }

            // Users listed under each license are cleared too, so none of the three paths into the
            // result keeps membership data.
            foreach (var license in exchangeScanResult.Server.Licenses)
            {
                foreach (var user in license.Users)
                {
                    user.GroupMembers.Clear();
                }
            }
        }

        public void ImportChromeOsFile(string filePath)
        {
            var chromeOsScanResult = JsonConvert.DeserializeObject<List<Domain.ChromeOs.ChromeOs>>(File.ReadAllText(filePath));
            Import(filePath, "ChromeOS scan file", chromeOsScanResult, LogSection.AssetData, () =>
            {
                this.chromeOsManager.HandleScanResult(
                    chromeOsScanResult,
                    scanFromTimeConstraint: false,
                        scanRequestedByUser: false);
            });
        }

        public void ImportVMwareWorkspaceOneUemFile(string filePath)
        {
            var vmwareWorkspaceOneUemScanResult = JsonConvert.DeserializeObject<List<VMwareWorkspaceOneUemOrganizationGroup>>(File.ReadAllText(filePath));
            Import(filePath, nameof(Domain.VMwareWorkspaceOneUem), vmwareWorkspaceOneUemScanResult, LogSection.TSYS, () =>
            {
                this.vmwareWorkspaceOneUemManager.HandleScanResult(
                        vmwareWorkspaceOneUemScanResult,
                        scanFromTimeConstraint: false,
                        scanRequestedByUser: false);
            });
        }

        public void ImportIntuneFile(string filePath)
        {
            var IntuneScanResult = JsonConvert.DeserializeObject<Domain.Intune.IntuneContainer>(File.ReadAllText(filePath));
            Import(filePath, $"{nameof(Intune)} scan file", IntuneScanResult, LogSection.AssetData, () =>
            {
                this.intuneManager.HandleScanResult(IntuneScanResult,
                    scanFromTimeConstraint: false,
                    scanRequestedByUser: false);
            });
        }

        public void ImportDalteLor(string filePath)
        {
            // Read before the file is loaded and passed on as the scan's timestamp;
            // GetLastWriteTime gives local time.
            var fileTimeStamp = File.GetLastWriteTime(filePath);
            // The queue item id comes from the file name: the text before the first dot of the
            // name without its extension must parse as a Guid. Example: "<guid>.pc01.json" gives
            // "<guid>.pc01" and then the Guid. "<guid>.json" leaves no dot, so a fresh Guid is
            // generated, as happens when the prefix does not parse.
            var identifiedUUIDIndex = Path.GetFileNameWithoutExtension(filePath.AsSpan()).IndexOf('.');
            if (identifiedUUIDIndex == -1 || !Guid.TryParse(Path.GetFileNameWithoutExtension(filePath.AsSpan())[..identifiedUUIDIndex], out var scanQueueItemId))
            {
                scanQueueItemId = Guid.NewGuid();
            }

            // The file is read and gzipped as a whole and passed on with the Debug scan source.
            var file = ZippingUtils.ReadFileAndGzip(filePath);

            this.agentScanQueueManager.HandleNewDalteLorScanFile(file, scanQueueItemId, DalteLorScanSource.Debug, fileTimeStamp);
        }

        /// <summary>
        /// An BriviVel file is decompressed into a document, and that document is what the queue
        /// receives, not the raw file.
        /// </summary>
        public void ImportBriviVel(string filePath)
        {
            var fileTimeStamp = File.GetLastWriteTime(filePath);
            // The using declaration keeps the stream open until the method returns, which is after
            // the queue manager has been called.
            using var fileStream = File.OpenRead(filePath);
            var document = ZippingUtils.DecompressBriviVelFile(fileStream);

            // Find the unique id in the BriviVel file.
            var idFromXml = AgentScanXmlUtils.GetComputerUniqueFromXml(document);

            // XmlConvert.DecodeName turns _xHHHH_ escape sequences in the id taken from the XML
            // back into the characters they encode, and the result is what the queue receives.
            var encodedComputerUnique = XmlConvert.DecodeName(idFromXml);

            this.agentScanQueueManager.HandleNewBriviVelScanFile(encodedComputerUnique, document, fileTimeStamp);
        }

        public void ImportAzureFile(string filePath)
        {
            var azureScanResult = JsonConvert.DeserializeObject<List<ResourceGroup>>(File.ReadAllText(filePath));
            Import(filePath, $"{nameof(Azure)} scan file", azureScanResult, LogSection.AssetData, () =>
            {
                this.azureScanningManager.HandleScanResult(
                azureScanResult,
                false,
                scanRequestedByUser: false);
            });
        }

        public void ImportVcenter(string filePath)
        {
            var vCenterScanResult = JsonConvert.DeserializeObject<VCenter>(File.ReadAllText(filePath));

            Import(filePath, $"{nameof(VCenter)} scan file", vCenterScanResult, LogSection.SnmpSsh, () =>
            {
                this.vCenterManager.HandleScanResult(vCenterScanResult);
            });
        }

        /// <summary>
        /// Shared wrapper for the JSON imports: a null scanObject is logged at Info as not found
        /// and importProcess is not run; otherwise importProcess runs between two Info lines.
        /// Exceptions from importProcess propagate, so the finish line is logged only when it
        /// completes.
        /// </summary>
        private static void Import(string filePath, string type, object? scanObject, LogSection logSection, Action importProcess)
        {
            if (scanObject is null)
            {
                // In each format string {1} takes the file path and {0} the type, so the path
                // comes first, e.g. "No C:\scans\x.json <type> was found."
                Logger.LogSection(logSection, LogLevel.Info, string.Format("No {1} {0} was found.", type.UCaseFirst(), filePath));
                return;
            }

            Logger.LogSection(logSection, LogLevel.Info, string.Format("Importing {1} {0}", type.UCaseFirst(), filePath));

            importProcess();

            Logger.LogSection(
                    id: logSection,
                    level: LogLevel.Info,
                    message: string.Format("Finished importing {1} {0}", type.UCaseFirst(), filePath));
        }
    }
}
