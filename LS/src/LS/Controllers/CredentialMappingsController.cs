/*
 * Loads credential mappings from the database and keeps an in-memory dictionary of them, keyed by
 * the mapping type number, an underscore and the item ID (for example "2_15"). Two SQL builders
 * return rows with the same ten columns: one for every mapping, one for a single item.
 * GetCredentialMappings groups the full row set by that key and turns each group into a
 * CredentialMapping through CreateCredentialMapping. The other methods read or edit the dictionary
 * held by CacheController under CacheItem.CredentialMappings, which is the shared state. Most of
 * them change it in place, and the Cloned readers hand out copies instead.
 */
using LS.Enums;
using LS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace LS.Controllers
{
    /// <summary>
    /// Static helpers only. Every mutating method works directly on the cached dictionary instance,
    /// so changes become visible to all readers of the cache at once.
    /// </summary>
    public class CredentialMappingsController
    {
        /// <summary>
        /// Returns one row per mapping and linked credential, across eight sources combined with
        /// UNION ALL. The type column holds 1 to 8 and is later cast to CredentialMappingType, so
        /// these literals must stay in line with the enum values. Each branch is capped by TOP
        /// 100000.
        /// </summary>
        internal static DataTable LoadAllCredentialMappings()
        {
            // The scan server list is used only for its row count. With more than one server, the
            // range, AWS, Office 365, Azure and Intune mappings get the server name added so equal
            // targets on different servers stay distinct.
            var servers = DB.GetDataFromCache(false,30,"web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername");

            return
                DB.ExecuteDataset(
                    @"SELECT * FROM (
                        SELECT icon, type, mapping, CredID, Credname, itemID, Credtype, Priority, firstorder, Servername
                        FROM (	
		                    SELECT TOP 100000 'network.png' AS icon, 1 AS type, tsysUniqueIPCredentials.IPAddress AS mapping, tsysCredentials.CredID, 
                                                    tsysCredentials.Credname, tsysUniqueIPCredentials.IPAddress AS itemID, tsysCredentials.Credtype, tsysUniqueIPCredentials.Priority,
                                                    CAST(SUBSTRING(tsysUniqueIPCredentials.IPAddress, 1, CHARINDEX('.', tsysUniqueIPCredentials.IPAddress) - 1) AS INT) 
                                                    + CAST(SUBSTRING(tsysUniqueIPCredentials.IPAddress, CHARINDEX('.', tsysUniqueIPCredentials.IPAddress) + 1, CHARINDEX('.', 
                                                    SUBSTRING(tsysUniqueIPCredentials.IPAddress, CHARINDEX('.', tsysUniqueIPCredentials.IPAddress) + 1, LEN(tsysUniqueIPCredentials.IPAddress))) - 1) 
                                                    AS INT) AS firstorder, '' AS Servername
		                    FROM tsysUniqueIPCredentials 
		                    JOIN tsysCredentials ON tsysUniqueIPCredentials.CredID = tsysCredentials.CredID
		                    WHERE tsysUniqueIPCredentials.IPAddress != '' AND tsysUniqueIPCredentials.IPAddress IS NOT NULL
                            UNION ALL
                            SELECT TOP 100000 'network.gif' AS icon, 2 AS type, tsysIPScanRanges.Ipstart + ' - ' + tsysIPScanRanges.Ipend" + (servers.Rows.Count > 1 ? " + ' (' + tsysIPScanRanges.Servername + ')'" : "") + @" AS mapping, 
                                                    CASE WHEN tsysIPRangeCredentials.CredID IS NULL THEN 0 ELSE tsysIPRangeCredentials.CredID END AS CredID, tsysCredentials_1.Credname, 
                                                    CONVERT(nvarchar, tsysIPScanRanges.IprangeID) AS itemID, tsysCredentials_1.Credtype, tsysIPRangeCredentials.Priority,CAST(" + ((bool)CacheController.GetFromCache(CacheItem.IsSqlServer) ? "CASE WHEN ISNUMERIC(LTRIM(RTRIM(SUBSTRING(tsysIPScanRanges.Ipstart, 1, CHARINDEX('.', tsysIPScanRanges.Ipstart) - 1)))) = 1 THEN LTRIM(RTRIM(SUBSTRING(tsysIPScanRanges.Ipstart, 1, CHARINDEX('.', tsysIPScanRanges.Ipstart) - 1))) ELSE '0' END" : "LTRIM(RTRIM(SUBSTRING(tsysIPScanRanges.Ipstart, 1, CHARINDEX('.', tsysIPScanRanges.Ipstart) - 1)))") + @" AS INT) AS firstorder, tsysIPScanRanges.Servername FROM tsysIPScanRanges 
		                    LEFT JOIN tsysIPRangeCredentials ON tsysIPRangeCredentials.IPrangeID = tsysIPScanRanges.IprangeID 
		                    LEFT JOIN tsysCredentials AS tsysCredentials_1 ON tsysCredentials_1.CredID = tsysIPRangeCredentials.CredID
		                    WHERE tsysIPScanRanges.Ipstart != '' AND tsysIPScanRanges.Ipstart IS NOT NULL AND tsysIPScanRanges.Ipend != '' AND tsysIPScanRanges.Ipend IS NOT NULL
		                    UNION ALL
		                    SELECT TOP 100000 'evsuccess.png' AS icon, 3 AS type, tsysUniqueWindowsCredentials.AssetUnique AS mapping, tsysCredentials_3.CredID, 
                                                    tsysCredentials_3.Credname, tsysUniqueWindowsCredentials.AssetUnique AS itemID, tsysCredentials_3.Credtype, 0 AS Priority, '' AS firstorder,
                            '' AS Servername FROM tsysUniqueWindowsCredentials 
		                    JOIN tsysCredentials AS tsysCredentials_3 ON tsysUniqueWindowsCredentials.CredID = tsysCredentials_3.CredID      
                            UNION ALL
                            SELECT TOP 100000 'domain.gif' AS icon, 4 AS type, tsysDomainCredentials.DomainName AS mapping, tsysDomainCredentials.CredID, 
                                                    tsysCredentials_2.Credname, tsysDomainCredentials.DomainName AS itemID, tsysCredentials_2.Credtype, tsysDomainCredentials.Priority, '' AS firstorder
                            , '' AS Servername FROM tsysDomainCredentials 
		                    JOIN tsysCredentials AS tsysCredentials_2 ON tsysDomainCredentials.CredID = tsysCredentials_2.CredID
                            UNION ALL
                            SELECT TOP 100000 'aws16.png' AS icon, 5 AS type, tsysAWSRegion.Name" + (servers.Rows.Count > 1 ? " + ' (' + tsysAWSScanningRegion.Servername + ')'" : "") + @" AS mapping, 
                            CASE WHEN tsysCredentials_3.CredID IS NULL THEN 0 ELSE tsysCredentials_3.CredID END AS CredID, 
                            tsysCredentials_3.Credname, CONVERT(nvarchar, tsysAWSScanningRegion.ScanningRegionId) AS itemID, tsysCredentials_3.Credtype, tsysAWSScanningRegionCredential.Priority, '' AS firstorder
                            , tsysAWSScanningRegion.Servername FROM tsysAWSScanningRegion 
                            JOIN tsysAWSRegion ON tsysAWSRegion.RegionId = tsysAWSScanningRegion.RegionId
                            LEFT JOIN tsysAWSScanningRegionCredential ON tsysAWSScanningRegion.ScanningRegionId = tsysAWSScanningRegionCredential.ScanningRegionId
                            LEFT JOIN tsysCredentials AS tsysCredentials_3 ON tsysAWSScanningRegionCredential.CredId = tsysCredentials_3.CredID
                            UNION ALL
                            SELECT TOP 100000 'office365_16.png' AS icon, 6 AS type, '' " + (servers.Rows.Count > 1 ? " + tsysO365ScanningTarget.Servername" : "") + @" AS mapping, 
                            CASE WHEN tsysCredentials_4.CredID IS NULL THEN 0 ELSE tsysCredentials_4.CredID END AS CredID, 
                            tsysCredentials_4.Credname, CONVERT(nvarchar, tsysO365ScanningTarget.ScanningTargetId) AS itemID, tsysCredentials_4.Credtype, tsysO365ScanningTargetCredential.Priority, '' AS firstorder
                            , tsysO365ScanningTarget.Servername FROM tsysO365ScanningTarget 
                            LEFT JOIN tsysO365ScanningTargetCredential ON tsysO365ScanningTarget.ScanningTargetId = tsysO365ScanningTargetCredential.ScanningTargetId
                            LEFT JOIN tsysCredentials AS tsysCredentials_4 ON tsysO365ScanningTargetCredential.CredId = tsysCredentials_4.CredID
                            UNION ALL
                            SELECT TOP 100000 'azure16.png' AS icon, 7 AS type, '' " + (servers.Rows.Count > 1 ? " + tsysAzureScanningTarget.Servername" : "") + @" AS mapping, 
                            CASE WHEN tsysCredentials_5.CredID IS NULL THEN 0 ELSE tsysCredentials_5.CredID END AS CredID, 
                            tsysCredentials_5.Credname, CONVERT(nvarchar, tsysAzureScanningTarget.ScanningTargetId) AS itemID, tsysCredentials_5.Credtype, tsysAzureScanningTargetCredential.Priority, '' AS firstorder
                            , tsysAzureScanningTarget.Servername FROM tsysAzureScanningTarget 
                            LEFT JOIN tsysAzureScanningTargetCredential ON tsysAzureScanningTarget.ScanningTargetId = tsysAzureScanningTargetCredential.ScanningTargetId
                            LEFT JOIN tsysCredentials AS tsysCredentials_5 ON tsysAzureScanningTargetCredential.CredId = tsysCredentials_5.CredID
                            UNION ALL
                            SELECT TOP 100000 'intune16.png' AS icon, 8 AS type, '' " + (servers.Rows.Count > 1 ? " + tsysIntuneScanningTarget.Servername" : "") + @" AS mapping,
                            CASE WHEN tsysCredentials_6.CredID IS NULL THEN 0 ELSE tsysCredentials_6.CredID END AS CredID,
                            tsysCredentials_6.Credname, CONVERT(nvarchar, tsysIntuneScanningTarget.Id) AS itemID, tsysCredentials_6.Credtype, tsysIntuneScanningTargetCredential.Priority, '' AS firstorder
                            , tsysIntuneScanningTarget.Servername FROM tsysIntuneScanningTarget
                            LEFT JOIN tsysIntuneScanningTargetCredential ON tsysIntuneScanningTarget.Id = tsysIntuneScanningTargetCredential.ScanningTargetId
                            LEFT JOIN tsysCredentials AS tsysCredentials_6 ON tsysIntuneScanningTargetCredential.CredId = tsysCredentials_6.CredID
                        ) AS X
                    ) results ORDER BY type,firstorder,mapping,Priority");
        }

        internal static DataTable LoadCredentialMapping(CredentialMappingType type, string id)
        {
            // As in the full load, the server count only decides whether server names are added to
            // the mapping text.
            var servers = DB.GetDataFromCache(false, 30, "web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername");

            var sql = "";

            // Each case selects exactly one source table pair and filters it on that source's own
            // identifier column. Examples are the IP address text, the range ID, the asset key or
            // the domain name.
            switch (type)
            {
                // The id here is the IP address string itself, matched exactly.
                case CredentialMappingType.IPAddress:
                    // Uses the same firstorder arithmetic as the full query: the first two octets
                    // are added together.
                    sql = @"SELECT TOP 100000 'network.png' AS icon, 1 AS type, tsysUniqueIPCredentials.IPAddress AS mapping, tsysCredentials.CredID, 
                                tsysCredentials.Credname, tsysUniqueIPCredentials.IPAddress AS itemID, tsysCredentials.Credtype, tsysUniqueIPCredentials.Priority,
                                CAST(SUBSTRING(tsysUniqueIPCredentials.IPAddress, 1, CHARINDEX('.', tsysUniqueIPCredentials.IPAddress) - 1) AS INT) 
                                + CAST(SUBSTRING(tsysUniqueIPCredentials.IPAddress, CHARINDEX('.', tsysUniqueIPCredentials.IPAddress) + 1, CHARINDEX('.', 
                                SUBSTRING(tsysUniqueIPCredentials.IPAddress, CHARINDEX('.', tsysUniqueIPCredentials.IPAddress) + 1, LEN(tsysUniqueIPCredentials.IPAddress))) - 1) 
                                AS INT) AS firstorder, '' AS Servername FROM tsysUniqueIPCredentials 
                                JOIN tsysCredentials ON tsysUniqueIPCredentials.CredID = tsysCredentials.CredID
                                WHERE tsysUniqueIPCredentials.IPAddress = @id";
                    break;
                // The id is the range ID. The full query converts that column to nvarchar for
                // itemID, so cache keys built from either side match.
                case CredentialMappingType.IPRange:
                    sql = @"SELECT TOP 100000 'network.gif' AS icon, 2 AS type, tsysIPScanRanges.Ipstart + ' - ' + tsysIPScanRanges.Ipend" + (servers.Rows.Count > 1 ? " + ' (' + tsysIPScanRanges.Servername + ')'" : "") + @" AS mapping, 
                                                    CASE WHEN tsysIPRangeCredentials.CredID IS NULL THEN 0 ELSE tsysIPRangeCredentials.CredID END AS CredID, tsysCredentials_1.Credname, 
                                                    CONVERT(nvarchar, tsysIPScanRanges.IprangeID) AS itemID, tsysCredentials_1.Credtype, tsysIPRangeCredentials.Priority,CAST(" + ((bool)CacheController.GetFromCache(CacheItem.IsSqlServer) ? "CASE WHEN ISNUMERIC(LTRIM(RTRIM(SUBSTRING(tsysIPScanRanges.Ipstart, 1, CHARINDEX('.', tsysIPScanRanges.Ipstart) - 1)))) = 1 THEN LTRIM(RTRIM(SUBSTRING(tsysIPScanRanges.Ipstart, 1, CHARINDEX('.', tsysIPScanRanges.Ipstart) - 1))) ELSE '0' END" : "LTRIM(RTRIM(SUBSTRING(tsysIPScanRanges.Ipstart, 1, CHARINDEX('.', tsysIPScanRanges.Ipstart) - 1)))") + @" AS INT) AS firstorder, tsysIPScanRanges.Servername FROM tsysIPScanRanges 
		                    LEFT JOIN tsysIPRangeCredentials ON tsysIPRangeCredentials.IPrangeID = tsysIPScanRanges.IprangeID 
		                    LEFT JOIN tsysCredentials AS tsysCredentials_1 ON tsysCredentials_1.CredID = tsysIPRangeCredentials.CredID
		                    WHERE tsysIPScanRanges.IprangeID = @id";
                    break;
                // Windows computer rows are matched on the asset key. Priority is fixed at 0
                // because this source table supplies none.
                case CredentialMappingType.WindowsComputer:
                    sql = @"SELECT TOP 100000 'evsuccess.png' AS icon, 3 AS type, tsysUniqueWindowsCredentials.AssetUnique AS mapping, tsysCredentials_3.CredID, 
                                tsysCredentials_3.Credname, tsysUniqueWindowsCredentials.AssetUnique AS itemID, tsysCredentials_3.Credtype, 0 AS Priority, '' AS firstorder,
                                '' AS Servername FROM tsysUniqueWindowsCredentials 
		                        JOIN tsysCredentials AS tsysCredentials_3 ON tsysUniqueWindowsCredentials.CredID = tsysCredentials_3.CredID
                                WHERE tsysUniqueWindowsCredentials.AssetUnique = @id";
                    break;
                // Matches the domain or workgroup name exactly, as stored in
                // tsysDomainCredentials.
                case CredentialMappingType.WorkgroupOrDomain:
                    sql = @"SELECT TOP 100000 'domain.gif' AS icon, 4 AS type, tsysDomainCredentials.DomainName AS mapping, tsysDomainCredentials.CredID, 
                                tsysCredentials_2.Credname, tsysDomainCredentials.DomainName AS itemID, tsysCredentials_2.Credtype, tsysDomainCredentials.Priority, '' AS firstorder,
                                '' AS Servername FROM tsysDomainCredentials 
		                        JOIN tsysCredentials AS tsysCredentials_2 ON tsysDomainCredentials.CredID = tsysCredentials_2.CredID
                                WHERE DomainName = @id";
                    break;
                // AWS scanning regions join to tsysAWSRegion for the display name. The left joins
                // keep a region with no credential as a single row with CredID 0.
                case CredentialMappingType.Aws:
                    sql = @"SELECT TOP 100000 'aws16.png' AS icon, 5 AS type, tsysAWSRegion.Name" + (servers.Rows.Count > 1 ? " + ' (' + tsysAWSScanningRegion.Servername + ')'" : "") + @" AS mapping, 
                                CASE WHEN tsysCredentials_3.CredID IS NULL THEN 0 ELSE tsysCredentials_3.CredID END AS CredID, 
                                tsysCredentials_3.Credname, CONVERT(nvarchar, tsysAWSScanningRegion.ScanningRegionId) AS itemID, tsysCredentials_3.Credtype, tsysAWSScanningRegionCredential.Priority, '' AS firstorder
                                , tsysAWSScanningRegion.Servername FROM tsysAWSScanningRegion 
                                JOIN tsysAWSRegion ON tsysAWSRegion.RegionId = tsysAWSScanningRegion.RegionId
                                LEFT JOIN tsysAWSScanningRegionCredential ON tsysAWSScanningRegion.ScanningRegionId = tsysAWSScanningRegionCredential.ScanningRegionId
                                LEFT JOIN tsysCredentials AS tsysCredentials_3 ON tsysAWSScanningRegionCredential.CredId = tsysCredentials_3.CredID
                                WHERE tsysAWSScanningRegion.ScanningRegionId = @id";
                    break;
                // The Office 365 mapping text is an empty string, or just the server name when
                // several scan servers exist.
                case CredentialMappingType.Office365:
                    sql = @"SELECT TOP 100000 'office365_16.png' AS icon, 6 AS type, '' " + (servers.Rows.Count > 1 ? " + tsysO365ScanningTarget.Servername" : "") + @" AS mapping, 
                                CASE WHEN tsysCredentials_4.CredID IS NULL THEN 0 ELSE tsysCredentials_4.CredID END AS CredID, 
                                tsysCredentials_4.Credname, CONVERT(nvarchar, tsysO365ScanningTarget.ScanningTargetId) AS itemID, tsysCredentials_4.Credtype, tsysO365ScanningTargetCredential.Priority, '' AS firstorder
                                , tsysO365ScanningTarget.Servername FROM tsysO365ScanningTarget 
                                LEFT JOIN tsysO365ScanningTargetCredential ON tsysO365ScanningTarget.ScanningTargetId = tsysO365ScanningTargetCredential.ScanningTargetId
                                LEFT JOIN tsysCredentials AS tsysCredentials_4 ON tsysO365ScanningTargetCredential.CredId = tsysCredentials_4.CredID
                                WHERE tsysO365ScanningTarget.ScanningTargetId = @id";
                    break;
                case CredentialMappingType.Azure:
                    sql = @"SELECT TOP 100000 'azure16.png' AS icon, 7 AS type, tsysAzureScanningTarget.Name AS mapping, 
                                CASE WHEN tsysCredentials_5.CredID IS NULL THEN 0 ELSE tsysCredentials_5.CredID END AS CredID, 
                                tsysCredentials_5.Credname, CONVERT(nvarchar, tsysAzureScanningTarget.ScanningTargetId) AS itemID, tsysCredentials_5.Credtype, tsysAzureScanningTargetCredential.Priority, '' AS firstorder
                                , tsysAzureScanningTarget.Servername FROM tsysAzureScanningTarget 
                                LEFT JOIN tsysAzureScanningTargetCredential ON tsysAzureScanningTarget.ScanningTargetId = tsysAzureScanningTargetCredential.ScanningTargetId
                                LEFT JOIN tsysCredentials AS tsysCredentials_5 ON tsysAzureScanningTargetCredential.CredId = tsysCredentials_5.CredID
                                WHERE tsysAzureScanningTarget.ScanningTargetId = @id";
                    break;
                case CredentialMappingType.Intune:
                    sql = @"SELECT TOP 100000 'intune16.png' AS icon, 8 AS type, '' " + (servers.Rows.Count > 1 ? " + tsysIntuneScanningTarget.Servername" : "") + @" AS mapping, 
                                CASE WHEN tsysCredentials_6.CredID IS NULL THEN 0 ELSE tsysCredentials_6.CredID END AS CredID, 
                                tsysCredentials_6.Credname, CONVERT(nvarchar, tsysIntuneScanningTarget.Id) AS itemID, tsysCredentials_6.Credtype, tsysIntuneScanningTargetCredential.Priority, '' AS firstorder
                                , tsysIntuneScanningTarget.Servername FROM tsysIntuneScanningTarget 
                                LEFT JOIN tsysIntuneScanningTargetCredential ON tsysIntuneScanningTarget.Id = tsysIntuneScanningTargetCredential.ScanningTargetId
                                LEFT JOIN tsysCredentials AS tsysCredentials_6 ON tsysIntuneScanningTargetCredential.CredId = tsysCredentials_6.CredID
                                WHERE tsysIntuneScanningTarget.Id = @id";
                    break;
            }

            // The branch SQL is wrapped in the same outer select and ordering as the full load.
            // The result columns are therefore identical, and the row-to-mapping code works on
            // either result.
            return
                DB.ExecuteDataset(
                    @"SELECT * FROM (SELECT icon, type, mapping, CredID, Credname, itemID, Credtype, Priority, firstorder, Servername
                                                FROM (" + sql + @") AS X
                                                ) results ORDER BY type,firstorder,mapping,Priority", DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// Turns all rows of one mapping key into a CredentialMapping. Calling it with an empty
        /// list throws from First(). Two rows with the same CredID in one group would throw from
        /// Dictionary.Add.
        /// </summary>
        internal static CredentialMapping CreateCredentialMapping(List<DataRow> credentialList)
        {
            // Type, mapping text, item ID and server name are taken from the first row only. All
            // rows in a group share the same type and itemID.
            var row = credentialList.First();
            var credentials = new Dictionary<int, Credential>();

            foreach (var mappingRow in credentialList)
            {
                // CredID 0 is the placeholder the SQL CASE produces when a left join found no
                // credential. Such rows add nothing, so an uncredentialed range yields an empty
                // credential dictionary.
                if ((int)mappingRow["CredID"] != 0)
                {
                    // The CredType cast assumes the database column comes back as an int that maps
                    // onto CredentialType.
                    var credential = new Credential((int)mappingRow["CredID"], mappingRow["Credname"].ToString(), (CredentialType)mappingRow["CredType"]);
                    credentials.Add((int)mappingRow["CredID"], credential);
                }
            }

            // The last argument is built as type + "_" + itemID, the same format used for grouping
            // and for every key lookup in this class.
            return new CredentialMapping((CredentialMappingType)row["type"], row["mapping"].ToString(), credentials, row["itemID"].ToString(), row["Servername"].ToString(), (row["type"].ToString()) + "_" + row["itemID"]);
        }

        /// <summary>
        /// Builds a fresh dictionary from the database and does not touch the cache. It is keyed by
        /// each mapping's Keyvalue.
        /// </summary>
        internal static Dictionary<string, CredentialMapping> GetCredentialMappings()
        {
            var result = new Dictionary<string, CredentialMapping>();

            // Grouping uses the same "type_itemID" string as the Keyvalue passed in
            // CreateCredentialMapping. All credential rows for one IP, range or target therefore
            // end up in one mapping.
            foreach (var group in LoadAllCredentialMappings().AsEnumerable().GroupBy(row => row["type"].ToString() + "_" + row["itemID"]).ToList())
            {
                var dbMappings = group.Select(row => row).ToList();
                var mapping = CreateCredentialMapping(dbMappings);
                // Add throws if a Keyvalue repeats. Grouping by that same string keeps each key to
                // one group.
                result.Add(mapping.Keyvalue, mapping);
            }

            return result;
        }

        /// <summary>
        /// Returns a new dictionary whose values are Clone() results, so callers can edit it
        /// without changing the cached dictionary itself. A missing cache entry gives an empty
        /// dictionary.
        /// </summary>
        public static Dictionary<string, CredentialMapping> GetClonedCachedCredentialMappings()
        {
            var orig = (Dictionary<string, CredentialMapping>)CacheController.GetFromCache(CacheItem.CredentialMappings);
            var result = new Dictionary<string, CredentialMapping>();

            if (orig != null)
            {
                foreach (var map in orig.Values)
                {
                    result.Add(map.Keyvalue, map.Clone());
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the cached dictionary itself, not a copy, so callers that edit it edit the
        /// cache. When nothing is cached, a new empty dictionary is returned, and edits to it are
        /// not stored anywhere.
        /// </summary>
        public static Dictionary<string, CredentialMapping> GetCachedCredentialMappings()
        {
            return (Dictionary<string, CredentialMapping>)CacheController.GetFromCache(CacheItem.CredentialMappings) ?? new Dictionary<string, CredentialMapping>();
        }

        /// <summary>
        /// Looks up one mapping by its type and item ID and returns a clone, or null when the key
        /// is not cached.
        /// </summary>
        public static CredentialMapping GetClonedCachedCredentialMapping(string itemID, CredentialMappingType type)
        {
            // The enum is cast to int so the key reads like "2_15", matching keys built from the
            // SQL type column.
            var keyvalue = (int)type + "_" + itemID;
            var cachedCredentialMappings = GetCachedCredentialMappings();

            if (cachedCredentialMappings.ContainsKey(keyvalue))
            {
                return cachedCredentialMappings[keyvalue].Clone();
            }

            return null;
        }

        /// <summary>
        /// Backs a paged listing. Item1 is the total count after filtering and before paging, and
        /// Item2 is the requested page. For example, start 20 and amount 10 return entries 21 to 30
        /// of the sorted set.
        /// </summary>
        public static Tuple<int, Dictionary<string, CredentialMapping>> GetCachedCredentialMappings(int start, int amount, int sort, string order, string mapping = "", CredentialMappingType? type = null)
        {
            var results = (Dictionary<string, CredentialMapping>)CacheController.GetFromCache(CacheItem.CredentialMappings) ?? new Dictionary<string, CredentialMapping>();

            // Filtering runs only when a type or search text is given. Otherwise the cached
            // dictionary is read as is, which is safe because the rest of the method only reads
            // it.
            if (type != null || !string.IsNullOrEmpty(mapping))
            {
                results = results.Where(x =>
                {
                    if (type != null && x.Value.Type != type)
                        return false;
                    if (!string.IsNullOrEmpty(mapping))
                        return x.Value.Mapping.ToLower().Contains(mapping.ToLower());

                    return true;
                }).ToDictionary(x => x.Key, x => x.Value);
            }

            // Any order value other than "asc" falls through to the descending branch.
            if (order == "asc")
            {
                return new Tuple<int, Dictionary<string, CredentialMapping>>(results.Count, results
                    .OrderBy(x =>
                    {
                        // Ascending sorts by mapping text only when sort is 3, and by type
                        // otherwise. Type.ToString() gives the enum name, so types sort
                        // alphabetically by name, not by number.
                        if (sort == 3)
                            return x.Value.Mapping;
                        return x.Value.Type.ToString();
                    })
                    .Skip(start)
                    .Take(amount)
                    .ToDictionary(x => x.Key, x => x.Value));
            }

            // Descending sorts by type name only when sort is 2, and by mapping text otherwise.
            return new Tuple<int, Dictionary<string, CredentialMapping>>(results.Count, results
                .OrderByDescending(x =>
                {
                    if (sort == 2)
                        return x.Value.Type.ToString();
                    return x.Value.Mapping;
                })
                .Skip(start)
                .Take(amount)
                .ToDictionary(x => x.Key, x => x.Value));
        }

        /// <summary>
        /// Drops one credential from a cached mapping, then prunes mappings left empty. A missing
        /// key or credential just leaves the mapping as it was.
        /// </summary>
        public static void RemoveCredential(string itemID, int credID, CredentialMappingType type)
        {
            var keyvalue = (int)type + "_" + itemID;
            var cachedCredentialMappings = GetCachedCredentialMappings();

            if (cachedCredentialMappings.ContainsKey(keyvalue))
            {
                cachedCredentialMappings[keyvalue].Credentials.Remove(credID);
            }

            // Pruning runs even when nothing was removed. That is harmless, since it only deletes
            // eligible mappings that already have no credentials.
            RemoveEmptyMappings();
        }

        /// <summary>
        /// Deletes the whole cached entry, credentials included, whatever its type. A missing key
        /// does nothing.
        /// </summary>
        public static void RemoveMapping(string itemID, CredentialMappingType type)
        {
            var keyvalue = (int)type + "_" + itemID;
            var cachedCredentialMappings = GetCachedCredentialMappings();

            if (cachedCredentialMappings.ContainsKey(keyvalue))
            {
                cachedCredentialMappings.Remove(keyvalue);
            }
        }

        /// <summary>
        /// Reloads one mapping from the database and stores it in the cache under its key. The
        /// rebuilt mapping is returned. When the query returns no rows, a default CredentialMapping
        /// is returned and the cache is left unchanged.
        /// </summary>
        public static CredentialMapping UpdateMapping(CredentialMappingType type, string id)
        {
            var mapping = new CredentialMapping();
            var data = LoadCredentialMapping(type, id);

            // The key is built from the caller's id, so it must be the same string the SQL returns
            // as itemID for this type.
            var keyvalue = (int)type + "_" + id;
            if (data.Rows.Count > 0)
            {
                var credentials = new Dictionary<int, Credential>();
                var cachedCredentialMappings = (Dictionary<string, CredentialMapping>)CacheController.GetFromCache(CacheItem.CredentialMappings);

                // Every row adds its credential, skipping CredID 0. The mapping is built only on
                // the last row, so it holds the complete credential set. The shared fields come
                // from that last row, which matches the others in type and item.
                for (var i = 0; i < data.Rows.Count; i++)
                {
                    if ((int)data.Rows[i]["CredID"] != 0)
                    {
                        credentials.Add((int)data.Rows[i]["CredID"], new Credential((int)data.Rows[i]["CredID"], data.Rows[i]["Credname"].ToString(), (CredentialType)data.Rows[i]["CredType"]));
                    }

                    if (i == data.Rows.Count - 1)
                    {
                        mapping = new CredentialMapping((CredentialMappingType)data.Rows[i]["type"], data.Rows[i]["mapping"].ToString(), credentials, data.Rows[i]["itemID"].ToString(), data.Rows[i]["Servername"].ToString(), (data.Rows[i]["type"].ToString()) + "_" + data.Rows[i]["itemID"]);
                        // An existing entry is replaced rather than added to, so credentials no
                        // longer linked in the database disappear from the cache.
                        if (cachedCredentialMappings.ContainsKey(keyvalue))
                        {
                            cachedCredentialMappings[keyvalue] = mapping;
                        }
                        else
                        {
                            cachedCredentialMappings.Add(keyvalue, mapping);
                        }
                    }
                }
            }

            return mapping;
        }
        /// <summary>
        /// Refreshes every cached mapping that holds the given credential, so changes to its name
        /// or type reach all mappings.
        /// </summary>
        public static void UpdateMappingWithCredential(int credID)
        {
            //Update mapping with new credential info
            foreach (var item in ((Dictionary<string, CredentialMapping>)CacheController.GetFromCache(CacheItem.CredentialMappings))
                .Where(x => x.Value.Credentials.Any(y => y.Key == credID))
                .Select(x => x.Value).ToList())
            {
                // The matches are copied to a list before this loop because UpdateMapping writes
                // back into the same dictionary being queried.
                UpdateMapping(item.Type, item.ItemID);
            }
        }

        /// <summary>
        /// Removes the credential from every cached mapping. Remove on a dictionary without that
        /// key returns false and does nothing. Mappings left without credentials are then pruned.
        /// </summary>
        public static void DeleteCredential(int credID)
        {
            foreach (var mapping in GetCachedCredentialMappings().Values)
            {
                mapping.Credentials.Remove(credID);
            }
            RemoveEmptyMappings();
        }

        /// <summary>
        /// Deletes cached mappings with no credentials, except range, AWS, Office 365, Azure and
        /// Intune mappings. Those come from left joins in the SQL and are listed even without a
        /// credential. Only IP address, Windows computer and domain mappings are dropped.
        /// </summary>
        public static void RemoveEmptyMappings()
        {
            var cachedCredentialMappings = (Dictionary<string, CredentialMapping>)CacheController.GetFromCache(CacheItem.CredentialMappings);

            // The keys are collected into a list first, so the dictionary is not changed while the
            // filter is still enumerating it.
            foreach (var key in cachedCredentialMappings.Where(x => x.Value.Credentials.Count == 0 && x.Value.Type != CredentialMappingType.IPRange && x.Value.Type != CredentialMappingType.Aws && x.Value.Type != CredentialMappingType.Office365 && x.Value.Type != CredentialMappingType.Azure && x.Value.Type != CredentialMappingType.Intune).Select(x => x.Key).ToList())
            {
                cachedCredentialMappings.Remove(key);
            }
        }

        /// <summary>
        /// Produces one line per cached mapping using the mapping's ToString, separated by "\n". It
        /// works on a cloned copy and leaves the cache unchanged.
        /// </summary>
        public static string PrintCachedCredentials()
        {
            var sb = new StringBuilder();
            foreach (var mapping in GetClonedCachedCredentialMappings().Values)
            {
                sb.Append(mapping + "\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reloads every cached mapping from the database one by one. It loops over a cloned copy
        /// so UpdateMapping can replace entries in the cached dictionary during the loop.
        /// </summary>
        public static void UpdateAllCredentialMappings()
        {
            foreach (var mapping in GetClonedCachedCredentialMappings())
            {
                // Mappings whose rows are gone from the database stay in the cache, because
                // UpdateMapping leaves the cache unchanged when it finds no rows.
                UpdateMapping(mapping.Value.Type, mapping.Value.ItemID);
            }
        }

        /// <summary>
        /// Removes every cached mapping whose Scanserver equals the given name, using exact,
        /// case-sensitive string comparison.
        /// </summary>
        public static void RemoveScanserverMappings(string scanserver)
        {
            var mappings = GetCachedCredentialMappings();
            // ToDictionary copies the matching entries, so removing keys from the cached
            // dictionary does not disturb this loop.
            foreach (var key in mappings.Where(x => x.Value.Scanserver == scanserver).ToDictionary(x => x.Key, x => x.Value).Keys)
            {
                mappings.Remove(key);
            }
        }
    }
}
