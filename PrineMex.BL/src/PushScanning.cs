using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.BL.Echo;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Queue;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;

namespace PrineMex.BL
{
    /// <summary>
    /// The intake of pushed scans: PushIt takes the
    /// scans the Echo handler and the BriviVel import queued (AgentScans/&lt;asset id&gt;.scan.gz, gzip of the agent's
    /// XML or, from Linux and Mac agents, JSON; &lt;computer unique&gt;.xml) and writes each computer to tblAssets. A
    /// scan whose &lt;Fallback&gt; is 1 could not be taken on the computer itself: its computer goes on the fallback
    /// list, and ScanFallBack queues it for the service's own scan. GetScanFallBackFile takes the scan files left in
    /// the LsFallBack folder beside the service onto that list, to be imported.
    /// </summary>
    [CLSCompliant(false)]
    public class PushScanning : IPushScanning
    {
        private static readonly string FallBackFolder = Path.Combine(AppContext.BaseDirectory, "LsFallBack");

        private readonly IAgentScanQueueManager _agentScanQueueManager;
        private readonly IEchoManager _echoManager;
        private readonly ILsFallBackListManager _fallBackList;
        private readonly IComputerWaitQueue _computerWaitQueue;
        private readonly IDatabase _db;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;
        private bool _queuedFromDisk;

