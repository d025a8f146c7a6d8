/*
 * Loads one asset named by the AssetID request value into assetdata and sets the master page's
 * title, breadcrumb and tool links. When the asset has a relation of type 6, an HTML link showing
 * its icon, name and the related row's level is built and returned as the Parentstring column.
 * Otherwise a fixed floor icon and an empty NLevel are returned. The title is the asset's name
 * unless "new" is 1.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using LS;

public partial class Maps : System.Web.UI.Page             // Class name should be different with aspx page class name. (ex. Default(x), Page1_aspx(o))
{
    /// <summary>
    /// Holds the one-row result chosen in Page_Load and stays an empty table until Page_Load runs.
    /// </summary>
    public DataTable assetdata = new DataTable();

   	public void Page_Load(Object sender, EventArgs e)
	{
        idError.InnerHtml = new LS.CustomControls.Error(
                LS.CustomControls.Error.Hint.HintTryClearCache,
                LS.CustomControls.Error.MarginTopSize.Medium,
                260
                ).ToHtmlString();

		string assetid = "";
        // assetid stays empty when AssetID is missing or blank, and only the title query reads
        // this cleaned copy.
        if(Request["AssetID"] != null && Request["AssetID"].ToString() != "") assetid = LS.DB.PreventSQLInjectionString(Request["AssetID"].ToString());

        // Returns no rows when the asset has no relation of type 6 or does not exist, which sends
        // control to the fallback query below.
        DataTable data = LS.DB.ExecuteDataset("SELECT start.Assetname, start.AssetID, tsysAssetTypes.AssetTypeIcon48, tsysAssetTypes.AssetTypeIcon16, relparent.NLevel as NLevel " +
            "FROM tblAssets as start INNER JOIN tsysAssetTypes ON start.AssetType = tsysAssetTypes.AssetType INNER JOIN tblRelations AS r ON start.AssetID = r.parent INNER JOIN tblAssets AS relparent ON relparent.AssetID = r.child " +
            "WHERE start.assetid=@p1 AND r.Relationtype = 6", true, LS.DB.NewDBParameter("@p1", Request["AssetID"]));
        // This fallback aliases its columns to match the other query but returns no Parentstring
        // column.
        if(data.Rows.Count == 0) assetdata = LS.DB.ExecuteDataset("SELECT start.Assetname AS Assetname, start.AssetID AS AssetID, '48x48/floor.png' AS AssetTypeIcon48, tsysAssetTypes.AssetTypeIcon16 AS AssetTypeIcon16, '' as NLevel FROM tblAssets AS start INNER JOIN tsysAssetTypes ON start.AssetType = tsysAssetTypes.AssetType WHERE start.assetid=@p1", true, LS.DB.NewDBParameter("@p1", Request["AssetID"]));
        else
        {
            // An empty level is shown as "Unknown" in the link text.
            if (data.Rows[0]["NLevel"].ToString() == "") data.Rows[0]["NLevel"] = "Unknown";
            // Only the name and level go through ValidateData, while the id and icon path are
            // inserted as stored.
            string row = "<span style=\"margin-left: 26px; top: 14px; color: #8d8d8d; position: absolute; z-index: 5;\">" +
                "<a href=\"" + LS.General.PathPrefix() + "asset.aspx?assetid=" + data.Rows[0]["AssetID"].ToString() + "\" style=\"color: #8d8d8d;\" class=\"popup\" rel=\"" + data.Rows[0]["AssetID"].ToString() + "\">" +
                "<img src=\"" + LS.General.PathPrefix() + "images/" + data.Rows[0]["AssetTypeIcon16"].ToString() + "\" style=\"vertical-align: bottom;\" width=\"16\" height=\"16\" /> " + LS.DB.ValidateData(data.Rows[0]["Assetname"].ToString()) + " - Level " + LS.DB.ValidateData(data.Rows[0]["NLevel"].ToString()) + "</a></span>";
            // The built span is passed as parameter @p2 so it comes back as a Parentstring column,
            // and newlines are stripped unless "new" is 1.
            assetdata = LS.DB.ExecuteDataset("SELECT start.Assetname, start.AssetID, tsysAssetTypes.AssetTypeIcon48, tsysAssetTypes.AssetTypeIcon16, @p2 AS Parentstring " +
            "FROM tblAssets as start INNER JOIN tsysAssetTypes ON start.AssetType = tsysAssetTypes.AssetType WHERE start.assetid=@p1", true, LS.DB.NewDBParameter("@p1", Request["AssetID"]), LS.DB.NewDBParameter("@p2", Request["new"] == "1" ? row : row.Replace("\n", "")));
        }

        string assetTitle = "Location";

        // Request lookups ignore case here, so "AssetId" reads the same value as "AssetID".
        if (Request["AssetId"] != null && Request["AssetId"].ToString() != "" && Request["new"] != "1")
        {
            assetTitle = LS.DB.ValidateData(LS.DB.ExecuteScalarString("SELECT Assetname FROM tblAssets WHERE tblAssets.AssetID = '" + assetid + "'"));
        }
        else
        {
            assetTitle = "New location";
        }

        Master.SetTitle()
            .SetHeader("Locations", "images/location.png")
            .AddBreadcrumb(new LS.CustomControls.Link("Assets", "Overview.aspx?type=status&status=1"),
                new LS.CustomControls.Link("Locations", "Overview.aspx?type=locations"),
                new LS.CustomControls.Link(assetTitle, "Map.aspx?assetid=" + Request["assetid"]))
            .AddToolLocation("deletemap", "#")
            .AddToolLocation("addassets", "#")
            .AddToolLocation("resetassets", "#")
            .AddToolLocation("showallnames", "#")
            .AddToolLocation("goback", "#");
	}
}
