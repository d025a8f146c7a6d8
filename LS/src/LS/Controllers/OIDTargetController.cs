/*
 * Reads and writes OID targets and their OID keys through the DB helper, and maps each result
 * table to model lists with Utils.DataTableToList. A target points at one of six kinds of object:
 * an asset, an asset type, a static asset group, a dynamic asset group, an IP range or a report.
 * tblOIDTarget has a separate reference column for each kind, and the listing queries turn that
 * reference into a display name and an icon. GetOidTargets and GetOidTargetsCount build their SQL
 * with the same filter builder, so a page and its total count apply the same conditions. Add and
 * update write the target row first and then replace its whole key set through SetOidTargetKeys.
 */
namespace LS.Controllers
{
    using System.Collections.Generic;
    using System.Data;
    using Enums;
    using Exceptions;
    using System.Linq;
    using Models;
    using CF;

    /// <summary>
    /// Holds no fields of its own, so an instance keeps no state between calls.
    /// </summary>
    public class OIDTargetController
    {
        /// <summary>
        /// Returns every target kind with its name and icon, sorted by name.
        /// </summary>
        public List<OIDTargetType> GetOidTargetTypes()
        {
            return (Utils.DataTableToList<OIDTargetType>(DB.ExecuteDataset(
                "SELECT TargetTypeID, Name, Icon FROM tblOIDTargetType ORDER BY Name ASC")));
        }

        /// <summary>
        /// Returns one sorted page of targets, each with a resolved display name and icon. A null
        /// filter means every kind, no conditions and sorting by Icon.
        /// </summary>
        public List<OIDTarget> GetOidTargets(OidTargetsViewFilter targets = null)
        {
            // Sort column picked by the filter's Sort index. For example, Sort = 3 orders by
            // Target. An index outside 0 to 9 throws ArgumentOutOfRangeException before any SQL
            // runs.
            var columns = new List<string>
                              {
                                  "Icon",
                                  "TargetTypeId",
                                  "TargetTypeName",
                                  "Target",
                                  "Manufacturer",
                                  "Model",
                                  "",
                                  "Enabled",
                                  "DeleteOnRescan",
                                  "Description"
                              };

            // Filled by CreateTargetsFilterQuery and passed to the same execution, because the
            // query text refers to these placeholders.
            var parameters = new List<IDbDataParameter>();
            var query = CreateTargetsFilterQuery(targets, ref parameters);
            // Only "DESC", in any letter case, gives descending order. Any other value, including
            // a null Order, gives ASC, so only one of these two fixed words reaches the SQL.
            var sortOrder = targets != null && string.Equals(targets.Order, "DESC", System.StringComparison.OrdinalIgnoreCase)
                                ? "DESC"
                                : "ASC";
            // The ORDER BY column comes from the fixed list above and never from caller text.
            var oidTargetsSql = string.Concat(query, " ORDER BY ", columns[targets == null ? 0 : targets.Sort], " ",
                                              sortOrder);
            // The offset is Page times Top. For example, Page 2 with Top 25 passes 50 as the
            // offset and 25 as the count. With a null filter both values are passed as 0.
            var oidTargets = Utils.DataTableToList<OIDTarget>(DB.ExecuteDataset(oidTargetsSql,
                                                                                targets == null
                                                                                    ? 0
                                                                                    : targets.Page*targets.Top,
                                                                                targets == null ? 0 : targets.Top,
                                                                                parameters.ToArray()));
            return oidTargets;
        }

        /// <summary>
        /// Counts the rows the same filter would return across all pages, ignoring sort and paging.
        /// </summary>
        public int GetOidTargetsCount(OidTargetsViewFilter targets = null)
        {
            var parameters = new List<IDbDataParameter>();
            var query = CreateTargetsFilterQuery(targets, ref parameters);
            // The filter query is wrapped as the derived table ttt, so COUNT sees the same union
            // and WHERE clause as the list. The scalar is converted with ToString and int.Parse.
            return int.Parse(DB.ExecuteScalar("SELECT COUNT(TargetID) FROM (" + query + ") ttt", parameters.ToArray()).ToString());
        }

