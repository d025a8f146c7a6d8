/*
 * Backs a configuration page that checks the write-configuration permission, then fills three
 * public tables with advanced settings, pages and report pages in one loader call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;
using System.Xml.Serialization;

public partial class configuration_Dashboard_Default : LS.NoViewStatePage
{
    public DataTable Advancedsettings;
    public DataTable Pages;
    public DataTable Reportpages;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.WriteConfiguration);

        // Runs after the permission check. Each table is passed by ref and stays null until the
        // loader assigns it.
        LS.CF.Dashboard.Load(ref Advancedsettings , ref Pages, ref Reportpages);        
    }


}
