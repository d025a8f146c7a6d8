/*
 * Answers report lookups on SQL Server Compact by reading each report's stored query text from
 * tsysDBobjects.
 */
using LS.Models;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LS.DAL
{
    public class ReportRepositorySqlCe : ReportRepository
    {
        public override List<Report> GetReportsWithAssets()
        {
            // A report counts as having assets when its stored query text contains the substring
            // AssetID anywhere, not only as a column name.
            return DB.ExecuteDataset(
                        @"SELECT r.Reporttitle, r.Reportquery FROM tsysreports AS r 
                                            INNER JOIN tsysDBobjects AS o ON r.Reportquery = o.DBobjName 
                                            WHERE o.Query LIKE '%AssetID%' ORDER BY r.Reporttitle").DataTableToList<Report>();
        }


        public override Report GetReport(string reportQuery)
        {
            // Returns null unless the report also has a matching tsysDBobjects row.
            var row = DB.ExecuteDataset(
                            @"SELECT r.Reporttitle, r.Reportquery FROM tsysreports AS r 
                                            INNER JOIN tsysDBobjects AS o ON r.Reportquery = o.DBobjName 
                                            WHERE r.Reportquery = @Reportquery",
                            DB.NewDBParameter("@Reportquery", reportQuery)).AsEnumerable().FirstOrDefault();

            if (row == null)
            {
                return null;
            }

            return row.DataRowToObject<Report>(null);
        }

        public override bool IsAssetIdInReport(int assetId, string reportQuery)
        {
            // Wraps the stored query as a subquery and filters on AssetId. An empty or missing
            // query returns false without running any SQL.
            var query = DB.GetObjectQuery(reportQuery);
            return !string.IsNullOrEmpty(query) && DB.ExecuteDataset("SELECT AssetID FROM (" + query + ") as Report WHERE AssetId = @assetId",
                    DB.NewDBParameter("@assetId", assetId)).Rows.Count > 0;
        }
    }
}
