/*
 * Loads what a print view of a location needs when the request type is "location": the child
 * assets of the asset named by AssetID, a table of related users attached to each child, and that
 * asset's name, description and last-seen time. For any other type the public tables stay empty.
 */
using System.Data;
using LS;

public class PrintPreview : LS.NoViewStatePage
{
    /// <summary>
    /// Holds at most 500 rows; after Page_Load each row also carries its own "relations" table.
    /// </summary>
    public DataTable childassets = new DataTable();
    public DataTable assetdata = new DataTable();
    public string relationoffset = "0;0";

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Runs before the switch, so every request type goes through the access check.
        LS.User.Current().CheckUserWebsiteAccess();
        switch (Request["type"])
        {
            case "location":
                // Children come from type 14 relations whose parent is the requested asset. The
                // left join keeps children that have no matching AD user; their Displayname then
                // falls back to the domain and username joined, as it does when the AD display
                // name is null or empty.
                childassets = LS.DB.ExecuteDataset(@"SELECT TOP 500 tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16 AS Icon, tblAssetRelations.posX, tblAssetRelations.posY, 
                                                tblAssetRelations.RelationID, tblAssets.Username, tblAssets.Userdomain, CASE WHEN tblAdusers.Displayname IS NULL OR tblAdusers.Displayname = '' THEN tblAssets.Userdomain + '\\' + tblAssets.Username ELSE tblAdusers.Displayname END AS Displayname
                                                FROM tblAssetRelations INNER JOIN
                                                      tblAssets AS tblAssets_1 ON tblAssetRelations.ParentAssetID = tblAssets_1.AssetID INNER JOIN
                                                      tblAssets ON tblAssetRelations.ChildAssetID = tblAssets.AssetID INNER JOIN
                                                      tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType LEFT OUTER JOIN
                                                      tblADusers ON tblADusers.Username = tblAssets.Username AND tblADusers.Userdomain = tblAssets.Userdomain
                                                WHERE (tblAssetRelations.Type = 14) AND (tblAssets_1.AssetID = @assetid)", DB.NewDBParameter("@assetid", Request["AssetID"]));
                // Added before the loop so that each row's cell can hold a whole DataTable.
                childassets.Columns.Add("relations", typeof(DataTable));
                foreach (DataRow dr in childassets.Rows)
                {
                    // One query per child: the users with a type 12 relation to that child, minus
                    // the child's own user, compared as domain and username joined without a
                    // separator.
                    dr["relations"] = DB.ExecuteDataset(@"SELECT DISTINCT tblAssetUserRelations.Userdomain, tblAssetUserRelations.Username, CASE WHEN tblAdusers.Displayname IS NULL OR tblAdusers.Displayname = '' THEN tblAdusers.Userdomain + '\\' + tblAdusers.Username ELSE tblAdusers.Displayname END AS Displayname
                                                        FROM tblAssetUserRelations INNER JOIN tblADusers ON tblAssetUserRelations.Userdomain = tblAdusers.Userdomain AND tblAssetUserRelations.Username = tblADusers.Username
                                                        WHERE tblAssetUserRelations.AssetID = @p1 AND tblAssetUserRelations.Type = 12 AND tblAdusers.Userdomain + tblAdusers.Username <> @userdomname", true, DB.NewDBParameter("@p1", dr["AssetID"]), DB.NewDBParameter("@userdomname", dr["Userdomain"].ToString() + dr["Username"].ToString()));
                }
                assetdata = DB.ExecuteDataset(@"SELECT tblAssets.AssetName, tblAssets.Description, LastSeen FROM tblAssets WHERE (tblAssets.AssetID = @id)", DB.NewDBParameter("@id", Request["AssetID"]));
                break;
        }
    }

}
