/*
 * Shares GetReports across database engines and leaves the lookups that depend on engine-specific
 * system tables to subclasses.
 */
using System.Collections.Generic;
using LS.Models;
using LS.IDAL;

namespace LS.DAL
{
    public abstract class ReportRepository : IReportRepository
    {
        public List<Report> GetReports()
        {
            // Lists every report sorted by title, with no asset filtering.
            return DB.ExecuteDataset("SELECT Reporttitle, Reportquery FROM tsysreports ORDER BY Reporttitle").DataTableToList<Report>();
        }
        public abstract List<Report> GetReportsWithAssets();
        public abstract Report GetReport(string reportQuery);
        public abstract bool IsAssetIdInReport(int assetId, string reportQuery);
    }
}
