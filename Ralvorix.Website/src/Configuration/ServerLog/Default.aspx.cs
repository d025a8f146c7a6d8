/*
 * Checks the current user for the EditSettings permission, then fills this page's public server
 * table, scan server and result table in one ServerLog.Load call.
 */
using System;
using System.Web.UI;
using ASP;
using System.Web.Profile;
using LS;
using LS.Enums;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using ExtensionMethods;
using LS.CF;
using System.Web.SessionState;

public class configuration_SystemErrors_Default : NoViewStatePage,IReadOnlySessionState,IRequiresSessionState
{

    public DataTable Result;
    public string Scanserver;
    public DataTable Servers;

    protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    protected global_asax ApplicationInstance { get { return (global_asax)Context.ApplicationInstance; } }
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.EditSettings);
        // Passed by ref so Load assigns the fields directly; they stay null until it does.
        ServerLog.Load(ref Servers,ref Scanserver,ref Result);
    }
}
