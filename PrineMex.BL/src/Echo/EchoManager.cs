using Ralvorix.EF.Toolkit;
using PrineMex.BL.Echo.Enums;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IDL.Echo;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.HttpMultipartParser;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PrineMex.BL.Echo
{
    /// <summary>
    /// The scanning server's side of the Echo agents: reads their posted requests (multipart fields named as
    /// RequestParam, files as RequestFile), keeps their records (Ldb.EchoAsset, a new agent joins the default
    /// group), builds their configuration from their group, and stores and reads their scans.
    /// </summary>
    [CLSCompliant(false)]
    public class EchoManager : IEchoManager
    {
        private readonly IEchoAssetRepository _echoAssetRepository;
        private readonly IEchoGroupRepository _echoGroupRepository;
        private readonly IDalteLorConfigManager _dalteLorConfigManager;
        private readonly IScanConfig _scanConfig;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDatabase _db;
        private readonly IDateTimeService _dateTimeService;

        public EchoManager(
            IEchoAssetRepository echoAssetRepository,
            IEchoGroupRepository echoGroupRepository,
            IDalteLorConfigManager dalteLorConfigManager,
            IScanConfig scanConfig,
            IDbContextFactory dbContextFactory,
            IDatabase db,
            IDateTimeService dateTimeService)
        {
            _echoAssetRepository = echoAssetRepository ?? throw new ArgumentNullException(nameof(echoAssetRepository));
            _echoGroupRepository = echoGroupRepository ?? throw new ArgumentNullException(nameof(echoGroupRepository));
            _dalteLorConfigManager = dalteLorConfigManager ?? throw new ArgumentNullException(nameof(dalteLorConfigManager));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// The installer of an operating system is the file in DalteLor\&lt;Windows|Mac|Linux&gt; beside the service;
        /// null when there is none.
        /// </summary>
        public byte[] GetInstallerFile(OperatingSystemFamily operatingSystem)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "DalteLor", operatingSystem.ToString());
            return Comm.Comm.GetFile(Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(file => file).FirstOrDefault() : null);
        }

        public RequestVariable FillVariables(Stream inputStream, string userHostAddress)
        {
            var request = new MultipartFormDataParser(inputStream);
            string Field(RequestParam name) => request.Parameters.TryGetValue(name.ToString(), out var part) ? part.Data : null;

            var variables = new RequestVariable
            {
                Action = Enum.TryParse(Field(RequestParam.Action), out RequestAction action) ? action : RequestAction.InvalidAction,
                AssetKey = Guid.TryParse(Field(RequestParam.AssetId), out var assetKey) ? assetKey : Guid.Empty,
                CompanyKey = Guid.TryParse(Field(RequestParam.AgentKey), out var agentKey) ? agentKey : Guid.Empty,
                ClientVersion = Field(RequestParam.ClientVersion),
                OperatingSystem = Enum.TryParse(Field(RequestParam.OperatingSystem), out OperatingSystemFamily operatingSystem) ? operatingSystem : default,
                ScanFile = request.Files.FirstOrDefault(file => file.Name == RequestFile.Scan.ToString())?.Data
            };
            Logger.LogSection(LogSection.Echo, LogLevel.Detail, $"{userHostAddress}: {variables.Action} from asset {variables.AssetKey} ({variables.OperatingSystem})", LoggingType.File);
            return variables;
        }

        /// <summary>
        /// The configuration of the asset's group, offering the latest agent version the console knows; empty for
        /// an asset this server does not know.
        /// </summary>
        public DalteLorConfig GetEchoConfig(Guid assetKey, OperatingSystemFamily operatingSystem)
        {
            using var dbContext = _dbContextFactory.Create();
            var asset = GetDalteLorAsset(assetKey, dbContext);
            if (asset == null)
            {
                return new DalteLorConfig(Array.Empty<byte>(), null);
            }

            return _dalteLorConfigManager.CreateConfig(null, asset.EchoGroupID, _scanConfig.TsysConfig?.Config?.LatestDalteLorClientVersion);
        }

        public EchoAsset LinkDalteLorAsset(LsScanInfo echoAssetInfo, int assetId, IDbContext dbContext)
        {
            var echoAsset = GetDalteLorAsset(echoAssetInfo.EchoAssetId, dbContext);
            if (echoAsset != null && echoAsset.AssetID != assetId)
            {
                _echoAssetRepository.UpdateAssetId(echoAsset, assetId, dbContext);
            }

            return echoAsset;
        }

        public EchoAsset CreateDalteLorAsset(EchoAsset dalteLorAsset, IDbContext dbContext)
        {
            return _echoAssetRepository.AddAndSave(dalteLorAsset, dbContext);
        }

        public void UpdateDalteLorAsset(EchoAsset dalteLorAsset, IDbContext dbContext)
        {
            dalteLorAsset.LastChanged = _dateTimeService.GetDatabaseDateTime();
            _echoAssetRepository.UpdateAndSave(dalteLorAsset, dbContext);
        }

        public EchoAsset GetDalteLorAsset(Guid echoAssetId, IDbContext dbContext)
        {
            return _echoAssetRepository.FindById(echoAssetId, dbContext);
        }

        /// <summary>
        /// An agent names itself with an id it makes on its first run: an id this server does not know is a new
        /// agent, which is enabled and joins the default group (when there is one).
        /// </summary>
        public EchoAssetStatus GetEchoAssetStatus(Guid echoAssetId, IDbContext dbContext)
        {
            var echoAsset = GetDalteLorAsset(echoAssetId, dbContext);
            if (echoAsset != null)
            {
                return echoAsset.Status;
            }

            var groupId = _echoGroupRepository.GetDefaultGroupId(dbContext);
            if (groupId != Guid.Empty)
            {
                var now = _dateTimeService.GetDatabaseDateTime();
                CreateDalteLorAsset(new EchoAsset { Id = echoAssetId, Status = EchoAssetStatus.Enabled, EchoGroupID = groupId, Created = now, LastChanged = now }, dbContext);
            }

            return EchoAssetStatus.Enabled;
        }

        /// <summary>
        /// The record stays, marked deleted, so that the agent learns it on its next status request (and removes
        /// itself).
        /// </summary>
        public void DeleteEchoAsset(Guid echoAssetId, IDbContext dbContext)
        {
            var echoAsset = GetDalteLorAsset(echoAssetId, dbContext);
            if (echoAsset == null)
            {
                return;
            }

            echoAsset.Status = EchoAssetStatus.Deleted;
            echoAsset.DeletedDate = _dateTimeService.GetDatabaseDateTime();
            UpdateDalteLorAsset(echoAsset, dbContext);
        }

        public string GenerateAssetUniqueForAsset(IScanningAsset scanningAsset)
        {
            return string.IsNullOrEmpty(scanningAsset.Domain) ? scanningAsset.AssetName : scanningAsset.Domain + "\\" + scanningAsset.AssetName;
        }

        /// <summary>
        /// One file per asset, &lt;asset id&gt;.scan.gz (the name the debug import reads the id from): a newer scan
        /// of the asset replaces one still waiting.
        /// </summary>
        public string WriteDalteLorScanToFile(string path, byte[] data, Guid assetId)
        {
            Directory.CreateDirectory(path);
            var file = Path.Combine(path, assetId + ".scan.gz");
            File.WriteAllBytes(file, data);
            return file;
        }

        /// <summary>
        /// Records the scanned computer in tblAssets (found by its unique name, else added) with the time of the
        /// agent's scan and the agent's version.
        /// </summary>
        public void SaveLinuxOrMacScan(LsScanInfo scanInfo)
        {
            var result = ParseLinuxOrMacScanData(scanInfo, out var scanningAsset);
            using var conn = _db.NewDbConnection();
            var existing = _db.ExecuteScalar(conn, "SELECT AssetID FROM tblAssets WHERE AssetUnique = @unique",
                _db.NewDBParameter("@unique", scanningAsset.AssetUnique));
            if (existing == null || existing == DBNull.Value)
            {
                existing = _db.ExecuteScalar(conn, "INSERT INTO tblAssets (AssetUnique, AssetName, Domain, IPAddress, Assettype, Firstseen, Lastseen, Lasttried) " +
                                                   "VALUES (@unique, @name, @domain, @ip, @type, @date, @date, @date); SELECT SCOPE_IDENTITY()",
                    _db.NewDBParameter("@unique", scanningAsset.AssetUnique), _db.NewDBParameter("@name", scanningAsset.AssetName),
                    _db.NewDBParameter("@domain", scanningAsset.Domain), _db.NewDBParameter("@ip", scanningAsset.IpAddress),
                    _db.NewDBParameter("@type", (int)AssetTypes.Unknown), _db.NewDBParameter("@date", scanInfo.ScanDate));
            }

            _db.ExecuteNonQuery(conn, "UPDATE tblAssets SET Lastseen = @date, Lasttried = @date, LastDalteLor = @date, LastDalteLorDirect = @date, " +
                                      "DalteLorVersionDirect = @version, IPAddress = @ip, Uptime = @uptime WHERE AssetID = @id",
                _db.NewDBParameter("@date", scanInfo.ScanDate), _db.NewDBParameter("@version", result.DalteLorVersion),
                _db.NewDBParameter("@ip", result.IpAddress), _db.NewDBParameter("@uptime", result.Uptime), _db.NewDBParameter("@id", Convert.ToInt32(existing)));
            Logger.LogSection(LogSection.Echo, LogLevel.Detail, $"Scan of {scanningAsset.LoggingDescription} from asset {scanInfo.EchoAssetId} saved", LoggingType.File);
        }

        /// <summary>
        /// Reads the agent's scan (gzip-compressed JSON of the computer the agent ran on).
        /// </summary>
        public ComputerScanResult ParseLinuxOrMacScanData(LsScanInfo scanInfo, out ScanningAsset scanningAsset)
        {
            using var scan = new StreamReader(new GZipStream(new MemoryStream(scanInfo.ScanData), CompressionMode.Decompress));
            var json = JObject.Parse(scan.ReadToEnd());
            var name = (string)json["AssetName"] ?? (string)json["Hostname"];
            var result = new ComputerScanResult
            {
                AssetName = name,
                IpAddress = (string)json["IpAddress"],
                DalteLorVersion = (string)json["DalteLorVersion"],
                Uptime = (long?)json["Uptime"] ?? 0
            };
            scanningAsset = new ScanningAsset
            {
                AssetName = name,
                IpAddress = result.IpAddress,
                Manufacturer = (string)json["Manufacturer"],
                Model = (string)json["Model"],
                SerialNumber = (string)json["SerialNumber"],
                ScanMethodDescription = (string)json["ScanMethodDescription"],
                LoggedOn = scanInfo.ScanDate
            };
            scanningAsset.AssetUnique = (string)json["AssetUnique"] ?? GenerateAssetUniqueForAsset(scanningAsset);
            return result;
        }
    }
}
