/*
 * Loads the lookup data an asset list page needs: the licensed asset count, custom field
 * definitions, states, asset types and scan servers. It also loads two flags: whether to show the
 * mass edit notice, and whether more than one scan server exists. Every result is handed back
 * through ref parameters.
 */
using System;
using System.Data;
using System.Web;
using LS.Enums;

namespace LS.WS
{
    public static partial class Assets
    {
        public static void Load(ref DataTable customTypesTable, ref DataTable states, ref bool showMassEditInfo, ref bool multipleScanservers, ref DataTable assettypes, ref DataTable scanservers, ref int licensedAssets)
        {
            // Assets of type 208 are not counted. If the scalar does not parse, licensedAssets is
            // 0.
            int.TryParse(DB.ExecuteScalar("SELECT COUNT(AssetID) FROM tblAssets WHERE Assettype <> 208", true).ToString(), out licensedAssets);

            customTypesTable = DB.ExecuteDataset(
                    "SELECT Customname, Displayname, [Type], [Values] " +
                    " FROM tsysCustomNames ORDER BY Customname ASC", true);

            states = DB.ExecuteDataset(@"SELECT * FROM tblState ORDER BY Statename");
           
            // A value that does not parse as a boolean, such as a NULL that becomes "", turns the
            // mass edit notice on.
            if (!bool.TryParse(DB.ExecuteScalar("SELECT MassEditInfo FROM TsysConfig", true).ToString(), out showMassEditInfo))
            {
                showMassEditInfo = true;
            }

            assettypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypename ASC", true);

            scanservers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers", true);

          
            // Set false first, then true only when tsysASServers returns two or more rows.
            multipleScanservers = false;
            if (scanservers.Rows.Count > 1)
            {
                multipleScanservers = true;
            }
        }

    }
}
