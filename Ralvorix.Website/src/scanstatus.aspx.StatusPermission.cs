/*
 * Guards the scan-status page with the status permission and loads whether a scan is in progress,
 * its place in the queue and whether the server is down.
 */
using LS;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Enums = LS.Enums;
using WS = LS.WS;

public partial class scanstatus : NoViewStatePage
{
    public bool Inprogress;
    public int Placeinqueue;
    public bool Serverdown;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a current user, the response is emptied and ended.
        if (LS.User.Current() == null)
        {
            Response.Clear();
            Response.End();
            return;
        }
        LS.User.Current().CheckRoleRedirect(Enums.Permission.STATUS);
        WS.Scanstatus.Load(sender, e, out Inprogress, out Placeinqueue, out Serverdown);
    }
}
