// ICleanup (069) had no class: written from its one caller, 071's AssetMessageHandler (the cloud's delete of an
// asset, and an update that asks for it: "related data is removed through cleanup before the asset row itself is
// removed"). DeleteAssetList removes each asset's rows from every table that holds an AssetID column (the asset's
// linked data); DeleteByAssetUnique does the same for the asset of that AssetUnique and then removes it. The
// settings-driven clean-up and the AD removals have no caller in this build: they say so when called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.Data;

namespace PrineMex.BL;

[CLSCompliant(false)]
public class Cleanup : ICleanup
{
    private const string AssetTable = "ASSETS"; // the Asset entity's table (the DL's AssetMap)

    private readonly IDB _db;

    public Cleanup(IDB db)
    {
        _db = db ?? throw new ArgumentNullException(nameof(db));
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

    public void CleanUp() => throw NoCaller(nameof(CleanUp));

    public void RemoveMachinesNotInAd(IDbConnection cleanUpSqlConnection, Hashtable domainsNotAvailableList, bool delRmadcomp, int throttleTime)
        => throw NoCaller(nameof(RemoveMachinesNotInAd));

    public void RemoveMachinesDisabledInAd(IDbConnection cleanUpSqlCon, Hashtable domainsNotAvailableList, bool delRmdicomp, int throttleTime)
        => throw NoCaller(nameof(RemoveMachinesDisabledInAd));

    private static NotSupportedException NoCaller(string member) =>
        new($"Cleanup.{member}: the settings-driven clean-up is not part of this build (nothing calls it)");
}
