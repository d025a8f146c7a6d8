/*
 * For users with configUpdate permission, loads the database server name, size information and
 * asset count into public fields for the page markup to render.
 */
using System;
using LS;
using LS.Controllers;
using LS.Models;
using LS.DAL;

public partial class configuration_LinkWithCloudSite_Database : NoViewStatePage
{
    public DatabaseSizeInfo DbSizeInfo;
    public string DatabaseName = "";
    public string AssetJournalSize;
    public int AssetCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.configUpdate);

        var databaseInfoController = new DatabaseInfoController();

        DatabaseName = databaseInfoController.GetDatabaseServerName();
        DbSizeInfo = databaseInfoController.GetDatabaseSizeInfo(false);
        
        AssetCount = new AssetRepository().GetAssetCount();

    }
}
