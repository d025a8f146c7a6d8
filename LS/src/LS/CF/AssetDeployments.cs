/*
 * Fetches the package deployment log for one asset, picked by the AssetID request value, and hands
 * it back through the caller's table reference; Load only forwards to the private query method.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Web;
using System.Web.UI;
using LS.Exceptions;

namespace LS.CF
{
    public static class AssetDeployments
    {
        public static void Load(ref DataTable deployments)
        {
            LoadDeployments(ref deployments);
        }

        private static void LoadDeployments(ref DataTable deployments)
        {
            // int.Parse throws if AssetID is missing or not an integer, so the query only runs for
            // a numeric id.
            var assetid = int.Parse(HttpContext.Current.Request["AssetID"]);
            // Newest log entries come first because of the descending Added order, and LastStepID
            // is renamed LastStep in the result.
            deployments = DB.ExecuteDataset("SELECT p.PackageName, p.PackageID, pl.Success, pl.Errorcode, pl.Errormessage, pl.Added, pl.ServerName, pl.Version, pl.LastStepID AS LastStep, pl.Executor\n" +
                                            "FROM tsysPackageLogs pl \n" +
                                            "JOIN tsysPackages p ON p.PackageID = pl.PackageID\n" +
                                            "WHERE AssetID = @AssetID ORDER BY pl.Added DESC", DB.NewDBParameter("@AssetID", assetid));
        }
    }
}
