using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.Linux;
using PrineMex.Logging;
using PrineMex.SnmpScanning;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Strings;
using SnmpSharpNet;

// The SNMP scan test makes the (internal) IP scanner with the test agent's SNMP port.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Enterprise.Tests")]

/// <summary>
/// The IP scanner: the scan dispatcher's scanner of a queued address. Beside what IpAddressScanner does (ping, SSH
/// banner, the Linux scan) it asks the address over SNMP with the SNMP credentials the address has (its own, its IP
/// range's, the global ones; v1/v2c communities, then SNMPv3 users) and stores what the device answers for its
/// asset: sysName/sysDescr and the type its sysObjectID gives in tblAssets, its interfaces in tblSNMPInfo, a UPS's
/// values in tblUps and the relations found in tblAssetRelations.
/// </summary>
internal sealed partial class IpScanner : IpAddressScanner
{
    private const string SysDescr = "1.3.6.1.2.1.1.1.0", SysObjectId = "1.3.6.1.2.1.1.2.0", SysName = "1.3.6.1.2.1.1.5.0";
    // The interface table (IF-MIB): ifDescr, ifName, ifAlias by ifIndex.
    private const string IfDescr = "1.3.6.1.2.1.2.2.1.2", IfName = "1.3.6.1.2.1.31.1.1.1.1", IfAlias = "1.3.6.1.2.1.31.1.1.1.18";

    // The UPS-MIB (RFC 1628) values tblUps keeps, by the UpsSnmpInfo member they fill.
    private static readonly Dictionary<string, string> UpsOids = new()
    {
        [nameof(UpsSnmpInfo.UpsSoftwareVersion)] = "1.3.6.1.2.1.33.1.1.3.0", [nameof(UpsSnmpInfo.AgentSoftwareVersion)] = "1.3.6.1.2.1.33.1.1.4.0",
        [nameof(UpsSnmpInfo.BatteryStatus)] = "1.3.6.1.2.1.33.1.2.1.0", [nameof(UpsSnmpInfo.SecondsOnBattery)] = "1.3.6.1.2.1.33.1.2.2.0",
        [nameof(UpsSnmpInfo.EstimatedMinutesRemaining)] = "1.3.6.1.2.1.33.1.2.3.0", [nameof(UpsSnmpInfo.EstimatedChargeRemaining)] = "1.3.6.1.2.1.33.1.2.4.0",
        [nameof(UpsSnmpInfo.BatteryVoltage)] = "1.3.6.1.2.1.33.1.2.5.0", [nameof(UpsSnmpInfo.BatteryCurrent)] = "1.3.6.1.2.1.33.1.2.6.0",
        [nameof(UpsSnmpInfo.BatteryTemperature)] = "1.3.6.1.2.1.33.1.2.7.0", [nameof(UpsSnmpInfo.AlarmsPresent)] = "1.3.6.1.2.1.33.1.6.1.0"
    };

    /// <summary>sysObjectIDs always taken as Windows: Microsoft's (enterprise 311) workstation, server and domain controller.</summary>
    private static readonly HashSet<string> WindowsSysObjectIds = ["1.3.6.1.4.1.311.1.1.3.1.1", "1.3.6.1.4.1.311.1.1.3.1.2", "1.3.6.1.4.1.311.1.1.3.1.3"];

    /// <summary>The running scanner's OID lookup (tsysOIDLookup), for the static sysObjectID checks.</summary>
    private static TsysOidLookupCache TsysOidLookup;

    private readonly IScanConfig _scanConfig;
    private readonly Ralvorix.Scanning.ICredentialManager _credentialManager;
    private readonly IDateTimeService _dateTimeService;

    public IpScanner(IScanConfig scanConfig, IDatabase db, IDateTimeService dateTimeService,
        Ralvorix.Scanning.ICredentialManager credentialManager, ILinuxScanningManager linuxScanningManager)
        : base(scanConfig, db, dateTimeService, credentialManager, linuxScanningManager)
    {
        _scanConfig = scanConfig;
        _credentialManager = credentialManager;
        _dateTimeService = dateTimeService;
        TsysOidLookup = scanConfig.TsysOidLookup;
    }