        /// <summary>
        /// Builds the unsorted SELECT for the listing and count methods. It appends LIKE parameters
        /// to the caller's list, and the caller must pass that list to the same execution.
        /// </summary>
        private static string CreateTargetsFilterQuery(OidTargetsViewFilter targets, ref List<IDbDataParameter> parameters)
        {
            // Conditions collected here are joined with AND in the outer WHERE clause.
            var filter = new List<string>();
            if (targets != null)
            {
                // The text is wrapped in % on both sides, so it matches anywhere in the value. For
                // example, "sw" matches "core-sw01".
                if (!string.IsNullOrEmpty(targets.Target))
                {
                    filter.Add("Target LIKE @target");
                    parameters.Add(DB.NewDBParameter("@target", "%" + targets.Target + "%"));
                }

                if (!string.IsNullOrEmpty(targets.Manufacturer))
                {
                    filter.Add("Manufacturer LIKE @manufacturer");
                    parameters.Add(DB.NewDBParameter("@manufacturer", "%" + targets.Manufacturer + "%"));
                }

                if (!string.IsNullOrEmpty(targets.Model))
                {
                    filter.Add("Model LIKE @model");
                    parameters.Add(DB.NewDBParameter("@model", "%" + targets.Model + "%"));
                }

                // A negative value means no filter on this column. A value of 0 or more is written
                // into the SQL as a number.
                if (targets.Enabled > -1)
                {
                    filter.Add("Enabled = " + targets.Enabled);
                }

                // Same rule as Enabled: negative means no filter.
                if (targets.DeleteOnRescan > -1)
                {
                    filter.Add("DeleteOnRescan = " + targets.DeleteOnRescan);
                }

                if (!string.IsNullOrEmpty(targets.Description))
                {
                    filter.Add("Description LIKE @description");
                    parameters.Add(DB.NewDBParameter("@description", "%" + targets.Description + "%"));
                }

                // Keeps targets that have at least one key whose Label or Key contains the text.
                // The single @oidfilter parameter serves both placeholders.
                if (!string.IsNullOrEmpty(targets.OidFilter))
                {
                    filter.Add("TargetID IN (SELECT TargetID FROM tblOIDKey WHERE Label LIKE @oidfilter OR [Key] LIKE @oidfilter)");
                    parameters.Add(DB.NewDBParameter("@oidfilter", "%" + targets.OidFilter + "%"));
                }
            }

            // Shared leading columns. Every branch appends Target and Icon after them, so all six
            // SELECTs have the same columns in the same order, which UNION requires.
            const string baseSql = @"SELECT tblOIDTarget.TargetID, tblOIDTarget.TargetTypeId, tblOIDTarget.Manufacturer, tblOIDTarget.Model, tblOIDTarget.Enabled, 
                                    tblOIDTarget.DeleteOnRescan, tblOIDTarget.Description, ";

            // Index i holds the query for target type i + 1. A branch is built when there is no
            // type filter (null filter or type below 1) or when the type matches; otherwise the
            // entry is "". Types 3 and 4 read the same group table and differ only in the Dynamic
            // flag. Type 5 builds Target as "start-end". The inner joins leave out targets whose
            // referenced object has no row.
            var queries = new[]
                              {
                                  targets == null || targets.TargetType < 1 || targets.TargetType == 1
                                      ? baseSql +
                                        @"tblAssets.AssetName AS Target, tsysAssetTypes.AssetTypeIcon16 AS Icon FROM tblOIDTarget 
                            INNER JOIN tblAssets ON tblAssets.AssetID = tblOIDTarget.AssetID
                            INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                            WHERE tblOIDTarget.TargetTypeID = 1"
                                      : "",
                                  targets == null || targets.TargetType < 1 || targets.TargetType == 2
                                      ? baseSql +
                                        @"tsysAssetTypes.AssetTypename AS Target, tsysAssetTypes.AssetTypeIcon16 AS Icon FROM tblOIDTarget
                            INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblOIDTarget.AssetType
                            WHERE tblOIDTarget.TargetTypeID = 2"
                                      : "",
                                  targets == null || targets.TargetType < 1 || targets.TargetType == 3
                                      ? baseSql +
                                        @"tblAssetGroups.AssetGroup AS Target, 'tag_green.png' AS Icon FROM tblOIDTarget 
                            INNER JOIN tblAssetGroups ON tblAssetGroups.AssetGroupID = tblOIDTarget.AssetGroupID 
                            WHERE tblOIDTarget.TargetTypeID = 3 AND tblAssetGroups.Dynamic <> 1"
                                      : "",
                                  targets == null || targets.TargetType < 1 || targets.TargetType == 4
                                      ? baseSql +
                                        @"tblAssetGroups.AssetGroup AS Target, 'tag_green.png' AS Icon FROM tblOIDTarget 
                            INNER JOIN tblAssetGroups ON tblAssetGroups.AssetGroupID = tblOIDTarget.AssetGroupID 
                            WHERE tblOIDTarget.TargetTypeID = 4 AND tblAssetGroups.Dynamic = 1"
                                      : "",
                                  targets == null || targets.TargetType < 1 || targets.TargetType == 5
                                      ? baseSql +
                                        @"tsysIPScanRanges.Ipstart + '-' + tsysIPScanRanges.Ipend AS Target, 'network.gif' AS Icon FROM tblOIDTarget
                            INNER JOIN tsysIPScanRanges ON tsysIPScanRanges.IprangeID = tblOIDTarget.IprangeID
                            WHERE tblOIDTarget.TargetTypeID = 5"
                                      : "",
                                  targets == null || targets.TargetType < 1 || targets.TargetType == 6
                                      ? baseSql +
                                        @"tsysReports.ReportTitle AS Target, 'report.png' AS Icon FROM tblOIDTarget
                            INNER JOIN tsysReports ON tsysReports.Reportquery = tblOIDTarget.Reportquery
                            WHERE tblOIDTarget.TargetTypeID = 6"
                                      : "",
                              };

            // A single type uses queries[TargetType - 1]; for example, type 5 uses index 4, the IP
            // range query. Otherwise all non-empty branches are joined with UNION. A type above 6
            // throws IndexOutOfRangeException. The filter is applied to the outer derived table,
            // so it can match the computed Target alias, and the kind name is joined once for all
            // branches.
            return @"SELECT targets.*, tblOIDTargetType.Name AS TargetTypeName FROM (" +
                   (targets != null && targets.TargetType > 0
                        ? queries[targets.TargetType - 1]
                        : string.Join(" UNION ", queries.Where(x => !string.IsNullOrEmpty(x)))) +
                   @") targets INNER JOIN tblOIDTargetType ON tblOIDTargetType.TargetTypeID = targets.TargetTypeID " +
                   (filter.Count == 0 ? "" : "WHERE " + string.Join(" AND ", filter));
        }

