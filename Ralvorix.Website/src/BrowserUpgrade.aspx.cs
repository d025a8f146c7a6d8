/*
 * On load, checks website access first, then sets the session's "browser" entry to "2".
 */
using System;
using System.Web;
using LS;

public partial class BrowserUpgrade : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
   
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.General.CheckWebsiteAccess();
        Session["browser"] = "2";
    }
}
