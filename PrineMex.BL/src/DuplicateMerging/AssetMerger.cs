/*
 * Folds a duplicate asset into a target asset in the database and writes log and comment text
 * about such merges. MergeAssets drives the data move over one caller-supplied connection. It
 * first copies counts taken from the old asset onto the target's tblAsset row, then repoints
 * detail rows from the old id to the new one. Cluster-node and change-log rows go through injected
 * managers, and the target's credential timestamps and cleaned id are refreshed last. The other
 * public methods only build text: one stores it as an asset comment, two send it to the logger.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.AssetChangeLog;
using PrineMex.IBL.DuplicateMerging;
using PrineMex.IBL.WindowsCluster;
using PrineMex.IDL;
using PrineMex.Logging;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Strings;


namespace PrineMex.BL.DuplicateMerging
{
    /// <summary>
    /// Holds no state besides its injected collaborators, so one instance can serve many merges;
    /// every database step runs on the connection passed to each call, and each DatabaseContext is
    /// opened only around a single manager call on that connection.
    /// </summary>
    public class AssetMerger : IAssetMerger
    {
        private readonly IDatabase _db;
        private readonly IAssetManager _assetManager;
        private readonly IAssetCustomManager _assetCustomManager;
        private readonly IAssetCommentRepository _assetCommentRepository;
        private readonly IAssetChangeTracker _assetChangeTracker;
        private readonly IWindowsClusterNodeManager _windowsClusterNodeManager;

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException naming that
        /// parameter.
        /// </summary>
        public AssetMerger(IDatabase db,
                                IAssetManager assetManager,
                                IAssetCustomManager assetCustomManager,
                                IAssetCommentRepository assetCommentRepository,
                                IAssetChangeTracker assetChangeTracker,
                                IWindowsClusterNodeManager windowsClusterNodeManagerManager)
        {
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _assetManager = assetManager ?? throw new ArgumentNullException(nameof(assetManager));
            _assetCustomManager = assetCustomManager ?? throw new ArgumentNullException(nameof(assetCustomManager));
            _assetCommentRepository = assetCommentRepository ?? throw new ArgumentNullException(nameof(assetCommentRepository));
            _assetChangeTracker = assetChangeTracker ?? throw new ArgumentNullException(nameof(assetChangeTracker));
            _windowsClusterNodeManager = windowsClusterNodeManagerManager ?? throw new ArgumentNullException(nameof(windowsClusterNodeManagerManager));
        }

        /// <summary>
        /// Moves the data tied to oldAssetId onto newAssetId. An id below 1 on either side makes
        /// the call return before touching the database. A non-empty mergeMessage is stored as a
        /// comment on the target at the end.
        /// </summary>
        public void MergeAssets(int oldAssetId, int newAssetId, IDbConnection dbConnection, string mergeMessage = "")
        {
            if (oldAssetId < 1 || newAssetId < 1)
                return;
            // Read before tblAssetCustom rows are repointed, so it holds the target's own custom
            // record as it was before the merge; the change tracker receives it at the end of the
            // method.
            AssetCustom assetCustom;
            using (var dbContext = new DatabaseContext(dbConnection))
            {
                assetCustom = _assetCustomManager.GetAssetCustomByAssetId(newAssetId, dbContext);
            }

            // Each pair is a table name and the id column counted for it. The table name doubles
            // as the alias in the count query and as the tblAsset column the count is written to,
            // so a new entry needs a matching tblAsset column.
            List<Tuple<string, string>> tables = new List<Tuple<string, string>>
            {
                new Tuple<string, string>("tblSoftware", "AssetID"),
                new Tuple<string, string>("tblAssetCustom", "assetid"),
                new Tuple<string, string>("tblWorkOperationLink", "AssetID"),
                new Tuple<string, string>("Comps", "strComputer"),
                new Tuple<string, string>("tblHardware", "AssetID"),
                new Tuple<string, string>("tblServices", "AssetID"),
                new Tuple<string, string>("tblWindowsUpdate", "AssetID"),
                new Tuple<string, string>("tblTasks", "AssetID"),
                new Tuple<string, string>("tblLogicalDisks", "AssetID"),
                new Tuple<string, string>("tblPrinters", "AssetID"),
                new Tuple<string, string>("tblNetwork", "AssetID"),
                new Tuple<string, string>("tblAdmin", "AssetID"),
                new Tuple<string, string>("tblTCPIPPorts", "AssetID"),
                new Tuple<string, string>("tblDatabases", "AssetID"),
                new Tuple<string, string>("tblAntivirus", "AssetID"),
                new Tuple<string, string>("tblLogicalDrives", "AssetID"),
                new Tuple<string, string>("tblAssetScanningFailed", "AssetId"),
                new Tuple<string, string>("tblWorkflowFormFieldInfo", "associatedid")
            };

            // Adds tblAssetUserDefined1 through tblAssetUserDefined20, giving 38 pairs in total
            // with the 18 listed above.
            for (int index = 1; index <= 20; index++)
            {
                tables.Add(new Tuple<string, string>("tblAssetUserDefined" + index.ToString(), "AssetId"));
            }

            // Builds one aggregate SELECT with a COUNT per pair, e.g. COUNT(AssetID) AS
            // tblHardware, over a derived table that unions the old asset's comps,
            // tblAssetScanningFailed and asset-typed tblWorkflowFormFieldInfo rows; as an
            // aggregate without GROUP BY it yields a single row.
            var selectc = "SELECT " + string.Join(",", tables.Select(t => "COUNT(" + t.Item2 + ") AS " + t.Item1)) +
                              @" FROM (
                                    SELECT strcomputer FROM comps WHERE assetid = @assetId
                                    UNION ALL SELECT AssetID FROM tblAssetScanningFailed WHERE AssetID = @assetId
                                    UNION ALL SELECT associatedid FROM tblWorkflowFormFieldInfo WHERE associatedid = @assetId AND associatedType = 'Asset'
                                ) AS t";

            // Runs against the old id before any rows are moved, so the counts describe the
            // duplicate's data.
            var threeTablesDS = _db.ExecuteDataset(dbConnection, selectc,
                _db.NewDBParameter("@assetId", oldAssetId));

            //select the sum of the rows where we have a field named assetId, and AssetID, to be later used in update query
            var selectText = "UPDATE [dbo].[tblAsset] SET ";

            var parameterList = new List<IDbDataParameter>();
            using (threeTablesDS)
            {
                if (threeTablesDS != null)
                {
                    // Appends one [table] = @table item and its parameter per pair, taking the
                    // value from the single result row by its alias.
                    foreach (var t in tables)
                    {
                        selectText += $"[{t.Item1}] = @{t.Item1},";
                        parameterList.Add((_db.NewDBParameter("@" + t.Item1, threeTablesDS.Rows[0][t.Item1])));
                    }
                }
            }
            // Removes the trailing comma the loop leaves after the last item, here the one
            // following @tblAssetUserDefined20.
            selectText = selectText.TrimEnd().TrimEnd(',');
            selectText += " WHERE AssetId = @assetId";
            parameterList.Add((_db.NewDBParameter("@assetId", newAssetId)));
            // Writes the old asset's counts onto the target's tblAsset row, replacing the target's
            // own values in those columns.
            _db.ExecuteNonQuery(dbConnection, selectText, parameterList.ToArray());

            // update each with a simple blanket asset update
            //general update blanket statement
            const string updateParams = "SET assetid = @newAssetId " +
                                        "WHERE assetid = @oldAssetId";
            // Repoints detail rows one table per statement, each bound to the same old and new
            // ids.
            _db.ExecuteNonQuery(dbConnection, "UPDATE tblSoftware " + updateParams, _db.NewDBParameter("@oldAssetId", oldAssetId), _db.NewDBParameter("@newAssetId", newAssetId));
            _db.ExecuteNonQuery(dbConnection, "UPDATE tblAssetCustom " + updateParams, _db.NewDBParameter("@oldAssetId", oldAssetId), _db.NewDBParameter("@newAssetId", newAssetId));
            // tblWorkOperationLink rows move only while the target has no link rows of its own;
            // otherwise the old asset's links keep the old id.
            _db.ExecuteNonQuery(dbConnection, "UPDATE tblWorkOperationLink SET AssetId = @newAssetId WHERE AssetId = @oldAssetId AND NOT EXISTS (SELECT 1 FROM tblWorkOperationLink WHERE assetid = @newAssetId)", _db.NewDBParameter("@oldAssetId", oldAssetId), _db.NewDBParameter("@newAssetId", newAssetId));
            _db.ExecuteNonQuery(dbConnection, "UPDATE Comps " + updateParams, _db.NewDBParameter("@oldAssetId", oldAssetId), _db.NewDBParameter("@newAssetId", newAssetId));
            _db.ExecuteNonQuery(dbConnection, "UPDATE tblHardware " + updateParams, _db.NewDBParameter("@oldAssetId", oldAssetId), _db.NewDBParameter("@newAssetId", newAssetId));
            _db.ExecuteNonQuery(dbConnection, "UPDATE tblServices " + updateParams, _db.NewDBParameter("@oldAssetId", oldAssetId), _db.NewDBParameter("@newAssetId", newAssetId));
            _db.ExecuteNonQuery(dbConnection, "UPDATE tblWindowsUpdate " + updateParams, _db.NewDBParameter("@oldAssetId", oldAssetId), _db.NewDBParameter("@newAssetId", newAssetId));
            _db.ExecuteNonQuery(dbConnection, "UPDATE tblTasks " + updateParams, _db.NewDBParameter("@oldAssetId", oldAssetId), _db.NewDBParameter("@newAssetId", newAssetId));
            _db.ExecuteNonQuery(dbConnection, "UPDATE tblLogicalDisks " + updateParams, _db.NewDBParameter("@oldAssetId", oldAssetId), _db.NewDBParameter("@newAssetId", newAssetId));
            _db.ExecuteNonQuery(dbConnection, "UPDATE tblPrinters " + updateParams, _db.NewDBParameter("@oldAssetId", oldAssetId), _db.NewDBParameter("@newAssetId", newAssetId));
            _db.ExecuteNonQuery(dbConnection, "UPDATE tblNetwork " + updateParams, _db.NewDBParameter("@oldAssetId", oldAssetId), _db.NewDBParameter("@newAssetId", newAssetId));
            _db.ExecuteNonQuery(dbConnection, "UPDATE tblAdmin " + updateParams, _db.NewDBParameter("@oldAssetId", oldAssetId), _db.NewDBParameter("@newAssetId", newAssetId));
            _db.ExecuteNonQuery(dbConnection, "UPDATE tblTCPIPPorts " + updateParams, _db.NewDBParameter("@oldAssetId", oldAssetId), _db.NewDBParameter("@newAssetId", newAssetId));
            // Cluster node links are repointed through their manager rather than by SQL, on the
            // same connection.
            using (var dbContext = new DatabaseContext(dbConnection))
            {
                _windowsClusterNodeManager.UpdateAssetId(oldAssetId, newAssetId, dbContext);
            }

            // Reads back the target row after the moves; its AssetUnique feeds the tblAssetIdClean
            // update below.
            var selectMergedAsset = @"SELECT AssetUnique, IPAddress, MAC, SerialNumber, AssetName, AssetType, Manufacturer, Model, ManagedBy, ManagedByTime FROM dbo.tblAsset WHERE AssetId = @assetId";
            DataRow assetRow = null;


            // Takes the first row if any; a missing target leaves assetRow null, which skips the
            // credential and cleaned-id steps.
            using (var ds = _db.ExecuteDataset(dbConnection, selectMergedAsset, _db.NewDBParameter("@oldAssetId", oldAssetId), _db.NewDBParameter("@assetId", newAssetId)))
            {
                if (ds != null && ds.Rows.Count > 0)
                {
                    assetRow = ds.Rows[0];
                }
            }

            if (assetRow != null && assetRow.ItemArray.Length != 0)
            {
                // Runs only when the target row exists, because it loads and saves both assets
                // through the asset manager.
                MergeLastCredentialTimestamps(oldAssetId, newAssetId, dbConnection);

                // Update AssetIDCLEANS
                var query = "Update tblAssetIdClean " +
                            $"SET AssetIDClean = @aidc , AssetIDCleanNum = @aidc WHERE AssetID = @assetidnewAsset";
                // AssetUnique of the target is written into both AssetIDClean and AssetIDCleanNum
                // for the target's tblAssetIdClean row.
                parameterList = new List<IDbDataParameter>
                {
                    _db.NewDBParameter("@aidc", assetRow["AssetUnique"]),
                    _db.NewDBParameter("@ipm", assetRow["IPAddress"]),
                    _db.NewDBParameter("@macm", assetRow["MAC"]),
                    _db.NewDBParameter("@serialm", assetRow["SerialNumber"]),
                    _db.NewDBParameter("@namem", assetRow["AssetName"]),
                    _db.NewDBParameter("@typem", assetRow["AssetType"]),
                    _db.NewDBParameter("@manufacturerm", assetRow["Manufacturer"]),
                    _db.NewDBParameter("@modelm", assetRow["Model"]),
                    _db.NewDBParameter("@managedbym", assetRow["ManagedBy"]),
                    _db.NewDBParameter("@assetidnewAsset", newAssetId),
                    _db.NewDBParameter("@managedbytimem", assetRow["ManagedByTime"])
                };
                _db.ExecuteNonQuery(dbConnection, query, parameterList.ToArray());
            }

            // Runs whether or not the target row was found, using the custom record captured at
            // the start.
            _assetChangeTracker.MergeAssetChangeLogOnAssetMerge(oldAssetId, newAssetId, assetCustom);

            // Log the merge in asset comments if we have a message
            if (!string.IsNullOrEmpty(mergeMessage))
            {
                // Inserts with plain SQL setting only assetid and comment, unlike
                // AddMergeLoggingAndComment, which goes through the comment repository.
                _db.ExecuteNonQuery(dbConnection,
                    "INSERT INTO tblAssetComment(assetid,comment) VALUES(@assetid, @comment)",
                    _db.NewDBParameter("@assetid", newAssetId),
                    _db.NewDBParameter("@comment", mergeMessage));
            }
        }

        /// <summary>
        /// Builds the merge comment, logs it against the duplicate asset and saves it as an asset
        /// comment through the repository on the given connection.
        /// </summary>
        public void AddMergeLoggingAndComment(IScanningAsset duplicateAsset,
                                                    IScanningAsset mainAsset,
                                                    IDbConnection dbConnection,
                                                    string message)
        {
            string comment = message.ToStringNullChecked().Trim();
            // A message already starting with "Merged with other asset" in any letter case is kept
            // as is, so a prepared comment is not described twice. Otherwise two lines are
            // appended: message "Checked", duplicate 12/ABC and main 7 give "Checked", "Merged
            // with other asset: 12, ABC", then the IP, MAC and "Main asset:7" line.
            if (!comment.CaseInsensitiveStartsWith("Merged with other asset"))
            {
                // Only a non-empty message gets a separating newline, so an empty one starts
                // directly with the merge text.
                if (comment != string.Empty)
                {
                    comment += Environment.NewLine;
                }

                comment += $"Merged with other asset: {duplicateAsset.AssetID}, {duplicateAsset.AssetUnique}" + Environment.NewLine;
                comment += $"IP Address: {duplicateAsset.IpAddress}, MAC: {duplicateAsset.Mac}, Main asset:{mainAsset.AssetID}";
            }

            Logger.LogSection(LogSection.Resulting, LogLevel.Advanced, duplicateAsset, comment);

            // Attached to the main asset when its numeric id is positive, else to the duplicate;
            // e.g. main 0 and duplicate 12 stores the comment on asset 12.
            var assetComment = new AssetComment()
            {
                AssetId = mainAsset.AssetIdNumeric > 0 ? mainAsset.AssetIdNumeric : duplicateAsset.AssetIdNumeric,
                Comment = comment,
                AddedBy = "Scanning Service"
            };

            using (var dbContext = new DatabaseContext(dbConnection))
            {
                _assetCommentRepository.AddAndSave(assetComment, dbContext);
            }
        }

        /// <summary>
        /// Logs one Info entry comparing a non-Windows main asset, its duplicate and the MACs they
        /// share; either asset being null means nothing is logged.
        /// </summary>
        public void LogNonWindowsAssetsToMerge(IScanningAsset duplicateAsset,
                                                            IScanningAsset mainAsset,
                                                            IEnumerable<string> sharedMacs)
        {
            if (duplicateAsset == null || mainAsset == null)
                return;

            // The main block shows AssetUnique after "#", while the duplicate block shows AssetID
            // and then AssetUnique; null values print as empty text. Being verbatim strings, their
            // line breaks and leading spaces appear in the log as written.
            var mainAssetLog = $@"Asset merged in Asset ID: #{mainAsset.AssetUnique ?? string.Empty} 
                                               IP: {mainAsset.IpAddress ?? string.Empty}
                                               MAC: {mainAsset.Mac ?? string.Empty}
                                               Serial: {mainAsset.SerialNumber ?? string.Empty}";

            var duplicateAssetLog = $@"Duplicate asset Asset ID: #{duplicateAsset.AssetID ?? string.Empty}
                                                     {duplicateAsset.AssetUnique ?? string.Empty} 
                                                      IP: {duplicateAsset.IpAddress ?? string.Empty}
                                                      MAC: {duplicateAsset.Mac ?? string.Empty}
                                                      Serial: {duplicateAsset.SerialNumber ?? string.Empty}";

            // A null MAC list prints as "Shared MACS: " with nothing after it.
            var sharedMacsLog = $@"Shared MACS: {string.Join(", ", sharedMacs ?? new List<string>())}";

            Logger.Info($@"{Environment.NewLine}{mainAssetLog}{Environment.NewLine}{duplicateAssetLog}{Environment.NewLine}{sharedMacsLog}");
        }


        /// <summary>
        /// Logs the scanning asset beside a duplicate read as a database row; a null argument on
        /// either side means nothing is logged.
        /// </summary>
        public void LogWindowsAssetsToMerge(IScanningAsset scanningAsset, DataRow dataRow)
        {
            if (scanningAsset == null || dataRow == null)
                return;

            var AssetIDKeyValue = "AssetID";
            var AssetUniqueKeyValue = "AssetUnique";
            var AssetNameKeyValue = "AssetName";
            var SerialNumberKeyValue = "SerialNumber";
            var ManufacturerKeyValue = "Manufacturer";
            var ModelKeyValue = "Model";
            var AssetTypeKeyValue = "AssetType";
            var MacKeyValue = "MAC";

            // A column missing from the row's table yields empty text instead of an exception. A
            // database NULL arrives as DBNull, which ?? does not replace but which still
            // interpolates as empty text.
            var AssetID = dataRow.Table.Columns.Contains(AssetIDKeyValue) ? dataRow[AssetIDKeyValue] ?? string.Empty : string.Empty;
            var AssetUnique = dataRow.Table.Columns.Contains(AssetUniqueKeyValue) ? dataRow[AssetUniqueKeyValue] ?? string.Empty : string.Empty;
            var AssetName = dataRow.Table.Columns.Contains(AssetNameKeyValue) ? dataRow[AssetNameKeyValue] ?? string.Empty : string.Empty;
            var SerialNumber = dataRow.Table.Columns.Contains(SerialNumberKeyValue) ? dataRow[SerialNumberKeyValue] ?? string.Empty : string.Empty;
            var Manufacturer = dataRow.Table.Columns.Contains(ManufacturerKeyValue) ? dataRow[ManufacturerKeyValue] ?? string.Empty : string.Empty;
            var Model = dataRow.Table.Columns.Contains(ModelKeyValue) ? dataRow[ModelKeyValue] ?? string.Empty : string.Empty;
            var AssetType = dataRow.Table.Columns.Contains(AssetTypeKeyValue) ? dataRow[AssetTypeKeyValue] ?? string.Empty : string.Empty;
            var Mac = dataRow.Table.Columns.Contains(MacKeyValue) ? dataRow[MacKeyValue] ?? string.Empty : string.Empty;


            var mainAssetLog = $@"Asset merged in Asset ID: #{scanningAsset.AssetID ?? string.Empty} 
                                               Asset name: {scanningAsset.AssetName ?? string.Empty}
                                               Asset unique: {scanningAsset.AssetUnique ?? string.Empty}
                                               MAC: {scanningAsset.Mac ?? string.Empty}
                                               Manufacturer: {scanningAsset.Manufacturer ?? string.Empty}
                                               Serial: {scanningAsset.SerialNumber ?? string.Empty}
                                               Model: {scanningAsset.Model ?? string.Empty}
                                               AssetType: {scanningAsset.AssetType}";

            var duplicateAssetLog = $@"Duplicate asset Asset ID: {AssetID}
                                                     Asset name: {AssetName}
                                                      Asset unique: {AssetUnique}
                                                      MAC: {Mac}
                                                      Manufacturer: {Manufacturer}
                                                      Serial: {SerialNumber}
                                                      Model: {Model}
                                                      AssetType: {AssetType}";

            Logger.Info($@"{Environment.NewLine}{mainAssetLog}{Environment.NewLine}{duplicateAssetLog}");
        }


        /// <summary>
        /// Gives the target the latest of each credential timestamp held by either asset, e.g. old
        /// LastseenCredentials 10:00 and target 09:00 leaves the target at 10:00. Both assets are
        /// loaded and the target saved within one context.
        /// </summary>
        private void MergeLastCredentialTimestamps(int oldAssetId, int newAssetId, IDbConnection dbConnection)
        {
            using (var dbContext = new DatabaseContext(dbConnection))
            {
                var oldAsset = _assetManager.GetAsset(oldAssetId, dbContext);
                var targetAsset = _assetManager.GetAsset(newAssetId, dbContext);
                List<Asset> list = new List<Asset> { oldAsset, targetAsset };
                // The descending sort puts the larger value first; if the property is nullable,
                // null sorts last, so a value on either asset wins over a null.
                targetAsset.LastseenCredentials = list.OrderByDescending(a => a.LastseenCredentials).FirstOrDefault()?.LastseenCredentials;
                targetAsset.LasttriedCredentials = list.OrderByDescending(a => a.LasttriedCredentials).FirstOrDefault()?.LasttriedCredentials;
                targetAsset.LasttriggeredCredentials = list.OrderByDescending(a => a.LasttriggeredCredentials).FirstOrDefault()?.LasttriggeredCredentials;
                _assetManager.UpdateAndSave(targetAsset, dbContext);
            }
        }

    }
}