        /// <summary>
        /// Returns the target together with its keys.
        /// </summary>
        public OIDTarget GetOidTarget(int targetId)
        {
            return GetOidTarget(targetId, true);
        }

        /// <summary>
        /// Returns null when no row has this id. Here Target holds the raw reference value cast to
        /// text (an asset id, asset type, group id, range id or report query), not the display name
        /// that the listing returns. Keys are loaded with a second query only when includeOidKeys
        /// is true.
        /// </summary>
        public OIDTarget GetOidTarget(int targetId, bool includeOidKeys)
        {
            const string sql = @"SELECT tblOIDTarget.TargetID, tblOIDTarget.TargetTypeId, 
                                                CASE WHEN tblOIDTarget.TargetTypeId = 1 THEN CAST(tblOIDTarget.AssetID AS NVARCHAR(150))
                                                     WHEN tblOIDTarget.TargetTypeId = 2 THEN CAST(tblOIDTarget.AssetType AS NVARCHAR(150))
                                                     WHEN tblOIDTarget.TargetTypeId = 3 OR tblOIDTarget.TargetTypeId = 4 THEN CAST(tblOIDTarget.AssetGroupID AS NVARCHAR(150))
                                                     WHEN tblOIDTarget.TargetTypeId = 5 THEN CAST(tblOIDTarget.IprangeID AS NVARCHAR(150))
                                                     ELSE Reportquery END AS Target, 
                                                tblOIDTarget.Manufacturer, tblOIDTarget.Model, tblOIDTarget.Enabled, 
                                                tblOIDTarget.DeleteOnRescan, tblOIDTarget.Description, tblOIDTargetType.Name AS TargetTypeName 
                                                FROM tblOIDTarget INNER JOIN tblOIDTargetType ON tblOIDTargetType.TargetTypeID = tblOIDTarget.TargetTypeID 
                                                WHERE TargetID = @targetId";

            var dt = DB.ExecuteDataset(sql, new[] { DB.NewDBParameter("@targetId", targetId) });
            if (dt.Rows.Count == 0) 
                return null;

            var oidTarget = Utils.DataTableToList<OIDTarget>(dt)[0];
            if (includeOidKeys) 
                oidTarget.OidKeys = GetOidTargetKeys(oidTarget.TargetID);

            return oidTarget;
        }

