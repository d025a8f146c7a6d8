/*
 * Checks the ManageAssets permission for each request, fills Assettypes for a first-time addassets
 * request, then always calls the shared Load step.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;

public class configuration_Assetgroups_AssetgroupsJson : LS.NoViewStatePage, IReadOnlySessionState
{
    public DataTable Assettypes;
    protected HtmlInputHidden addingassets;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageAssets);
        // Assettypes stays null unless action is addassets on a non-postback request; the Load
        // call below runs either way.
        if(Request["action"] == "addassets" && !IsPostBack) Assettypes = LS.CF.Assetgroupjson.Addassets();
        
        LS.CF.Assetgroupjson.Load();
    }
}
