/*
 * Code-behind for an admin-only page that fills public fields for the markup with the database
 * server name, size details and asset count after the permission check.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Utility;
using static LS.General; // General is a static class of LS
using LS.Models;
using LS.Enums;
using LS.Controllers;
using LS.DAL;

public partial class configuration_LinkWithCloudSite_Database : NoViewStatePage
{
    public string DatabaseName = "";
    public DatabaseSizeInfo DbSizeInfo;
    public string AssetJournalSize;
    public int AssetCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs first, so a user without the Admin permission is redirected before any database
        // query below.
        LS.User.Current().CheckRoleRedirect(Permission.Admin);

        var dbInfoController = new DatabaseInfoController();

        DatabaseName = dbInfoController.GetDatabaseServerName();
        DbSizeInfo = dbInfoController.GetDatabaseSizeInfo(false);
        AssetCount = new AssetRepository().GetAssetCount();
    }
}