        /// <summary>
        /// Returns the targets named in a comma-separated id list, or every target when the list is
        /// null or empty. Each target comes with its keys.
        /// </summary>
        public List<OIDTarget> GetAllOidTargetsWithOidKeys(string targetIds)
        {
            const string sql = @"SELECT tblOIDTarget.TargetID, tblOIDTarget.TargetTypeId, 
                                                CASE WHEN tblOIDTarget.TargetTypeId = 1 THEN CAST(tblOIDTarget.AssetID AS NVARCHAR(150))
                                                     WHEN tblOIDTarget.TargetTypeId = 2 THEN CAST(tblOIDTarget.AssetType AS NVARCHAR(150))
                                                     WHEN tblOIDTarget.TargetTypeId = 3 OR tblOIDTarget.TargetTypeId = 4 THEN CAST(tblOIDTarget.AssetGroupID AS NVARCHAR(150))
                                                     WHEN tblOIDTarget.TargetTypeId = 5 THEN CAST(tblOIDTarget.IprangeID AS NVARCHAR(150))
                                                     ELSE Reportquery END AS Target, 
                                                tblOIDTarget.Manufacturer, tblOIDTarget.Model, tblOIDTarget.Enabled, 
                                                tblOIDTarget.DeleteOnRescan, tblOIDTarget.Description, tblOIDTargetType.Name AS TargetTypeName
                                                FROM tblOIDTarget INNER JOIN tblOIDTargetType ON tblOIDTargetType.TargetTypeID = tblOIDTarget.TargetTypeID ";

            // Each piece is trimmed and parsed, and pieces that are not integers are dropped. For
            // example, "3, x,5" gives "3" and "5". The kept values are rewritten from the parsed
            // ints before they go into the SQL.
            var ids = string.IsNullOrEmpty(targetIds)
                          ? new List<string>()
                          : targetIds.Split(',')
                                     .Select(x =>
                                                 {
                                                     int id;
                                                     return int.TryParse(x.Trim(), out id) ? id.ToString() : null;
                                                 })
                                     .Where(x => x != null)
                                     .ToList();

            string strWhere = (!string.IsNullOrEmpty(targetIds) ? "WHERE TargetID in (" + string.Join(",", ids) + ")" : "");
            // Results come back grouped by target type.
            var oidTargetsSql = sql + " " + strWhere + " order by targettypeid";

            var dt = DB.ExecuteDataset(oidTargetsSql);

            var oidTargets = Utils.DataTableToList<OIDTarget>(dt);
            // Runs one key query per returned target.
            foreach (var target in oidTargets)
                target.OidKeys = GetOidTargetKeys(target.TargetID);

            return oidTargets;
        }

        /// <summary>
        /// Returns the keys of one target in the order the database returns them. The list is empty
        /// when the target has none.
        /// </summary>
        public List<OIDKey> GetOidTargetKeys(int targetId)
        {
            const string sql = @"SELECT OIDKeyID, Label, [Key] FROM tblOIDKey WHERE TargetID = @targetId";
            return Utils.DataTableToList<OIDKey>(DB.ExecuteDataset(sql, new[] { DB.NewDBParameter("@targetId", targetId) }));
        }

        /// <summary>
        /// Removes the target's data rows first and then the target row itself, so no tblOIDData
        /// rows are left with the removed TargetID.
        /// </summary>
        public void DeleteOidTarget(int targetId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblOIDData WHERE TargetID = @targetId", new[] { DB.NewDBParameter("@targetId", targetId) });
            DB.ExecuteNonQuery("DELETE FROM tblOIDTarget WHERE TargetID = @targetId", new[] { DB.NewDBParameter("@targetId", targetId) });
        }

