using System.Data;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.Data;
using Ralvorix.WarrantyScanning;
using Ralvorix.WarrantyScanning.Dell;
using Ralvorix.WarrantyScanning.Hp;
using Ralvorix.WarrantyScanning.Interfaces;

namespace PrineMex.BL.Warranty;

/// <summary>
/// The warranty scan: the assets waiting in vSYS_SystemWarrantyQueue are looked up by their serial number
/// (tblAssetCustom) with the vendor their manufacturer names (Dell, HP), with the API keys of WarrantyApiKeys
/// (Type "Dell"/"HP", decoded with the credential keys; without a Dell key, the built-in Dell credentials);
/// each asset's try is stored in Warranty and the warranties found in tblWarrantyDetails, and the asset leaves
/// the queue. Assets of other vendors stay queued.
/// </summary>
public class WarrantyScanning : IWarrantyScanning
{
    private readonly IScanConfig _scanConfig;
    private readonly IDatabase _db;
    private readonly IDateTimeService _dateTimeService;
    private readonly IDellWarrantyManager _dell;
    private readonly IServiceProvider _services;

    public WarrantyScanning(IScanConfig scanConfig, IDatabase db, IDateTimeService dateTimeService, IDellWarrantyManager dell, IServiceProvider services)
    {
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _db = db ?? throw new ArgumentNullException(nameof(db));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _dell = dell ?? throw new ArgumentNullException(nameof(dell));
        _services = services ?? throw new ArgumentNullException(nameof(services));
    }

    public void StartScanning()
    {
        using var conn = _db.NewDbConnection();
        _scanConfig.TsysWarrantyApiKeyCache.Update(conn);
        var assets = _db.ExecuteDataset(conn, "SELECT q.AssetId, c.Serialnumber, c.Manufacturer FROM vSYS_SystemWarrantyQueue q INNER JOIN tblAssetCustom c ON c.AssetID = q.AssetId")
            .Rows.Cast<DataRow>()
            .Select(row => new ScanningAsset { AssetID = row["AssetId"].ToString(), SerialNumber = row["Serialnumber"] as string, Manufacturer = row["Manufacturer"] as string })
            .Where(asset => !string.IsNullOrWhiteSpace(asset.SerialNumber))
            .ToList();

        var dellAssets = assets.Where(asset => Vendor(asset) == "Dell").ToList();
        if (dellAssets.Count > 0)
        {
            var devices = dellAssets.Select(asset => new DellWarrantyDeviceData { AssetId = asset.AssetIdNumeric, Serialnumber = asset.SerialNumber }).ToList();
            var (key, secret) = Keys("Dell");
            var result = key == null
                ? _dell.GetWarrantyDellWithRalvorixCredentials(devices, Log)
                : _dell.GetWarrantyDell(devices, key, secret, Log);
            Store(conn, dellAssets, result);
        }

        var hpAssets = assets.Where(asset => Vendor(asset) == "HP").ToList();
        if (hpAssets.Count > 0)
        {
            var (key, secret) = Keys("HP");
            if (key == null || _services.GetService(typeof(IHpWarrantyManager)) is not IHpWarrantyManager hp)
            {
                Logger.LogSection(LogSection.WARRANTY_JOBS, LogLevel.Info, $"{hpAssets.Count} HP assets wait for an HP API key");
                return;
            }
            var devices = hpAssets.Select(asset => new HpWarrantyDeviceData { AssetId = asset.AssetIdNumeric, Serialnumber = asset.SerialNumber }).ToList();
            Store(conn, hpAssets, hp.GetWarrantyHp(devices, key, secret, Log));
        }
    }

    public void AddAssetIfNeeded(IScanningAsset scanningAsset, IDbConnection sqlConn)
    {
        if (Vendor(scanningAsset) == null || string.IsNullOrWhiteSpace(scanningAsset.SerialNumber) || scanningAsset.AssetIdNumeric == 0)
            return;
        _db.ExecuteNonQuery(sqlConn, "IF NOT EXISTS (SELECT 1 FROM vSYS_SystemWarrantyQueue WHERE AssetId = @id) INSERT INTO vSYS_SystemWarrantyQueue (AssetId, TimeStamp) VALUES (@id, @now)",
            _db.NewDBParameter("@id", scanningAsset.AssetIdNumeric), _db.NewDBParameter("@now", _dateTimeService.GetDatabaseDateTime()));
    }

    /// <summary>
    /// Completes a scanned asset's serial number and manufacturer from its stored custom record.
    /// </summary>
    public void FillScanningAsset(IScanningAsset scanningAsset)
    {
        using var conn = _db.NewDbConnection();
        using var table = _db.ExecuteDataset(conn, "SELECT Serialnumber, Manufacturer FROM tblAssetCustom WHERE AssetID = @id", _db.NewDBParameter("@id", scanningAsset.AssetIdNumeric));
        if (table.Rows.Count == 0)
            return;
        if (string.IsNullOrEmpty(scanningAsset.SerialNumber))
            scanningAsset.SerialNumber = table.Rows[0]["Serialnumber"] as string;
        if (string.IsNullOrEmpty(scanningAsset.Manufacturer))
            scanningAsset.Manufacturer = table.Rows[0]["Manufacturer"] as string;
    }

