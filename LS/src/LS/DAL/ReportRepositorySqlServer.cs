/*
 * Answers report lookups on SQL Server, where each report's query name refers to a view that is
 * checked through the system catalog.
 */
using LS.Models;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LS.DAL
{
    public class ReportRepositorySqlServer : ReportRepository
    {

        /// <summary>
        /// Keeps reports whose query name is a view (type 'v') that has a column whose name
        /// contains AssetID. The COLLATE clauses make the name comparison work when the catalog and
        /// table collations differ.
        /// </summary>
        public override List<Report> GetReportsWithAssets()
        {
            return DB.ExecuteDataset(
                        @"SELECT r.Reporttitle, r.Reportquery FROM tsysreports r 
                                                JOIN sysobjects v ON v.name COLLATE DATABASE_DEFAULT = r.Reportquery COLLATE DATABASE_DEFAULT 
                                                JOIN syscolumns c ON c.id = v.id WHERE c.name 
                                                LIKE '%AssetID%' AND v.type='v' 
                                                ORDER BY r.Reporttitle").DataTableToList<Report>();
        }
        /// <summary>
        /// The join to syscolumns yields one row per column of the view. FirstOrDefault keeps the
        /// first of them, or null when no view has that name.
        /// </summary>
        public override Report GetReport(string reportQuery)
        {
            var row = DB.ExecuteDataset(
                            @"SELECT r.Reporttitle, r.Reportquery FROM tsysreports r 
                                                JOIN sysobjects v ON v.name COLLATE DATABASE_DEFAULT = r.Reportquery COLLATE DATABASE_DEFAULT 
                                                JOIN syscolumns c ON c.id = v.id 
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
            // Bracket-quotes the name and doubles each closing bracket, so "a]b" becomes "[a]]b]".
            // A null name becomes "[]".
            var quotedReportQuery = "[" + (reportQuery ?? "").Replace("]", "]]") + "]";
            // The SELECT runs only when INFORMATION_SCHEMA lists an AssetId column for that name.
            // The result is true when a row with the given assetId comes back.
            return DB.ExecuteDataset(
               @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @reportQuery AND COLUMN_NAME = 'AssetId')
                                                                    SELECT AssetID from " + quotedReportQuery + " WHERE AssetID = @assetId",
               DB.NewDBParameter("@reportQuery", reportQuery),
               DB.NewDBParameter("@assetId", assetId)).Rows.Count > 0;
        }
    }
}