        /// <summary>
        /// Inserts the target and stores its generated id on the passed object, then writes its
        /// keys and stores their ids on the keys too.
        /// </summary>
        public void AddOidTarget(ref OIDTarget target)
        {
            const string sqlInsert = @"INSERT tblOIDTarget (TargetTypeID, Manufacturer, Model, Enabled, DeleteOnRescan, Description, ";
            // Reference column for the insert. The Asset kind and any kind not listed in the
            // switch keep AssetID.
            var targetWhere = "AssetID";
            switch ((SnmpOidTargetType)target.TargetTypeID)
            {
                case SnmpOidTargetType.AssetType:
                    targetWhere = "AssetType";
                    break;
                case SnmpOidTargetType.AssetGroup:
                case SnmpOidTargetType.DynamicAssetGroup:
                    targetWhere = "AssetGroupID";
                    break;
                case SnmpOidTargetType.IPRange:
                    targetWhere = "IprangeID";
                    break;
                case SnmpOidTargetType.Report:
                    targetWhere = "Reportquery";
                    break;
            }

            const string sqlValues = @") VALUES (@targetTypeId, @manufacturer, @model, @enabled, @deleteOnRescan, @description, @target";
            // For example, an asset group target gives "... Description, AssetGroupID) VALUES
            // (..., @description, @target)".
            var sql = string.Concat(sqlInsert, targetWhere, sqlValues, ")");

            var errorNum = 0;
            int targetId;
            try
            {
                // ExecuteInsert returns the new row's id through targetId.
                DB.ExecuteInsert(sql,
                                 out targetId,
                                 DB.NewDBParameter("@targetTypeId", target.TargetTypeID),
                                 DB.NewDBParameter("@target", target.Target),
                                 DB.NewDBParameter("@manufacturer", target.Manufacturer),
                                 DB.NewDBParameter("@model", target.Model),
                                 DB.NewDBParameter("@enabled", target.Enabled ? 1 : 0),
                                 DB.NewDBParameter("@description", target.Description),
                                 DB.NewDBParameter("@deleteOnRescan", target.DeleteOnRescan));
            }
            catch (System.Exception ex)
            {
                // Handle SQL Server and SQL Server CE errors
                try
                {
                    // The IsSqlServer application flag decides which provider's exception type is
                    // inspected for an error number. Any failure during this lookup is swallowed
                    // and leaves errorNum at 0.
                    if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"])
                    {
                        var sqlServerEx = ex as System.Data.SqlClient.SqlException;
                        if (sqlServerEx != null)
                            errorNum = sqlServerEx.Number;
                    }
                    else
                    {
                        var mssqlCeEx = ex as System.Data.SqlServerCe.SqlCeException;
                        if (mssqlCeEx != null)
                            errorNum = mssqlCeEx.NativeError;
                    }
                }
                catch
                { }

                // Error 547 on SQL Server or 25026 on SQL Server CE becomes a CustomException with
                // a user-facing message. Every other error is rethrown unchanged with "throw;",
                // which keeps the original stack trace.
                if ((((bool)System.Web.HttpContext.Current.Application["IsSqlServer"]) && errorNum == 547)
                    || (!(bool)System.Web.HttpContext.Current.Application["IsSqlServer"] && errorNum == 25026))
                    throw new CustomException("The selected target no longer exists. Please select a different target.", "");

                throw;
            }

            // The new id must be set before the keys are written, because SetOidTargetKeys links
            // each key to it.
            target.TargetID = targetId;

            // A property cannot be passed by ref, so the list goes through a local variable and is
            // assigned back afterwards.
            var keys = target.OidKeys;
            SetOidTargetKeys(target.TargetID, ref keys);
            target.OidKeys = keys;
        }

        /// <summary>
        /// Replaces the target's whole key set: it deletes every existing key and then inserts the
        /// given keys in list order. The generated OIDKeyID is written back into each key. An empty
        /// list leaves the target with no keys. A null list throws NullReferenceException after the
        /// delete has already run.
        /// </summary>
        public void SetOidTargetKeys(int targetId, ref List<OIDKey> keys)
        {
            const string sqlDeleteKeys = @"DELETE FROM tblOIDKey WHERE TargetID = @targetId";
            DB.ExecuteNonQuery(sqlDeleteKeys, new[] { DB.NewDBParameter("@targetId", targetId) });

            const string sqlInsertKeys = @"INSERT tblOIDKey (TargetID, Label, [Key]) VALUES (@targetId, @label, @key)";
            var keysCount = keys.Count;
            for (var i = 0; i < keysCount; i++)
            {
                int oidKeyId;
                DB.ExecuteInsert(sqlInsertKeys, out oidKeyId,
                                 DB.NewDBParameter("@targetId", targetId),
                                 DB.NewDBParameter("@label", keys[i].Label),
                                 DB.NewDBParameter("@key", keys[i].Key));
                keys[i].OIDKeyID = oidKeyId;
            }
        }

