/*
 * Reads the reports placed on a report page, keeping only page entries whose HomepageQuery matches
 * a report's query name.
 */
using LS.Models;
using System.Collections.Generic;

namespace LS.DAL
{
    public class ReportPageRepository
    {
        public ReportPageRepository()
        {
            
        }

        public List<ReportPageReport> GetReportPageReportsByPageId(int pageId)
        {
           // The inner join drops page entries that name no existing report.
           return DB.ExecuteDataset(
                    @"SELECT  HomepageQuery,tsysreports.Reporttitle FROM  tsysreportpages 
                INNER JOIN tsysreports ON tsysreports.Reportquery = tsysreportpages.HomepageQuery WHERE PageID = @pageId", true, DB.NewDBParameter("@pageId", pageId)).DataTableToList<ReportPageReport>();

        }
    }
}
