/*
 * Report page that checks the current user against the Administrator permission before handing the
 * request to LS.WS.TotalReport.Load.
 */
using System;
using System.Web;
using LS;
using LS.WS;
using LS.Enums;
public partial class Totalreport : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
    {
   
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Administrator);
        LS.WS.TotalReport.Load(sender, e);
    }
}
