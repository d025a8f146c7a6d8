// The clean-up of ICleanup (069), which 071's AssetMessageHandler calls (the cloud's delete of an asset, and an
// update that asks for it: "related data is removed through cleanup before the asset row itself is
// removed"). DeleteAssetList removes each asset's rows from every table that holds an AssetID column (the asset's
// linked data); DeleteByAssetUnique does the same for the asset of that AssetUnique and then removes it.
// RemoveMachinesNotInAd/RemoveMachinesDisabledInAd remove (server flags RMADCOMP/RMDICOMP) the assets whose AD computer
// (tblADComputers) has no AD object left (tblADObjects) or is marked disabled (IsEnabled, the column the asset model
// maps), skipping assets of an unavailable domain and assets whose custom data prevents clean-up, pausing the throttle
// time between deletes. CleanUp runs them for this server when its cleanupConfig row has them ENABLED.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Logging;
using PrineMex.Utilities.Data;

namespace PrineMex.BL;

[CLSCompliant(false)]
public class Cleanup : ICleanup
{
    private const string AssetTable = "ASSETS"; // the Asset entity's table (the DL's AssetMap)

    private const int NoThrottle = 0; // no setting names a throttle for the scheduled clean-up

    private readonly IDB _db;
    private readonly IScanConfig _scanConfig;

    /// <param name="scanConfig">The server options (tsysASServers) and clean-up settings (cleanupConfig) that CleanUp reads.</param>
    public Cleanup(IDB db, IScanConfig scanConfig = null)
    {
        _db = db ?? throw new ArgumentNullException(nameof(db));
        _scanConfig = scanConfig;
    }

    public void DeleteAssetList(IDbConnection cleanUpSqlConnection, IDbContext context, List<int> assetIds)
    {
        if (assetIds == null || assetIds.Count == 0)
        {
            return;
        }

        var linkedTables = _db.ExecuteDataset(cleanUpSqlConnection,
                @"SELECT c.TABLE_SCHEMA, c.TABLE_NAME FROM INFORMATION_SCHEMA.COLUMNS c
                  INNER JOIN INFORMATION_SCHEMA.TABLES t ON t.TABLE_SCHEMA = c.TABLE_SCHEMA AND t.TABLE_NAME = c.TABLE_NAME
                  WHERE t.TABLE_TYPE = 'BASE TABLE' AND UPPER(c.COLUMN_NAME) = 'ASSETID' AND UPPER(c.TABLE_NAME) <> UPPER(@assetTable)",
                _db.NewDBParameter("@assetTable", AssetTable))
            .AsEnumerable()
            .Select(row => $"[{row[0]}].[{row[1]}]")
            .ToList();

        foreach (var assetId in assetIds)
        {
            foreach (var table in linkedTables)
            {
                _db.ExecuteNonQuery(cleanUpSqlConnection, $"DELETE FROM {table} WHERE AssetID = @assetId", _db.NewDBParameter("@assetId", assetId));
            }
        }

        Logger.Debug($"Cleanup: removed the linked data of {assetIds.Count} asset(s) from {linkedTables.Count} tables");
    }

    public int DeleteByAssetUnique(IDbConnection cleanUpSqlConnection, string assetUnique)
    {
        var assetIds = _db.ExecuteDataset(cleanUpSqlConnection, $"SELECT AssetID FROM {AssetTable} WHERE AssetUnique = @assetUnique",
                _db.NewDBParameter("@assetUnique", assetUnique))
            .AsEnumerable()
            .Select(row => Convert.ToInt32(row[0]))
            .ToList();

        DeleteAssetList(cleanUpSqlConnection, null, assetIds);
        return _db.ExecuteNonQuery(cleanUpSqlConnection, $"DELETE FROM {AssetTable} WHERE AssetUnique = @assetUnique",
            _db.NewDBParameter("@assetUnique", assetUnique));
    }

