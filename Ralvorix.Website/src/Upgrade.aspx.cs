/*
 * Runs the website access check on each load, then, only when the request's action is
 * lastupdatecheck, records the check time and flags the upgrade notification item.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers;
using LS.Enums;

public class Upgrade : NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();

        if (Request["action"] == "lastupdatecheck")
        {
            // getdate() stamps the database server's clock, not the web server's.
            DB.ExecuteNonQuery("update tsysconfig set LastUpdateCheck = getdate()");
            UpdateController.Update(UpdateItem.UpgradeNotification);
        }
    }
}
