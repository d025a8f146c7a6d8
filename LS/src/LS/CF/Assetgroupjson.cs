using System;
using System.Data;
using System.Linq;
using System.Web;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The asset groups' JSON page (configuration/Assetgroups/AssetgroupsJson.aspx): the static groups with their
    /// numbers of assets, a group's assets, the assets a group can take (by asset type and name) and adding or removing
    /// assets (the form's hidden "addingassets"). Each answer is a JsReturnObject whose AddedRows are the rows.
    /// </summary>
    public static class Assetgroupjson
    {
        /// <summary>The asset types the add-assets form filters by.</summary>
        public static DataTable Addassets()
        {
            return DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypename ASC", true);
        }

        public static void Load()
        {
            HttpContext context = HttpContext.Current;
            bool posted = context.Request.HttpMethod == "POST";
            JsReturnObject response = new JsReturnObject();
            try
            {
                switch ((context.Request["action"] ?? "").ToLowerInvariant())
                {
                    case "groups":
                        Rows(response, DB.ExecuteDataset(@"SELECT tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup, COUNT(tblAssetGroupLink.AssetID) AS NumberOfAssets
                            FROM tblAssetGroups LEFT JOIN tblAssetGroupLink ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID
                            WHERE ISNULL(tblAssetGroups.Dynamic, 0) <> 1 GROUP BY tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup ORDER BY tblAssetGroups.AssetGroup ASC"));
                        break;

                    case "groupassets":
                        Rows(response, DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, tsysAssetTypes.AssetTypename, tblAssets.IPAddress
                            FROM tblAssetGroupLink INNER JOIN tblAssets ON tblAssets.AssetID = tblAssetGroupLink.AssetID
                            INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                            WHERE tblAssetGroupLink.AssetGroupID = @group ORDER BY tblAssets.AssetName", true, GroupParameter()));
                        break;

                    case "addassets":
                        if (posted)
                            foreach (int asset in LS.WS.AssetActions.SelectedAssets())
                                DB.ExecuteNonQuery("IF NOT EXISTS (SELECT 1 FROM tblAssetGroupLink WHERE AssetGroupID = @group AND AssetID = @asset) INSERT INTO tblAssetGroupLink (AssetGroupID, AssetID) VALUES (@group, @asset)",
                                    GroupParameter(), DB.NewDBParameter("@asset", asset));
                        else if (context.Request["list"] == "1")
                            // The assets not yet in the group, of the chosen type (-99: any) and matching the search.
                            Rows(response, DB.ExecuteDataset(@"SELECT TOP 500 tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, tsysAssetTypes.AssetTypename, tblAssets.IPAddress
                                FROM tblAssets INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                                WHERE (@type = -99 OR tblAssets.Assettype = @type) AND tblAssets.AssetName LIKE @search
                                AND tblAssets.AssetID NOT IN (SELECT AssetID FROM tblAssetGroupLink WHERE AssetGroupID = @group) ORDER BY tblAssets.AssetName", true,
                                DB.NewDBParameter("@type", int.TryParse(context.Request["assettype"], out int type) ? type : -99),
                                DB.NewDBParameter("@search", "%" + (context.Request["search"] ?? "") + "%"), GroupParameter()));
                        break;

                    case "removeassets":
                        foreach (int asset in LS.WS.AssetActions.SelectedAssets())
                            DB.ExecuteNonQuery("DELETE FROM tblAssetGroupLink WHERE AssetGroupID = @group AND AssetID = @asset",
                                GroupParameter(), DB.NewDBParameter("@asset", asset));
                        break;

                    default:
                        throw new LS.Exceptions.CustomException("Unknown action.");
                }
            }
            catch (Exception ex)
            {
                response.Error = true;
                response.Emsg = ex is LS.Exceptions.CustomException ? ex.Message : "The asset group could not be read or changed.";
                if (!(ex is LS.Exceptions.CustomException)) ErrorLogging.LogToFile(ex);
            }
            // The add-assets form (a GET without list=1) is the page's markup; every other answer is the JSON.
            if (posted || context.Request["action"] != "addassets" || context.Request["list"] == "1")
            {
                context.Response.ContentType = "application/json";
                context.Response.Write(response.GetJson());
                context.Response.End();
            }
        }

        static System.Data.IDbDataParameter GroupParameter()
        {
            return DB.NewDBParameter("@group", int.Parse(HttpContext.Current.Request["groupid"]));
        }

        static void Rows(JsReturnObject response, DataTable table)
        {
            foreach (DataRow row in table.Rows)
                response.AddedRows.Add(row.ItemArray.Select(v => v == DBNull.Value ? "" : v.ToString()).ToArray());
        }
    }
}
