/*
 * Classifies devices by their SNMP system object ID and stores an asset's scan results in the
 * database. The Windows and Linux checks both accept the same short trimmed IDs; the Windows check
 * also consults a fixed ID set and an OID lookup by asset type, and the Dell check is a plain
 * prefix test. SaveUpsSnmpInfo rebuilds one tblUps row for the asset and writes it back through a
 * data adapter. SaveRelation adds missing tblAssetRelations rows one relation at a time, and both
 * save methods log and swallow their exceptions.
 */
using System;
using System.Collections.Immutable;
using System.Data;
using System.Data.Common;
using System.Linq;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;

internal sealed partial class IpScanner : IIpScan
{
    private static bool IsWindowsSysObjectID(string? sysObjectID)
    {
        if (string.IsNullOrWhiteSpace(sysObjectID))
        {
            return false;
        }

        sysObjectID = sysObjectID.Trim();
        // These short IDs match with no lookup, so " 0.1 " trims to "0.1" and returns true; the
        // Linux check accepts the same values.
        if (sysObjectID is "0" or "0.0" or "0.1" or "1.0" or "1")
        {
            return true;
        }

        // The WindowsSysObjectIds set is checked before the OID lookup, so listed IDs match whatever asset type
        // the lookup would return.
        if (WindowsSysObjectIds.Contains(sysObjectID))
        {
            return true;
        }

        // A null lookup result returns false, as does any asset type outside the four listed.
        var lookup = TsysOidLookup.GetData(sysObjectID);

        return lookup != null && lookup.ItemType is AssetTypes.NetworkedPc or AssetTypes.Server or AssetTypes.NetworkPrinter or AssetTypes.PrintServer;
    }

