/*
 * Backs a configuration page that checks the current user against the write-configuration
 * permission and then fills the public Results table for the page to read.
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

public partial class configuration_Dashboard_Dashboardactions : LS.NoViewStatePage
{
    public DataTable Results;
    protected TextBox pagename;
    protected TextBox pageimage;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.WriteConfiguration);

        // Passed by ref so the loader can assign the table; Results stays null until this call
        // runs.
        LS.CF.Dashboardactions.Load(ref Results);
    }

  
}