    /// <summary>The UDP port the devices' SNMP agents answer on (setting SnmpPort, 161 by default).</summary>
    public int SnmpPort { get; set; } = ConfigurationReader.GetIntSetting("SnmpPort", 161);

    /// <summary>The SNMP request timeout in milliseconds (setting SnmpTimeout).</summary>
    public int SnmpTimeout { get; set; } = ConfigurationReader.GetIntSetting("SnmpTimeout", 4000);

    public bool AssetTypeIsExcluded(AssetTypes assetType) => _scanConfig.TsysAssetTypeExclude.GetData((int)assetType) != null;

    public override void Scan(IpAddressToScan target)
    {
        base.Scan(target);
        ScanSnmp(new ScanningAsset { IpAddress = target.IPToPing, AssetName = target.IPToPing, ScanMethod = target.ScanMethod, ScanOnIP = true });
    }

    /// <summary>
    /// Asks the address with each of its SNMP credentials until one is answered, and stores the answer for the asset
    /// the dispatcher recorded for the address. An address no credential is answered for keeps what the ping/SSH
    /// scan stored.
    /// </summary>
    private void ScanSnmp(ScanningAsset asset)
    {
        if (_credentialManager == null)
            return;
        var credentials = _credentialManager.GetAllCredentialsForIp(asset.IpAddress, LogSection.NETWORK)
            .Where(credential => credential.Type is CredentialType.Snmp or CredentialType.SnmpV3)
            .OrderBy(credential => credential.Type).ToList();
        foreach (var credential in credentials)
        {
            List<(int Index, string Description, string Name, string Alias)> interfaces;
            var provider = Provider(asset.IpAddress, credential);
            try
            {
                var system = provider.Get(new List<Oid> { new(SysDescr), new(SysObjectId), new(SysName) });
                var objectId = Text(system, SysObjectId);
                if (objectId == null)
                    continue;
                interfaces = Read(asset, provider, system, objectId);
            }
            catch (Exception ex) when (ex is SnmpException or System.Net.Sockets.SocketException)
            {
                Logger.LogSection(LogSection.NETWORK, LogLevel.Info, $"{asset.IpAddress}: SNMP ({credential.Type}) failed: {ex.Message}");
                continue;
            }
            finally
            {
                (provider as IDisposable)?.Dispose();
            }
            Save(asset, interfaces);
            return;
        }
    }

    private SnmpProvider Provider(string ipAddress, ICredential credential) => credential.Type == CredentialType.SnmpV3
        ? new SnmpV3Provider(ipAddress, credential.Username, credential.Password?.SecureStringToString(), credential.Password2?.SecureStringToString(),
            "", SnmpTimeout, port: SnmpPort)
        : new SnmpV1V2Provider(SnmpVersion.Ver2, ipAddress, credential.Password?.SecureStringToString(), SnmpTimeout, SnmpPort);

    /// <summary>
    /// Fills the asset from the device's answers: its name, description, type (the special-hardware checks last: a
    /// UPS-MIB answer makes a UPS), interfaces and UPS values.
    /// </summary>
    private List<(int Index, string Description, string Name, string Alias)> Read(ScanningAsset asset, SnmpProvider provider, Dictionary<Oid, AsnType> system, string objectId)
    {
        asset.ObjectID = objectId;
        asset.AssetName = Text(system, SysName) ?? asset.AssetName;
        asset.Model = Text(system, SysDescr);
        var lookup = TsysOidLookup?.GetData(objectId);
        asset.AssetType = lookup?.ItemType
                          ?? (IsWindowsSysObjectID(objectId) ? AssetTypes.Windows : IsLinuxSysObjectID(objectId) ? AssetTypes.Linux : AssetTypes.Networkdevice);

        var ups = provider.Get(UpsOids.Values.Select(oid => new Oid(oid)).ToList());
        if (UpsOids.Values.Any(oid => Text(ups, oid) != null))
        {
            asset.UpsSnmpInfo = new UpsSnmpInfo();
            foreach (var (member, oid) in UpsOids)
                typeof(UpsSnmpInfo).GetProperty(member)!.SetValue(asset.UpsSnmpInfo, Text(ups, oid));
        }
        PrineMex.IpScanning.Hardware.Hardware.CheckSpecialHardware(asset, _scanConfig, _dateTimeService);
        return provider.Walk(IfDescr).Keys.Select(oid => int.Parse(oid.ToString().Split('.').Last())).Distinct()
            .Select(index => (Index: index, Description: Text(provider.Get(IfDescr + "." + index)),
                Name: Text(provider.Get(IfName + "." + index)), Alias: Text(provider.Get(IfAlias + "." + index))))
            .ToList();
    }