    private static bool IsLinuxSysObjectID(string? sysObjectID)
    {
        if (string.IsNullOrWhiteSpace(sysObjectID))
        {
            return false;
        }

        sysObjectID = sysObjectID.Trim();
        // Only this fixed list matches, with no lookup, so a short ID such as "1" counts as both
        // Linux and Windows.
        if (sysObjectID is "0" or "0.0" or "0.1" or "1.0" or "1" or "1.3.6.1.4.1.8072.3.2.10")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks if system object id is a known Dell device
    /// Doesn't do a TsysOidLookup
    /// </summary>
    /// <param name="sysObjectId">A device's SNMP system object ID</param>
    public static bool IsDellSysObjectId(string sysObjectId)
    {
        if (sysObjectId == null)
        {
            return false;
        }
        sysObjectId = sysObjectId.Trim();
        // The trailing dot requires at least one more arc, so "1.3.6.1.4.1.674.10892.5" is true
        // but "1.3.6.1.4.1.674.10892" alone is false; an empty string is false.
        return sysObjectId.StartsWith("1.3.6.1.4.1.674.10892.");
    }

    /// <summary>
    /// Saves a row in tblUPS
    /// </summary>
    private static void SaveUpsSnmpInfo(ScanningAsset scanningAsset, IDbConnection connection)
    {
        if (scanningAsset.UpsSnmpInfo == null)
        {
            return;
        }
        var localTable = new DataTable();
        DataTable? remoteTable = null;
        try
        {
            using (DbDataAdapter dataAdapter = DB.Instance.NewDbDataAdapter())
            {
                dataAdapter.SelectCommand = DB.Instance.NewDbCommand("SELECT * FROM tblUps where AssetID=@AssetId", connection);
                DB.Instance.AddParameterWithValue(dataAdapter.SelectCommand, "@AssetId", scanningAsset.AssetID);
                // localTable receives any existing rows for this asset, so the write that follows
                // can update them rather than only insert.
                dataAdapter.Fill(localTable);

                // Clone copies only the schema, leaving remoteTable empty, ready to hold the
                // single freshly built row.
                remoteTable = localTable.Clone();
                remoteTable.Clear();

                DataRow newRow = remoteTable.NewRow();
                newRow["AssetId"] = scanningAsset.AssetID;
                scanningAsset.UpsSnmpInfo.FillDataRow(newRow);
                remoteTable.Rows.Add(newRow);

                // The new row and the table name are passed to FillTablesSetMetadataForRows on
                // localTable, and only localTable is written back by UpdateTable.
                localTable.FillTablesSetMetadataForRows(remoteTable, "tblUps");

                dataAdapter.UpdateTable("saveUpsSnmpInfo", localTable, connection, false);
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Error saving ups smnp info for " + scanningAsset.AssetUnique);
        }
        // Disposal sits after the catch, so the tables are released whether or not the save
        // failed.
        remoteTable?.Dispose();
        localTable.Dispose();
    }

    private static void SaveRelation(IScanningAsset scanningAsset, IDbConnection connection)
    {
        try
        {
            if (scanningAsset.Relations == null)
            {
                return;
            }

            // The connection is opened once for every relation and closed in the finally block,
            // which also runs on the early returns.
            DB.Instance.OpenConn(connection);
            foreach (var relation in scanningAsset.Relations)
            {
                string query;

                switch (relation.Direction)
                {
                    // For Any, a relation in either order counts as existing; with this asset 5
                    // and the other 9, rows (5,9) and (9,5) both block an insert.
                    case Relation.RelationDirection.Any:
                        query = "SELECT RelationID FROM tblAssetRelations WHERE ((ParentAssetID = @thisId AND ChildAssetID = @otherId) OR (ParentAssetID = @otherId AND ChildAssetID = @thisId)) AND Type = @type";
                        break;
                    case Relation.RelationDirection.Child:
                        query = "SELECT RelationID FROM tblAssetRelations WHERE ParentAssetID = @otherId AND ChildAssetID = @thisId AND Type = @type";
                        break;
                    case Relation.RelationDirection.Parent:
                        query = "SELECT RelationID FROM tblAssetRelations WHERE ParentAssetID = @thisId AND ChildAssetID = @otherId AND Type = @type";
                        break;
                    default:
                        // An unrecognised direction returns from the whole method, so later
                        // relations in the list are not processed.
                        return;
                }
                object existing = DB.Instance.ExecuteScalar(connection, query,
                    DB.Instance.NewDBParameter("@thisId", scanningAsset.AssetIdNumeric),
                    DB.Instance.NewDBParameter("@otherId", relation.RelatedAssetId),
                    DB.Instance.NewDBParameter("@type", relation.Type));

                // ExecuteScalar yields null when no row matches and DBNull when the RelationID is
                // null; either counts as no relation.
                if (existing == null || existing is DBNull)
                {
                    switch (relation.Direction)
                    {
                        // Any is inserted the same way as Child, with the other asset as parent,
                        // so the example above inserts parent 9 and child 5.
                        case Relation.RelationDirection.Any:
                        case Relation.RelationDirection.Child:
                            query = "INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments) VALUES (@otherId, @thisId, @type, @comment)";
                            break;
                        case Relation.RelationDirection.Parent:
                            query = "INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments) VALUES (@thisId, @otherId, @type, @comment)";
                            break;
                        default:
                            return;
                    }

                    DB.Instance.ExecuteNonQuery(connection, query,
                        DB.Instance.NewDBParameter("@thisId", scanningAsset.AssetIdNumeric),
                        DB.Instance.NewDBParameter("@otherId", relation.RelatedAssetId),
                        DB.Instance.NewDBParameter("@type", relation.Type),
                        DB.Instance.NewDBParameter("@comment", relation.Comment));
                }
            }
        }
        catch (Exception ex)
        {
            // One failing relation stops the rest of the loop; the error is logged at info level
            // against the asset.
            Logger.Info(scanningAsset, ex);
        }
        finally
        {
            DB.Instance.CloseConn(connection);
        }
    }

    /// <summary>
    /// Three fixed column names, kept in an ImmutableArray so their order and contents cannot
    /// change at run time.
    /// </summary>
    internal static class KeyColumnSet
    {
        internal static readonly ImmutableArray<string> Columns = ["AssetID", "AssetMacAddress", "IfIndex"];
    }
}
