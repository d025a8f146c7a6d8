/*
 * Loads lookup tables for asset group handling: IP range locations, non-builtin static groups,
 * non-builtin dynamic groups, builtin groups, and the alphabetically first server name. Each
 * result replaces the variable passed by ref, so callers supply the variables and read them back
 * after the call. The single-argument overload loads only the locations.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Web;
using System.Web.UI;
using LS.Exceptions;

namespace LS.CF
{
    public static class AssetGroups
    {

        public static void Load(ref DataTable iprangeLocations, ref DataTable assetgroups, ref DataTable assetstandardgroups, ref DataTable assetgroupsDynamic, ref string servername)
        {
            // Every location except the one with LocationID -1 is returned.
            iprangeLocations = DB.ExecuteDataset("Select * from tsysIPLocations WHERE LocationID <> -1");

            // The LEFT JOIN keeps groups that have no links, and counting the link column rather
            // than rows makes such a group show 0 assets instead of 1.
            assetgroups = DB.ExecuteDataset("SELECT tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup, count(tblAssetGroupLink.AssetGroupID) AS NumberOfAssets\n" +
                    "FROM tblAssetGroups\n" +
                    "LEFT JOIN  tblAssetGroupLink\n" +
                    "ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID \n" +
                    "WHERE (tblAssetGroups.Builtin <> 1 and dynamic <> 1)\n" +
                    "GROUP BY tblAssetGroups.AssetGroup, tblAssetGroupLink.AssetGroupID,tblAssetGroups.AssetGroupID ORDER BY AssetGroup ASC ");

            // Same query as the static groups but limited to dynamic = 1, so a non-builtin group
            // lands in at most one of the two tables.
            assetgroupsDynamic = DB.ExecuteDataset("SELECT tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup, count(tblAssetGroupLink.AssetGroupID) AS NumberOfAssets\n"+
                  "FROM tblAssetGroups \n"+
                  "LEFT JOIN tblAssetGroupLink \n"+
                  "ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID \n"+
                  "WHERE (tblAssetGroups.Builtin <> 1 and dynamic = 1) \n"+
                  "GROUP BY tblAssetGroups.AssetGroup, tblAssetGroupLink.AssetGroupID,tblAssetGroups.AssetGroupID ORDER BY AssetGroup ASC");

            // Builtin groups have no ORDER BY, so their row order is left to the database.
            assetstandardgroups = DB.ExecuteDataset("SELECT tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup, count(tblAssetGroupLink.AssetGroupID) AS NumberOfAssets \n" +
                                                     "FROM tblAssetGroups \n" +
                                                     "LEFT JOIN tblAssetGroupLink \n" +
                                                     "ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID \n" +
                                                     "WHERE (tblAssetGroups.Builtin = 1) \n" +
                                                     "GROUP BY tblAssetGroups.AssetGroup, tblAssetGroupLink.AssetGroupID,tblAssetGroups.AssetGroupID");


            DataTable serv = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            // Only the first server by name is kept, and Rows[0] throws if tsysASServers has no
            // rows.
            servername = serv.Rows[0]["Servername"].ToString();
        }

        public static void Load(ref DataTable iprangeLocations)
        {
            iprangeLocations = DB.ExecuteDataset("Select * from tsysIPLocations WHERE LocationID <> -1");
        }
    }
}