    private static string Text(Dictionary<Oid, AsnType> values, string oid) =>
        values != null && values.TryGetValue(new Oid(oid), out var value) ? Text(value) : null;

    private static string Text(AsnType value) =>
        value == null || value is NoSuchObject or NoSuchInstance || value.Type == SnmpConstants.SMI_ENDOFMIBVIEW
            ? null
            : value.ToString();

    /// <summary>
    /// Stores the SNMP data for the asset the dispatcher recorded for the address (tblAssets); a type the console
    /// excludes from scanning keeps its stored data.
    /// </summary>
    private void Save(ScanningAsset asset, List<(int Index, string Description, string Name, string Alias)> interfaces)
    {
        var db = DB.Instance;
        using var conn = db.NewDbConnection();
        var stored = db.ExecuteDataset(conn, "SELECT AssetID, AssetName, IPAddress FROM tblAssets WHERE IPAddress = @ip", db.NewDBParameter("@ip", asset.IpAddress));
        if (stored.Rows.Count == 0)
        {
            Logger.LogSection(LogSection.NETWORK, LogLevel.Info, $"{asset.IpAddress}: answers SNMP ({asset.ObjectID}) but has no asset");
            return;
        }
        if (AssetTypeIsExcluded(asset.AssetType))
        {
            Logger.LogSection(LogSection.NETWORK, LogLevel.Info, $"{asset.LoggingDescription}: asset type {asset.AssetType} is excluded from scanning");
            return;
        }
        var row = stored.Rows[0];
        asset.AssetID = Convert.ToString(row["AssetID"]);
        // A name the console or another scan gave the asset stays; only the address it was recorded under gives way.
        var name = Convert.ToString(row["AssetName"]) == Convert.ToString(row["IPAddress"]) ? asset.AssetName : Convert.ToString(row["AssetName"]);
        db.ExecuteNonQuery(conn, "UPDATE tblAssets SET AssetName = @name, Description = @description, Assettype = @type, LastIPScan = @now WHERE AssetID = @id",
            db.NewDBParameter("@name", name), db.NewDBParameter("@description", (object)asset.Model ?? DBNull.Value),
            db.NewDBParameter("@type", (int)asset.AssetType), db.NewDBParameter("@now", _dateTimeService.GetDatabaseDateTime()), db.NewDBParameter("@id", asset.AssetIdNumeric));
        SaveInterfaces(asset, interfaces, conn);
        SaveUpsSnmpInfo(asset, conn);
        SaveRelation(asset, conn);
        Logger.LogSection(LogSection.NETWORK, LogLevel.Info, $"{asset.LoggingDescription}: SNMP data stored ({asset.ObjectID}, {asset.AssetType}, {interfaces.Count} interfaces)");
    }

    /// <summary>Merges the device's interfaces into its tblSNMPInfo rows (by AssetID and IfIndex).</summary>
    private static void SaveInterfaces(ScanningAsset asset, List<(int Index, string Description, string Name, string Alias)> interfaces, IDbConnection connection)
    {
        using var dataAdapter = DB.Instance.NewDbDataAdapter();
        using var localTable = new DataTable();
        dataAdapter.SelectCommand = DB.Instance.NewDbCommand("SELECT AssetID, IfIndex, IfDescription, ifName, ifAlias FROM tblSNMPInfo WHERE AssetID = @AssetId", connection);
        DB.Instance.AddParameterWithValue(dataAdapter.SelectCommand, "@AssetId", asset.AssetIdNumeric);
        dataAdapter.Fill(localTable);
        using var remoteTable = localTable.Clone();
        foreach (var item in interfaces)
            remoteTable.Rows.Add(asset.AssetIdNumeric, item.Index, item.Description, item.Name, item.Alias);
        localTable.FillTablesSetMetadataForRows(remoteTable, "tblSNMPInfo");
        dataAdapter.UpdateTable("saveSnmpInterfaces", localTable, connection, true);
    }
}