        public PushScanning(IAgentScanQueueManager agentScanQueueManager, IEchoManager echoManager, ILsFallBackListManager fallBackList,
            IComputerWaitQueue computerWaitQueue, IDatabase db, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
        {
            _agentScanQueueManager = agentScanQueueManager ?? throw new ArgumentNullException(nameof(agentScanQueueManager));
            _echoManager = echoManager ?? throw new ArgumentNullException(nameof(echoManager));
            _fallBackList = fallBackList ?? throw new ArgumentNullException(nameof(fallBackList));
            _computerWaitQueue = computerWaitQueue ?? throw new ArgumentNullException(nameof(computerWaitQueue));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public void PushIt()
        {
            // Scans still waiting in the folder when the service stopped are queued again once.
            if (!_queuedFromDisk)
            {
                _agentScanQueueManager.QueueItemsFromDisk();
                _queuedFromDisk = true;
            }

            while (_agentScanQueueManager.TryDequeue(out var item))
            {
                var file = item.Identifier;
                if (!File.Exists(file))
                    continue;
                try
                {
                    ProcessFile(file);
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    // A scan that can't be read stays in the folder (queued again at the next start) and is logged.
                    Logger.LogSection(LogSection.Echo, LogLevel.Error, ex, $"Processing the pushed scan {Path.GetFileName(file)} failed");
                }
            }
        }

        private void ProcessFile(string file)
        {
            var scanDate = File.GetLastWriteTime(file);
            if (!file.EndsWith(".scan.gz", StringComparison.OrdinalIgnoreCase))
            {
                ProcessScanXml(File.ReadAllText(file), null, file);
                return;
            }

            var name = Path.GetFileName(file);
            var info = new LsScanInfo { EchoAssetId = Guid.TryParse(name[..name.IndexOf('.')], out var id) ? id : Guid.Empty, ScanData = File.ReadAllBytes(file), ScanDate = scanDate };
            using var reader = new StreamReader(new GZipStream(new MemoryStream(info.ScanData), CompressionMode.Decompress));
            var content = reader.ReadToEnd();
            if (content.TrimStart().StartsWith("<"))
            {
                ProcessScanXml(content, info, file);
                return;
            }

            _echoManager.ParseLinuxOrMacScanData(info, out var scanningAsset);
            _echoManager.SaveLinuxOrMacScan(info);
            using var conn = _db.NewDbConnection();
            LinkEchoAsset(info, _db.ExecuteScalar(conn, "SELECT AssetID FROM tblAssets WHERE AssetUnique = @unique", _db.NewDBParameter("@unique", scanningAsset.AssetUnique)));
        }

        /// <summary>
        /// Reads the scan's header (the values of the XmlTags elements under its root) and stores the computer; a
        /// fallback scan puts the computer on the fallback list instead of storing it. info is the Echo agent's
        /// scan (null for a BriviVel scan).
        /// </summary>
        public void ProcessScanXml(string xmlString, LsScanInfo info, string filename = "")
        {
            var header = XDocument.Parse(xmlString).Root.Elements()
                .GroupBy(element => element.Name.LocalName, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(group => group.Key, group => (string)group.First().Attribute("value"), StringComparer.OrdinalIgnoreCase);
            string Value(XmlTags tag) => header.TryGetValue(tag.ToString(), out var value) && !string.IsNullOrEmpty(value) ? value : null;

            var scanDate = info?.ScanDate ?? (DateTime.TryParseExact(Value(XmlTags.Date), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : _dateTimeService.GetDatabaseDateTime());
            var asset = new ScanningAsset
            {
                AssetName = Value(XmlTags.Computer),
                Domain = Value(XmlTags.Domain),
                UserName = Value(XmlTags.Username),
                UserDomain = Value(XmlTags.Userdomain),
                IpAddress = Value(XmlTags.LastknownIP),
                Mac = Value(XmlTags.MacAddress),
                Manufacturer = Value(XmlTags.Manufacturer),
                Model = Value(XmlTags.Model),
                SerialNumber = Value(XmlTags.SerialNumber),
                AssetType = Enum.TryParse(Value(XmlTags.AssetType), true, out AssetTypes type) ? type : AssetTypes.Windows,
                ScanMethod = info != null ? ScanMethod.DalteLor : ScanMethod.BriviVel,
                ScanMethodDescription = Path.GetFileName(filename),
                LoggedOn = scanDate
            };
            asset.AssetUnique = Value(XmlTags.ComputerUnique) ?? _echoManager.GenerateAssetUniqueForAsset(asset);

            if (Value(XmlTags.Fallback) == "1")
            {
                lock (_fallBackList.LockLsFallBackList)
                {
                    _fallBackList.LsFallBackProcessList[asset.AssetUnique] = new FallBackClass(scanDate, asset, false);
                }
                Logger.LogSection(LogSection.Scanning, LogLevel.Detail, $"{asset.LoggingDescription} pushed a fallback scan: it will be scanned by the service", LoggingType.File);
                return;
            }

            var assetId = SaveAsset(asset, scanDate, info != null, Value(info != null ? XmlTags.DalteLorVersion : XmlTags.BriviVelVersion),
                Value(XmlTags.OScode), Value(XmlTags.Description), long.TryParse(Value(XmlTags.Uptime), out var uptime) ? uptime : null);
            if (info != null)
                LinkEchoAsset(info, assetId);
            Logger.LogSection(LogSection.Scanning, LogLevel.Detail, $"Pushed scan of {asset.LoggingDescription} saved as asset {assetId}", LoggingType.File);
        }

        /// <summary>
        /// The computers on the fallback list are taken off it: an imported scan is stored, the others are queued
        /// for the service's own scan (ScanMethod.LsFallBack), which is recorded in tblAssets.LastLsFallBack.
        /// </summary>
        public void ScanFallBack()
        {
            List<FallBackClass> due;
            lock (_fallBackList.LockLsFallBackList)
            {
                due = _fallBackList.LsFallBackProcessList.Values.ToList();
                _fallBackList.LsFallBackProcessList.Clear();
            }

            foreach (var fallBack in due)
            {
                var asset = fallBack.MyScanningAsset;
                try
                {
                    if (fallBack.Import)
                    {
                        SaveAsset((ScanningAsset)asset, fallBack.Date, false, null, null, null, null);
                        continue;
                    }

                    if (!_computerWaitQueue.AlreadyInQueue(ScanMethod.LsFallBack, asset.AssetUnique))
                        _computerWaitQueue.Enqueue(new ScanningAsset
                        {
                            AssetName = asset.AssetName, AssetUnique = asset.AssetUnique, Domain = asset.Domain, IpAddress = asset.IpAddress,
                            ScanMethod = ScanMethod.LsFallBack, ScanMethodDescription = "Logon script fallback", LoggedOn = fallBack.Date
                        }, 0);
                    using var conn = _db.NewDbConnection();
                    _db.ExecuteNonQuery(conn, "UPDATE tblAssets SET LastLsFallBack = @date WHERE AssetUnique = @unique",
                        _db.NewDBParameter("@date", _dateTimeService.GetDatabaseDateTime()), _db.NewDBParameter("@unique", asset.AssetUnique));
                }
                catch (Exception ex)
                {
                    Logger.LogSection(LogSection.Scanning, LogLevel.Error, ex, $"Fallback of {asset.AssetUnique} failed");
                }
            }
        }

        /// <summary>
        /// Each scan file in the LsFallBack folder goes onto the fallback list to be imported (keyed by its
        /// computer, the file's time as the scan's), and the file is removed.
        /// </summary>
        public void GetScanFallBackFile()
        {
            if (!Directory.Exists(FallBackFolder))
                return;

            foreach (var file in Directory.GetFiles(FallBackFolder, "*.xml"))
            {
                try
                {
                    var root = XDocument.Load(file).Root;
                    string Value(XmlTags tag) => (string)root.Element(tag.ToString())?.Attribute("value");
                    var asset = new ScanningAsset
                    {
                        AssetName = Value(XmlTags.Computer), Domain = Value(XmlTags.Domain), IpAddress = Value(XmlTags.LastknownIP),
                        UserName = Value(XmlTags.Username), UserDomain = Value(XmlTags.Userdomain), AssetType = AssetTypes.Windows,
                        ScanMethod = ScanMethod.LsFallBack, LoggedOn = File.GetLastWriteTime(file)
                    };
                    asset.AssetUnique = Value(XmlTags.ComputerUnique) ?? _echoManager.GenerateAssetUniqueForAsset(asset);
                    lock (_fallBackList.LockLsFallBackList)
                    {
                        _fallBackList.LsFallBackProcessList[asset.AssetUnique] = new FallBackClass(asset.LoggedOn, asset, true);
                    }
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    Logger.LogSection(LogSection.Scanning, LogLevel.Error, ex, $"Reading the fallback file {Path.GetFileName(file)} failed");
                }
            }
        }

        /// <summary>
        /// The computer's tblAssets row (found by its unique name, else added), with what the scan tells of it
        /// and the time of the agent's (Echo) or logon script's (BriviVel) scan; its make, model and serial
        /// number in tblAssetCustom. Returns its AssetID.
        /// </summary>
        private int SaveAsset(ScanningAsset asset, DateTime scanDate, bool echo, string version, string osCode, string description, long? uptime)
        {
            using var conn = _db.NewDbConnection();
            var existing = _db.ExecuteScalar(conn, "SELECT AssetID FROM tblAssets WHERE AssetUnique = @unique", _db.NewDBParameter("@unique", asset.AssetUnique));
            if (existing == null || existing == DBNull.Value)
            {
                existing = _db.ExecuteScalar(conn, "INSERT INTO tblAssets (AssetUnique, AssetName, Assettype, Firstseen) VALUES (@unique, @name, @type, @date); SELECT SCOPE_IDENTITY()",
                    _db.NewDBParameter("@unique", asset.AssetUnique), _db.NewDBParameter("@name", asset.AssetName),
                    _db.NewDBParameter("@type", (int)asset.AssetType), _db.NewDBParameter("@date", scanDate));
            }

            var id = Convert.ToInt32(existing);
            _db.ExecuteNonQuery(conn, "UPDATE tblAssets SET AssetName = COALESCE(@name, AssetName), Domain = COALESCE(@domain, Domain), IPAddress = COALESCE(@ip, IPAddress), " +
                                      "Mac = COALESCE(@mac, Mac), OScode = COALESCE(@os, OScode), Description = COALESCE(@description, Description), Username = COALESCE(@user, Username), " +
                                      "Userdomain = COALESCE(@userdomain, Userdomain), Uptime = COALESCE(@uptime, Uptime), Lastseen = @date, Lasttried = @date WHERE AssetID = @id",
                _db.NewDBParameter("@name", (object)asset.AssetName ?? DBNull.Value), _db.NewDBParameter("@domain", (object)asset.Domain ?? DBNull.Value),
                _db.NewDBParameter("@ip", (object)asset.IpAddress ?? DBNull.Value), _db.NewDBParameter("@mac", (object)asset.Mac ?? DBNull.Value),
                _db.NewDBParameter("@os", (object)osCode ?? DBNull.Value), _db.NewDBParameter("@description", (object)description ?? DBNull.Value),
                _db.NewDBParameter("@user", (object)asset.UserName ?? DBNull.Value), _db.NewDBParameter("@userdomain", (object)asset.UserDomain ?? DBNull.Value),
                _db.NewDBParameter("@uptime", (object)uptime ?? DBNull.Value), _db.NewDBParameter("@date", scanDate), _db.NewDBParameter("@id", id));
            _db.ExecuteNonQuery(conn, echo
                    ? "UPDATE tblAssets SET LastDalteLor = @date, LastDalteLorDirect = @date, DalteLorVersionDirect = COALESCE(@version, DalteLorVersionDirect) WHERE AssetID = @id"
                    : "UPDATE tblAssets SET LastBriviVel = @date, BriviVelVersion = COALESCE(@version, BriviVelVersion) WHERE AssetID = @id",
                _db.NewDBParameter("@date", scanDate), _db.NewDBParameter("@version", (object)version ?? DBNull.Value), _db.NewDBParameter("@id", id));
            _db.ExecuteNonQuery(conn, "IF EXISTS (SELECT 1 FROM tblAssetCustom WHERE AssetID = @id) " +
                                      "UPDATE tblAssetCustom SET Manufacturer = COALESCE(@manufacturer, Manufacturer), Model = COALESCE(@model, Model), Serialnumber = COALESCE(@serial, Serialnumber), Lastchanged = @date WHERE AssetID = @id " +
                                      "ELSE INSERT INTO tblAssetCustom (AssetID, State, Manufacturer, Model, Serialnumber, Lastchanged, DmidecodeError) VALUES (@id, 1, @manufacturer, @model, @serial, @date, 0)",
                _db.NewDBParameter("@id", id), _db.NewDBParameter("@manufacturer", (object)asset.Manufacturer ?? DBNull.Value),
                _db.NewDBParameter("@model", (object)asset.Model ?? DBNull.Value), _db.NewDBParameter("@serial", (object)asset.SerialNumber ?? DBNull.Value),
                _db.NewDBParameter("@date", scanDate));
            return id;
        }

        private void LinkEchoAsset(LsScanInfo info, object assetId)
        {
            if (info.EchoAssetId == Guid.Empty || assetId == null || assetId == DBNull.Value)
                return;
            // The scan is stored either way: a link the database refuses (Ldb.EchoAsset's key points at the model's
            // ASSETS, not at tblAssets) is logged.
            try
            {
                using var dbContext = _dbContextFactory.Create();
                _echoManager.LinkDalteLorAsset(info, Convert.ToInt32(assetId), dbContext);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Echo, LogLevel.Warning, ex, $"Linking agent {info.EchoAssetId} to asset {assetId} failed");
            }
        }
    }
}
