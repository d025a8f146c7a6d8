/*
 * Fills one of several ref result tables with software-related data for the asset given by the
 * AssetID request value, choosing the data by the URL-decoded maindet value. Website access is
 * checked first, and the licenses branch also checks the ViewLicenseKeys role before it loads
 * serials. Only the parameters of the chosen branch are assigned, and the rest keep the caller's
 * values. A query that fails inside a try block leaves its table unchanged.
 */
using LS.Models.SQL_Server;
using System.Collections.Generic;
using System;
using System.Data;
using System.Web;
using LS.DAL;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.Controllers.Azure;
using LS.Controllers.Intune;

namespace LS.WS
{
    // Loads the software related details of an asset.
    public static class Softcomp
    {
        //-------------------------------------------------------------------
        // This function loads the requested software detail data of an
        // asset.
        //-------------------------------------------------------------------
        public static void Load(ref DataTable dsSoftware, ref DataTable dsSerials, ref DataTable dsAntivirus, ref DataTable dsAntivirusSoftware, ref DataTable dsFeatures,ref List<SqlServer> sqlServers)
        {
            System.Web.HttpContext Context = System.Web.HttpContext.Current;

            // Runs before any request value is read or any query is made, so every branch sits
            // behind this check.
            User.Current().CheckUserWebsiteAccess();

            // int.Parse throws when AssetID is missing or non-numeric.
            int AssetID = int.Parse(Context.Request["AssetID"]);
            string maindet = HttpUtility.UrlDecode(Context.Request["maindet"]);

            // Get the requested detail data
            if (string.Equals(maindet, "software", StringComparison.InvariantCultureIgnoreCase))
            {
                dsSoftware = DB.ExecuteObject("web50softwarescreen",true, DB.NewDBParameter("@assetid", AssetID));
                try
                {
                    // tsysantivirus.Software is used as a LIKE pattern, so one entry with
                    // wildcards can match many installed names, and a name that matches two
                    // patterns gives two rows; errors are swallowed, which leaves
                    // dsAntivirusSoftware as passed in.
                    dsAntivirusSoftware = DB.ExecuteDataset("SELECT tblSoftwareUni.softwareName, tblSoftware.Lastchanged FROM tblSoftware INNER JOIN tblSoftwareUni ON tblSoftwareUni.SoftID = tblSoftware.softID INNER JOIN tsysantivirus ON tblSoftwareUni.softwareName LIKE tsysantivirus.Software WHERE (tblSoftware.AssetID = @assetID)",true, DB.NewDBParameter("@assetID", AssetID));
                }
                catch { }
            }
            else if (string.Equals(maindet, "features", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    dsFeatures = DB.ExecuteObject("web50hwfeatures",true, DB.NewDBParameter("@assetid", AssetID));
                }
                catch { }
            }
            else if (string.Equals(maindet, "licenses", StringComparison.InvariantCultureIgnoreCase))
            {
                // The ViewLicenseKeys role check is made before the serial query runs.
                User.Current().CheckRoleRedirect(Enums.Permission.ViewLicenseKeys);
                // The asset id goes to this procedure as @comp, not as @assetid.
                dsSerials = DB.ExecuteObject("web50hwSerials",true, DB.NewDBParameter("@comp", AssetID));
            }
            else if (string.Equals(maindet, "sqlserverinfo", StringComparison.InvariantCultureIgnoreCase))
            {
                // An AssetController is built with its full set of repositories only to look up
                // the asset's domain, which the SQL Server query takes as input.
                AssetController assetController = new AssetController(new AssetRepository(), new VmwareRepository(), new DalteLorRepository(), new AssetMacAddressRepository(), new OidRepository(), new AzureController(new AzureRepository()), new IntuneController(new IntuneRepository()), new AwsController(new AwsRepository()));
                string domain = assetController.GetDomainForAsset(AssetID);

                SoftwareController softwareController = new SoftwareController(new SoftwareRepository());
                sqlServers = softwareController.GetSqlServersWithSubData(AssetID, domain);
            }
            else
            {
                // Any other maindet, including a missing one, falls through to the antivirus view:
                // the recorded antivirus products plus installed software that matches
                // tsysantivirus patterns.
                dsAntivirus = DB.ExecuteDataset("SELECT DisplayName, LastChanged FROM tblAntivirus WHERE AssetID=@assetID",true, DB.NewDBParameter("@assetID", AssetID));
                try
                {
                    dsAntivirusSoftware = DB.ExecuteDataset("SELECT tblSoftwareUni.softwareName, tblSoftware.Lastchanged FROM tblSoftware INNER JOIN tblSoftwareUni ON tblSoftwareUni.SoftID = tblSoftware.softID INNER JOIN tsysantivirus ON tblSoftwareUni.softwareName LIKE tsysantivirus.Software WHERE (tblSoftware.AssetID = @assetID)",true, DB.NewDBParameter("@assetID", AssetID));
                }
                catch { }
            }
        }
    }
}