    public void SaveWarranties(IScanningAsset scanningAsset, IEnumerable<Ralvorix.WarrantyScanning.Warranty> warranties, IDbConnection sqlConn, bool forceStartDate = false)
    {
        var list = warranties.ToList();
        var now = _dateTimeService.GetDatabaseDateTime();
        var first = list.FirstOrDefault();
        var warrantyId = WarrantyId(sqlConn, scanningAsset.AssetIdNumeric, now);
        _db.ExecuteNonQuery(sqlConn, "UPDATE Warranty SET LastWarrantyTry = @now, LastWarrantySuccess = @now, PurchaseCountry = @country, ShipDate = @ship, ForceUpdate = 0, Error = NULL WHERE WarrantyId = @id",
            _db.NewDBParameter("@now", now), _db.NewDBParameter("@country", first?.PurchaseCountry), _db.NewDBParameter("@ship", first?.ShipDate), _db.NewDBParameter("@id", warrantyId));
        _db.ExecuteNonQuery(sqlConn, "DELETE FROM tblWarrantyDetails WHERE WarrantyId = @id", _db.NewDBParameter("@id", warrantyId));
        foreach (var warranty in list)
        {
            // Without forceStartDate a period with no start date starts at the ship date.
            var start = warranty.WarrantyStartDate ?? (forceStartDate ? null : warranty.ShipDate);
            _db.ExecuteNonQuery(sqlConn, "INSERT INTO tblWarrantyDetails (WarrantyId, ServiceType, WarrantyStartDate, WarrantyEndDate) VALUES (@id, @type, @start, @end)",
                _db.NewDBParameter("@id", warrantyId), _db.NewDBParameter("@type", warranty.ServiceType), _db.NewDBParameter("@start", start), _db.NewDBParameter("@end", warranty.WarrantyEndDate));
        }
    }

    public void SaveWarrantyTry(int assetId)
    {
        using var conn = _db.NewDbConnection();
        var now = _dateTimeService.GetDatabaseDateTime();
        _db.ExecuteNonQuery(conn, "UPDATE Warranty SET LastWarrantyTry = @now WHERE WarrantyId = @id",
            _db.NewDBParameter("@now", now), _db.NewDBParameter("@id", WarrantyId(conn, assetId, now)));
    }

    private void Store(IDbConnection conn, List<ScanningAsset> assets, WarrantyApiResult result)
    {
        if (!string.IsNullOrEmpty(result.ErrorMessage))
            Logger.LogSection(LogSection.WARRANTY_JOBS, LogLevel.Warning, result.ErrorMessage);
        foreach (var asset in assets.Where(asset => result.SentAssetIds.Contains(asset.AssetIdNumeric)))
        {
            if (result.Warranties.TryGetValue(asset.AssetIdNumeric, out var warranties) && warranties.Count > 0)
                SaveWarranties(asset, warranties, conn);
            else
                SaveWarrantyTry(asset.AssetIdNumeric);
            _db.ExecuteNonQuery(conn, "DELETE FROM vSYS_SystemWarrantyQueue WHERE AssetId = @id", _db.NewDBParameter("@id", asset.AssetIdNumeric));
        }
    }

    private int WarrantyId(IDbConnection conn, int assetId, DateTime now)
    {
        var id = _db.ExecuteScalar(conn, "SELECT WarrantyId FROM Warranty WHERE AssetId = @asset", _db.NewDBParameter("@asset", assetId));
        if (id != null && id != DBNull.Value)
            return Convert.ToInt32(id);
        return Convert.ToInt32(_db.ExecuteScalar(conn, "INSERT INTO Warranty (AssetId, LastWarrantyTry, ForceUpdate) VALUES (@asset, @now, 0); SELECT SCOPE_IDENTITY()",
            _db.NewDBParameter("@asset", assetId), _db.NewDBParameter("@now", now)));
    }

    private (string, string) Keys(string type)
    {
        var row = _scanConfig.TsysWarrantyApiKeyCache.GetData().FirstOrDefault(k => string.Equals(k.Type, type, StringComparison.OrdinalIgnoreCase));
        if (row == null || string.IsNullOrEmpty(row.Key))
            return (null, null);
        var keys = _scanConfig.CredentialEncryptionManager;
        return (keys.TryDecodePassword(row.Key, row.KeyHash), keys.TryDecodePassword(row.Secret, row.SecretHash));
    }

    private static string Vendor(IScanningAsset asset)
    {
        var manufacturer = asset.Manufacturer?.ToLowerInvariant() ?? "";
        if (manufacturer.Contains("dell"))
            return "Dell";
        if (manufacturer.Contains("hewlett") || manufacturer == "hp" || manufacturer.StartsWith("hp "))
            return "HP";
        return null;
    }

    private static void Log(string message, Exception ex) =>
        Logger.LogSection(LogSection.WARRANTY_JOBS, ex == null ? LogLevel.Info : LogLevel.Warning, ex, message);
}
