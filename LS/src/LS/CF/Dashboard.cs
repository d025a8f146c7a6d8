/*
 * Loads dashboard data by replacing three caller-supplied tables: every page sorted by name,
 * report pages joined to their reports, and the three named settings read through
 * ConfigController.
 */
using System.Data;
using LS.Controllers;
using LS.Models;

namespace LS.CF
{
    public static class Dashboard
    {

        public static void Load(ref DataTable Advancedsettings, ref DataTable Pages, ref DataTable Reportpages)
        {
            Pages = DB.ExecuteDataset("SELECT * FROM tsyspages ORDER BY Pagename");
            // The left outer join keeps report pages whose HomepageQuery matches no report; their
            // report columns come back null.
            Reportpages =
                DB.ExecuteDataset(
                    "SELECT * FROM tsysreportpages LEFT OUTER JOIN tsysreports ON tsysreportpages.HomepageQuery = tsysreports.Reportquery");

            ConfigController configController = new ConfigController();
            Advancedsettings = configController.GetConfig(new string[] {"Reportrefresh", "AlertReportRefresh","assetdashboard"});
        }
    }
}