    public void CleanUp()
    {
        if (_scanConfig == null)
        {
            throw new InvalidOperationException("Cleanup.CleanUp reads the server and clean-up settings: build it with the scan configuration");
        }

        var serversCache = _scanConfig.TsysAsServersCache;
        var cleanupConfigurations = _scanConfig.CleanupConfigurationCache;
        using var connection = _db.NewDbConnection();
        serversCache.Update(connection);
        cleanupConfigurations.ForceCacheRefresh(connection);
        var server = serversCache.ThisServer;
        var settings = cleanupConfigurations.ThisServerCachedConfiguration;
        if (server == null || settings == null)
        {
            Logger.Info("Cleanup: no clean-up settings for this server, nothing removed");
            return;
        }

        var domainsNotAvailable = DomainsNotAvailable(connection, server.Id);
        if (settings.RemoveMachinesNotInAd == CleanupStatus.ENABLED)
        {
            RemoveMachinesNotInAd(connection, domainsNotAvailable, server.RMADCOMP, NoThrottle);
        }

        if (settings.RemoveMachinesDisabledInAd == CleanupStatus.ENABLED)
        {
            RemoveMachinesDisabledInAd(connection, domainsNotAvailable, server.RMDICOMP, NoThrottle);
        }
    }

    public void RemoveMachinesNotInAd(IDbConnection cleanUpSqlConnection, Hashtable domainsNotAvailableList, bool delRmadcomp, int throttleTime)
        => RemoveAdComputers(cleanUpSqlConnection, "o.ADObjectID IS NULL", "not found in AD", domainsNotAvailableList, delRmadcomp, throttleTime);

    public void RemoveMachinesDisabledInAd(IDbConnection cleanUpSqlCon, Hashtable domainsNotAvailableList, bool delRmdicomp, int throttleTime)
        => RemoveAdComputers(cleanUpSqlCon, "c.IsEnabled = @no", "disabled in AD", domainsNotAvailableList, delRmdicomp, throttleTime);

    /// <summary>Removes, with their linked rows, the assets whose AD computer matches the condition.</summary>
    private void RemoveAdComputers(IDbConnection connection, string condition, string reason, Hashtable domainsNotAvailableList, bool remove, int throttleTime)
    {
        if (!remove)
        {
            Logger.Debug($"Cleanup: removing computers {reason} is off");
            return;
        }

        var assetIds = _db.ExecuteDataset(connection,
                $@"SELECT c.AssetID, a.Domain FROM tblADComputers c
                  INNER JOIN {AssetTable} a ON a.AssetID = c.AssetID
                  LEFT JOIN tblADObjects o ON o.ADObjectID = c.ADObjectID
                  LEFT JOIN tblAssetCustom cu ON cu.AssetID = c.AssetID
                  WHERE ({condition}) AND (cu.PreventCleanup IS NULL OR cu.PreventCleanup = @no)",
                _db.NewDBParameter("@no", false))
            .AsEnumerable()
            .Where(row => !IsNotAvailable(domainsNotAvailableList, row[1] as string))
            .Select(row => Convert.ToInt32(row[0]))
            .Distinct()
            .ToList();

        for (var i = 0; i < assetIds.Count; i++)
        {
            if (i > 0 && throttleTime > 0)
            {
                Thread.Sleep(throttleTime);
            }

            DeleteAssetList(connection, null, new List<int> { assetIds[i] });
            _db.ExecuteNonQuery(connection, $"DELETE FROM {AssetTable} WHERE AssetID = @assetId", _db.NewDBParameter("@assetId", assetIds[i]));
        }

        Logger.Info($"Cleanup: removed {assetIds.Count} computer(s) {reason}");
    }

    private static bool IsNotAvailable(Hashtable domainsNotAvailableList, string domain) =>
        domainsNotAvailableList != null && !string.IsNullOrEmpty(domain)
        && domainsNotAvailableList.Keys.Cast<object>().Any(key => string.Equals(Convert.ToString(key), domain, StringComparison.OrdinalIgnoreCase));

    /// <summary>The domains whose last AD scan from this server failed: their computers can't be told missing or disabled.</summary>
    private Hashtable DomainsNotAvailable(IDbConnection connection, string serverName)
    {
        var domains = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DataRow row in _db.ExecuteDataset(connection,
                     "SELECT Netbiosdomain FROM tsysAdsischedule WHERE Servername = @server AND Netbiosdomain IS NOT NULL AND ErrorText IS NOT NULL AND ErrorText <> @noError",
                     _db.NewDBParameter("@server", serverName), _db.NewDBParameter("@noError", string.Empty)).Rows)
        {
            domains[row[0].ToString()] = true;
        }

        return domains;
    }
}
