/*
 * Restricts the echo assets page: each load runs a role check on the current user.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Scanning_Echo_EchoAssets : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The check uses the EchoAssets permission, and the handler does no other work.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.EchoAssets);
    }
}