        /// <summary>
        /// Rewrites every column of the target row and then replaces its key set, as AddOidTarget
        /// does.
        /// </summary>
        public void UpdateOidTarget(ref OIDTarget target)
        {
            const string sqlUpdate = @"UPDATE tblOIDTarget SET TargetTypeID = @targetTypeId, Manufacturer = @manufacturer, Model = @model, Enabled = @enabled, DeleteOnRescan = @deleteOnRescan, 
                                    Description = @description, AssetID = @assetId, AssetType = @assetType, AssetGroupID = @assetGroupId, IprangeID = @iprangeId,
                                    Reportquery = @reportquery WHERE TargetID = @targetId";
            // All five reference columns are written on every update. Only the column that matches
            // the type receives Target, and the others get DBNull. For example, changing a target
            // from type 1 to type 5 clears AssetID and sets IprangeID. Types 3 and 4 share
            // AssetGroupID.
            var parameters = new[]
                                 {
                                     DB.NewDBParameter("@targetTypeId", target.TargetTypeID),
                                     DB.NewDBParameter("@manufacturer", target.Manufacturer),
                                     DB.NewDBParameter("@model", target.Model),
                                     DB.NewDBParameter("@enabled", target.Enabled ? 1 : 0),
                                     DB.NewDBParameter("@description", target.Description),
                                     DB.NewDBParameter("@targetId", target.TargetID),
                                     DB.NewDBParameter("@deleteOnRescan", target.DeleteOnRescan),
                                     DB.NewDBParameter("@assetId",
                                                       target.TargetTypeID == 1 ? target.Target : System.DBNull.Value),
                                     DB.NewDBParameter("@assetType",
                                                       target.TargetTypeID == 2 ? target.Target : System.DBNull.Value),
                                     DB.NewDBParameter("@assetGroupId",
                                                       target.TargetTypeID == 3 || target.TargetTypeID == 4
                                                           ? target.Target
                                                           : System.DBNull.Value),
                                     DB.NewDBParameter("@iprangeId",
                                                       target.TargetTypeID == 5 ? target.Target : System.DBNull.Value),
                                     DB.NewDBParameter("@reportquery",
                                                       target.TargetTypeID == 6 ? target.Target : System.DBNull.Value),
                                 };

            DB.ExecuteNonQuery(sqlUpdate, parameters);

            // Same local-variable round trip as in AddOidTarget, because the property cannot be
            // passed by ref.
            var keys = target.OidKeys;
            SetOidTargetKeys(target.TargetID, ref keys);
            target.OidKeys = keys;
        }

        /// <summary>
        /// Changes only the Enabled flag, stored as 1 or 0, and leaves the other columns and the
        /// keys as they are.
        /// </summary>
        public void UpdateOidTargetEnabled(int targetId, bool enabled)
        {
            DB.ExecuteNonQuery("UPDATE tblOIDTarget SET Enabled = @enabled WHERE TargetID = @targetId",
                               new[] { DB.NewDBParameter("@enabled", enabled ? 1 : 0), DB.NewDBParameter("@targetId", targetId) });
        }

        /// <summary>
        /// Changes only the DeleteOnRescan flag, stored as 1 or 0.
        /// </summary>
        public void UpdateOidTargetDeleteOnRescan(int targetId, bool deleteOnRescan)
        {
            DB.ExecuteNonQuery("UPDATE tblOIDTarget SET DeleteOnRescan = @deleteOnRescan WHERE TargetID = @targetId",
                               new[] { DB.NewDBParameter("@deleteOnRescan", deleteOnRescan ? 1 : 0), DB.NewDBParameter("@targetId", targetId) });
        }
    }
}
