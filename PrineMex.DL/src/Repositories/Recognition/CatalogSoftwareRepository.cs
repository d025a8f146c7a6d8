/*
 * Reads and writes the catalog-normalization state of installed-software records for Windows,
 * macOS and Linux inventories. Entity Framework queries over ICatalogSoftwareRelation sets choose
 * candidate ids by catalog link and LastNormalizationAttempt. The GetRaw...DataToNormalize methods
 * then load recognition rule rows and inventory rows through raw SQL on one opened IDB connection,
 * and attach each asset's rules to each of its inventory rows. The SaveCatalogSoftwareIdFor...
 * methods write the resulting catalog links back, and UpdateTimestamps stamps the attempt so the
 * one-hour window keeps those records from being selected again at once. Two private helpers map
 * an entity name or an AssetTypes value onto the same three catalog link tables.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using Microsoft.EntityFrameworkCore;

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using PrineMex.Domain.Interfaces;
using PrineMex.Utilities;

namespace PrineMex.DL.Repositories.Recognition
{
    /// <summary>
    /// Mixes two data paths: EF contexts opened per call through ContextManager for reads of typed
    /// sets, and SQL text run through a caller-supplied IDB for bulk reads, updates and deletes.
    /// </summary>
    public class CatalogSoftwareRepository : RepositoryBase<CatalogSoftware>, ICatalogSoftwareRepository
    {
        public CatalogSoftwareRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Returns ids of relation rows that need a first or retried normalization. A row qualifies
        /// if it has no catalog link, was never attempted, or was last attempted at least an hour
        /// ago. So a row linked to the catalog is still returned once its last attempt is old
        /// enough.
        /// </summary>
        public List<int> GetNewSoftwareIdsToNormalize<T>()
            where T : class, ICatalogSoftwareRelation
        {

            // Cutoff for retries. Example: called at 10:30 UTC, a row last attempted at 09:30
            // qualifies and one attempted at 09:31 does not.
            DateTime lastNormalizationAttemptDate = DateTime.UtcNow.AddHours(-1);
            using (var contextManager = new ContextManager(DbContextFactory))
            {
                // Ordering by AssetId keeps each asset's rows next to each other in the returned
                // id list. Rows are read without tracking because only the ids are projected.
                return contextManager.Context.Set<T>()
                .AsNoTracking()
                .Where(f =>
                    f.CatalogSoftwareId == null
                    || f.LastNormalizationAttempt == null
                    || f.LastNormalizationAttempt <= lastNormalizationAttemptDate)
                .OrderBy(x => x.AssetId)
               .Select(x => x.Id)
               .ToList();
            }
        }

        /// <summary>
        /// Records already linked to the catalog whose last attempt is not newer than the reference
        /// time (or that have none) are due to be normalized again.
        /// </summary>
        public List<int> GetExistingSoftwareIdsToNormalize<T>(DateTime referenceDateTime)
            where T : class, ICatalogSoftwareRelation
        {
            // Unlike GetNewSoftwareIdsToNormalize, only rows that already carry a
            // CatalogSoftwareId are considered, and the caller supplies the cutoff instead of a
            // fixed hour.
            using (var contextManager = new ContextManager(DbContextFactory))
            {
                return contextManager.Context.Set<T>()
                    .AsNoTracking()
                    .Where(f => f.CatalogSoftwareId != null
                        && (f.LastNormalizationAttempt == null || f.LastNormalizationAttempt <= referenceDateTime))
                    .OrderBy(x => x.AssetId)
                    .Select(x => x.Id)
                    .ToList();
            }
        }

        /// <summary>
        /// Stamps LastNormalizationAttempt with the database server's UTC time on the given rows,
        /// so the cutoff filters in the two id queries skip them until they age past the cutoff.
        /// Throws ArgumentOutOfRangeException from GetTableName for any T other than the three
        /// mapped inventory types.
        /// </summary>
        public void UpdateTimestamps<T>(IDB db, IList<int> softwareIds)
            where T : class, ICatalogSoftwareRelation
        {
            using (var contextManager = new ContextManager(DbContextFactory))
            {
                // The key column differs per table: the inline table behind
                // SoftwareInlineInventory is keyed by SoftwareId here, the others by Id.
                string idName = "Id";
                if (typeof(T).Name == nameof(SoftwareInlineInventory))
                {
                    idName = "SoftwareId";
                }

                // The id list is inlined as a comma-separated literal, so [3, 8] becomes "WHERE Id
                // in (3,8)".
                db.ExecuteNonQuery(
                    $"""
                        UPDATE {GetTableName(typeof(T).Name)} 
                            SET LastNormalizationAttempt = getUtcDate() 
                            WHERE {idName} in ({string.Join(",", softwareIds)})
                    """);
            }
        }

        /// <summary>
        /// Parses every asset id as a long with the invariant culture and joins them with commas,
        /// so ["12", "007"] yields "12,7". A non-numeric id throws FormatException and one outside
        /// the long range throws OverflowException, before any SQL is sent.
        /// </summary>
        private static string JoinAssetIds(IEnumerable<string> assetIds)
        {
            return string.Join(",", assetIds.Select(id => long.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Maps an entity type name to its catalog link table. Any other name throws
        /// ArgumentOutOfRangeException. getTableName below maps AssetTypes values onto the same
        /// three tables.
        /// </summary>
        private string GetTableName(string entityName)
        {
            return entityName switch
            {
                nameof(SoftwareInlineInventory) => "CatalogSoftwareAssets",
                nameof(SoftwareMacOsInventory) => "CatalogSoftwareMacOsSoftwareItems",
                nameof(SoftwareLinuxInventory) => "CatalogSoftwareLinuxPackages",
                _ => throw new ArgumentOutOfRangeException(nameof(entityName), entityName, null)
            };
        }

        /// <summary>
        /// Loads Windows registry software rows with their recognition rules attached. When
        /// assetIds is null, softwareIds select the rule rows, and the assets those rules belong to
        /// select the inventory. Every qualifying software row of those assets is then returned,
        /// not only the requested ids. Example: ids [5, 9] matching rules on assets 100 and 200
        /// load all software of assets 100 and 200.
        /// </summary>
        public List<SoftwareInventoryLookup> GetRawWindowsSoftwareDataToNormalize(IDB db, IList<int> softwareIds, bool isUpdate = false, IList<string> assetIds = null)
        {
            // Returns an empty list when neither softwareIds nor assetIds has elements, before any
            // connection is opened.
            if (softwareIds.IsNullOrEmpty() && assetIds.IsNullOrEmpty())
            {
                return new List<SoftwareInventoryLookup>(0);
            }

            using (var connection = db.NewDbConnection(95))
            {
                connection.Open();

                var query = """
                                SELECT * 
                                FROM dbo.fnCatalog_ConditionExecute(default)
                            """;

                // A non-null assetIds list takes precedence over softwareIds for filtering the
                // rule rows.
                query += assetIds == null
                            ? $"WHERE SoftwareId IN ({string.Join(",", softwareIds)})"
                            : $"WHERE AssetId IN ({JoinAssetIds(assetIds)})";

                // A null dataset from ExecuteDataset becomes an empty list, so the following steps
                // never see null.
                var lookupData = db.ExecuteDataset(connection, query)?.DataTableToListAndKeepNullValue<SoftwareRecognitionLookup>() ?? new List<SoftwareRecognitionLookup>(0);
                // Groups rule rows by asset. Indexing an ILookup with a missing key yields an
                // empty sequence, so assets without rules get an empty list later rather than an
                // exception.
                var lookup = lookupData.ToLookup(x => x.AssetId);

                if (assetIds == null)
                {
                    // When no asset ids are given, the inventory query is limited to assets that
                    // have at least one matching rule. If none match, an empty list is returned.
                    assetIds = lookup.Select(x => x.Key).ToList();
                    if (assetIds.Count == 0)
                    {
                        return new List<SoftwareInventoryLookup>(0);
                    }
                }

                // The INNER JOIN on fnGetFilterLink keeps only registry rows that have a link row
                // and provides the NormalizationRelations column. Rows without a ProgramName are
                // skipped. Column aliases must match SoftwareInventoryLookup property names for
                // DataTableToListAndKeepNullValue to fill them.
                var inventoryList = db.ExecuteDataset(connection, $"""
                                                                SELECT a.AssetId as AssetId,
                                                                        aa.ProgramName AssetAttributeProgramName,
                                                                        aa.Version AssetAttributeVersion,
                                                                        aa.Publisher AssetAttributePublisher,
                                                                        wrs.WindowsRegistrySoftwareId as Id,
                                                                        wrs.ProgramName WindowsRegistrySoftwareProgramName,
                                                                        wrs.Version WindowsRegistrySoftwareVersion,
                                                                        wrs.Publisher WindowsRegistrySoftwarePublisher,
                                                                        p.Name as PackageName,
                                                                        p.Version as PackageVersion,
                                                                        p.Vendor as PackageVendor,
                                                                        cs.PackageId as CatalogSoftwarePackageId,
                                                                        cs.ProgramName CatalogSoftwareProgramName,
                                                                        cs.Version CatalogSoftwareVersion,
                                                                        cs.Publisher CatalogSoftwarePublisher,
                                                                        cs.Architecture CatalogSoftwareArchitecture,
                                                                        cs.Language CatalogSoftwareLanguage,
                                                                        cs.ExtraParsedFields CatalogSoftwareExtraParsedFields,
                                                                        l.AllRelations as NormalizationRelations,
                                                                        wrs.InstallDate as InstallDate,
                                                                        wrs.UninstallPath as InstallLocation
                                                                FROM InventoryWindowsRegistrySoftware wrs
                                                                LEFT JOIN AssetAttribute aa ON wrs.AssetAttributeId = aa.Id
                                                                LEFT JOIN Package p ON wrs.PackageId = p.Id 
                                                                LEFT JOIN CatalogSoftware cs ON cs.Id = wrs.CatalogSoftwareId
                                                                INNER Join fnGetFilterLink(45163, 0) l ON wrs.Id = l.APK
                                                                LEFT JOIN Asset a ON a.Asset_Id = wrs.Asset_Id
                                                                WHERE wrs.ProgramName IS NOT NULL
                                                                AND WRS.AssetId IN ({JoinAssetIds(assetIds)})
                                                            """)?.DataTableToListAndKeepNullValue<SoftwareInventoryLookup>() ?? new List<SoftwareInventoryLookup>(0);
                // Each inventory row receives its own list copy of its asset's rule rows.
                foreach (var si in inventoryList)
                {
                    si.SoftwareRecognitions = lookup[si.AssetId].ToList();
                }

                return inventoryList;
            }
        }

        /// <summary>
        /// Same flow as the Windows loader but over Linux packages. The empty-assetIds check here
        /// runs after both branches, so an empty list passed by the caller also returns an empty
        /// result.
        /// </summary>
        public List<SoftwareInventoryLookup> GetRawLinuxSoftwareDataToNormalize(IDB db, IList<int> softwareIds, bool isUpdate = false, IList<string> assetIds = null)
        {
            if (softwareIds.IsNullOrEmpty() && assetIds.IsNullOrEmpty())
            {
                return new List<SoftwareInventoryLookup>(0);
            }

            using (var connection = db.NewDbConnection(140))
            {
                connection.Open();

                var query = """
                                SELECT * 
                                FROM dbo.fnCatalog_ConditionExecute(default)
                            """;

                query += assetIds == null ? $"WHERE SoftwareId IN ({string.Join(",", softwareIds)})" : $"WHERE AssetId IN ({JoinAssetIds(assetIds)})";

                var lookupData = db.ExecuteDataset(connection, query)?.DataTableToListAndKeepNullValue<SoftwareRecognitionLookup>() ?? new List<SoftwareRecognitionLookup>(0);
                var lookup = lookupData.ToLookup(x => x.AssetId);

                // Falls back to the assets found in the rule rows, as in the Windows loader.
                if (assetIds == null)
                {
                    assetIds = lookup.Select(x => x.Key).ToList();
                }

                if (assetIds.Count == 0)
                {
                    return new List<SoftwareInventoryLookup>(0);
                }

                // Each package row is joined to its install records and their items through LEFT
                // JOINs, so one package can yield several rows, one per install or item
                // combination. Description and InstallDetails both carry the install name.
                var inventoryList = db.ExecuteDataset(connection, $"""
                                                                SELECT l.APK AS Id,
                                                                    a.AssetId,
                                                                    lpi.Name AS Description,
                                                                    lpi.Name AS InstallDetails,
                                                                    p.Name as PackageName,
                                                                    p.Version as PackageVersion,
                                                                    p.Vendor as PackageVendor,
                                                                    cs.PackageId as CatalogSoftwarePackageId,
                                                                    cs.ProgramName as CatalogSoftwareProgramName,
                                                                    cs.Version as CatalogSoftwareVersion,
                                                                    cs.Publisher as CatalogSoftwarePublisher,
                                                                    cs.Architecture as CatalogSoftwareArchitecture,
                                                                    cs.Language as CatalogSoftwareLanguage,
                                                                    cs.ExtraParsedFields as CatalogSoftwareExtraParsedFields,
                                                                    l.AllRelations as NormalizationRelations,
                                                                    lp.InstallDate as InstallDate,
                                                                    lp.InstallLocation as InstallLocation
                                                                FROM OperatingSystemLinuxPackage lp -- package
                                                                LEFT JOIN CatalogSoftware cs ON cs.Id = lp.CatalogSoftwareId
                                                                LEFT JOIN Package p ON lp.PackageId = p.id
                                                                INNER JOIN fnGetFilterLink(45164, 0) l ON lp.Id = l.APK
                                                                LEFT JOIN Asset a ON a.Asset_Id = lp.Asset_id
                                                                LEFT JOIN OperatingSystemLinuxPackageInstall lpi ON lpi.OperatingSystemLinuxPackageId = lp.OperatingSystemLinuxPackageId -- installed
                                                                LEFT JOIN OperatingSystemLinuxPackageInstallItem lpii ON lpi.OperatingSystemLinuxPackageInstallId = lpii.OperatingSystemLinuxPackageInstallId
                                                                WHERE a.AssetId IN ({JoinAssetIds(assetIds)})
                                                            """)?.DataTableToListAndKeepNullValue<SoftwareInventoryLookup>() ?? new List<SoftwareInventoryLookup>(0);

                // Attaches the asset's rules to every row, including duplicates produced by the
                // install joins.
                foreach (var si in inventoryList)
                {
                    si.SoftwareRecognitions = lookup[si.AssetId].ToList();
                }

                return inventoryList;
            }
        }

        /// <summary>
        /// Same flow as the Linux loader, over the macOS inventory tables.
        /// </summary>
        public List<SoftwareInventoryLookup> GetRawMacOsSoftwareDataToNormalize(IDB db, IList<int> softwareIds, bool isUpdate = false, IList<string> assetIds = null)
        {
            if (softwareIds.IsNullOrEmpty() && assetIds.IsNullOrEmpty())
            {
                return new List<SoftwareInventoryLookup>(0);
            }

            using (var connection = db.NewDbConnection(185))
            {
                connection.Open();

                var query = """
                                SELECT * 
                                FROM dbo.fnCatalog_ConditionExecute(default)
                            """;

                query += assetIds == null
                            ? $"WHERE SoftwareId IN ({string.Join(",", softwareIds)})"
                            : $"WHERE AssetId IN ({JoinAssetIds(assetIds)})";

                var lookupData = db.ExecuteDataset(connection, query)?.DataTableToListAndKeepNullValue<SoftwareRecognitionLookup>() ?? new List<SoftwareRecognitionLookup>(0);
                var lookup = lookupData.ToLookup(x => x.AssetId);

                if (assetIds == null)
                {
                    assetIds = lookup.Select(x => x.Key).ToList();
                }

                if (assetIds.Count == 0)
                {
                    return new List<SoftwareInventoryLookup>(0);
                }

                // Unlike the other two loaders, every join here is INNER, including
                // CatalogSoftware, so only software rows already linked to a catalog entry and
                // matched to an inventory device by IP address and name are returned.
                var inventoryList = db.ExecuteDataset(connection, $"""
                                                                SELECT l.APK AS Id,
                                                                    cs.AssetId,
                                                                    cs.ProgramName as CatalogSoftwareProgramName,
                                                                    cs.Version as CatalogSoftwareVersion,
                                                                    cs.PackageId as CatalogSoftwarePackageId,
                                                                    cs.PackageVersion as CatalogSoftwarePackageVersion,
                                                                    cs.Publisher as CatalogSoftwarePublisher,
                                                                    cs.Architecture as CatalogSoftwareArchitecture,
                                                                    cs.Language as CatalogSoftwareLanguage,
                                                                    cs.ExtraParsedFields as CatalogSoftwareExtraParsedFields,
                                                                    l.AllRelations as NormalizationRelations,
                                                                    si.Timestamp InstallDate
                                                                    FROM InventoryDevice d
                                                                    INNER JOIN InventorySoftware si ON d.IpAddress = si.IpAddress AND d.Name = si.DeviceName
                                                                    INNER JOIN Asset a ON a.Asset_Id = si.Asset_Id
                                                                    INNER JOIN CatalogSoftware cs ON cs.Id = si.CatalogSoftwareId
                                                                    INNER JOIN fnGetFilterLink(45173, 0) l ON si.Id = l.APK
                                                                    WHERE si.AssetId IN ({JoinAssetIds(assetIds)})
                                                            """)?.DataTableToListAndKeepNullValue<SoftwareInventoryLookup>() ?? new List<SoftwareInventoryLookup>(0);

                foreach (var si in inventoryList)
                {
                    si.SoftwareRecognitions = lookup[si.AssetId].ToList();
                }

                return inventoryList;
            }
        }

        /// <summary>
        /// Links Windows registry rows to catalog entries: each CatalogSoftware contributes one
        /// UPDATE setting its Id on the rows whose WindowsRegistrySoftwareId is in its SoftwareIds.
        /// All statements are concatenated and sent as one batch in a single call.
        /// </summary>
        public void SaveCatalogSoftwareIdForWindowsSoftware(IDB db, IList<CatalogSoftware> catalogSoftware)
        {
            var query = new StringBuilder();
            foreach (var item in catalogSoftware)
            {
                // An entry whose SoftwareIds is empty produces an empty IN list in its statement.
                query.Append($"""
                                UPDATE InventoryWindowsRegistrySoftware 
                                    SET CatalogSoftwareId = {item.Id} 
                                    WHERE WindowsRegistrySoftwareId in ({string.Join(",", item.SoftwareIds)})
                              """
                            );
            }

            db.ExecuteNonQuery(query.ToString());
        }

        /// <summary>
        /// Repoints every row in the asset type's catalog link table from the old catalog id to the
        /// new one. An unsupported asset type throws in getTableName before any SQL runs.
        /// </summary>
        public void ChangeCatalogSoftwareIdOnSoftware(IDB db, AssetTypes assetType, long oldCatalogSoftwareId, long newCatalogSoftwareId)
        {
            var tableName = getTableName(assetType);

            var query = $"""
                            UPDATE {tableName}
                                SET CatalogSoftwareId = {newCatalogSoftwareId} 
                                WHERE CatalogSoftwareId = {oldCatalogSoftwareId}
                        """;

            db.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Deletes the listed catalog entries that no row of the asset type's link table still
        /// references. An empty list returns at once.
        /// </summary>
        public void DeleteCatalogSoftwareIfNotLinked(IDB db, AssetTypes assetType, IList<long> ids)
        {
            if (!ids.Any())
            {
                return;
            }

            var tableName = getTableName(assetType);

            // One DELETE is issued for each group that Slice(100) yields, so a long id list is
            // never placed into a single IN clause.
            foreach (var item in ids.Slice(100))
            {
                // The NOT EXISTS subquery correlates on CatalogSoftware.Id, so an id in the list
                // that is still referenced in the link table survives the delete.
                var query = $"""
                                DELETE FROM dbo.CatalogSoftware 
                                WHERE NOT EXISTS (Select 1 from dbo.{tableName} where CatalogSoftwareId = CatalogSoftware.Id)
                                    AND Id in ({string.Join(',', item)})
                            """;

                db.ExecuteNonQuery(query);
            }

        }

        /// <summary>
        /// Maps an asset type to its catalog link table. Any other AssetTypes value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string getTableName(AssetTypes assetType)
        {
            return assetType switch
            {
                AssetTypes.Windows => "CatalogSoftwareAssets",
                AssetTypes.Macintosh => "CatalogSoftwareMacOsSoftwareItems",
                AssetTypes.Linux => "CatalogSoftwareLinuxPackages",
                _ => throw new ArgumentOutOfRangeException(nameof(assetType), assetType, "Atm only software (macos) and Linux software are supported"),
            };
        }

        /// <summary>
        /// Linux counterpart of SaveCatalogSoftwareIdForWindowsSoftware, matching rows by
        /// OperatingSystemLinuxPackageId.
        /// </summary>
        public void SaveCatalogSoftwareIdForLinuxSoftware(IDB db, IList<CatalogSoftware> catalogSoftware)
        {
            var query = new StringBuilder();
            foreach (var item in catalogSoftware)
            {
                query.Append($"""
                                UPDATE OperatingSystemLinuxPackage 
                                    SET CatalogSoftwareId = {item.Id} 
                                    WHERE OperatingSystemLinuxPackageId in ({string.Join(",", item.SoftwareIds)})
                              """
                            );
            }

            db.ExecuteNonQuery(query.ToString());
        }

        /// <summary>
        /// macOS counterpart of SaveCatalogSoftwareIdForWindowsSoftware, matching InventorySoftware
        /// rows by SoftwareId.
        /// </summary>
        public void SaveCatalogSoftwareIdForMacOsSoftware(IDB db, IList<CatalogSoftware> catalogSoftware)
        {
            var query = new StringBuilder();
            foreach (var item in catalogSoftware)
            {
                query.Append($"""
                                UPDATE InventorySoftware 
                                    SET CatalogSoftwareId = {item.Id} 
                                    WHERE SoftwareId in ({string.Join(",", item.SoftwareIds)})
                              """
                            );
            }

            db.ExecuteNonQuery(query.ToString());
        }

        /// <summary>
        /// Builds a map from RawHash to catalog Id for one asset type, loading the whole filtered
        /// set into memory. Two entries of that type with the same RawHash make ToDictionary throw
        /// ArgumentException.
        /// </summary>
        public Dictionary<string, long> LoadCatalogSoftwareData(AssetTypes assetType)
        {
            using (var contextManager = new ContextManager(DbContextFactory))
            {
                return contextManager.Context.Set<CatalogSoftware>()
                    .Where(x =>
                        x.AssetType == (int)assetType

                    ).ToDictionary(k => k.RawHash, v => v.Id);

            }
        }

        /// <summary>
        /// Removes all catalog data. It clears the links and attempt stamps on all six inventory
        /// and link tables, empties CatalogSoftware, and restarts its identity so new entries are
        /// numbered from the reseed value again.
        /// </summary>
        public void ClearAndResetCatalogSoftware(IDB db)
        {
            // The links are nulled before the truncate, so no inventory row is left pointing at a
            // catalog id that no longer exists. Clearing LastNormalizationAttempt makes every row
            // qualify for GetNewSoftwareIdsToNormalize again.
            db.ExecuteNonQuery(
                """
                UPDATE CatalogSoftwareAssets 
                    SET CatalogSoftwareId = NULL, LastNormalizationAttempt = NULL --reset inline software
                UPDATE InventoryWindowsRegistrySoftware  
                    SET CatalogSoftwareId = NULL, LastNormalizationAttempt = NULL --reset inventory windows registry software
                UPDATE InventorySoftware 
                    SET CatalogSoftwareId = NULL, LastNormalizationAttempt = NULL --reset macos software
                UPDATE CatalogSoftwareMacOsSoftwareItems 
                    SET CatalogSoftwareId = NULL, LastNormalizationAttempt = NULL --reset catalog macos software
                UPDATE OperatingSystemLinuxPackage 
                    SET CatalogSoftwareId = NULL, LastNormalizationAttempt = NULL --reset linux software
                UPDATE CatalogSoftwareLinuxPackages 
                    SET CatalogSoftwareId = NULL, LastNormalizationAttempt = NULL --reset catalog linux software

                truncate table CatalogSoftware

                DBCC CHECKIDENT('CatalogSoftware', reseed, 0)
                """
            );
        }
    }
}
