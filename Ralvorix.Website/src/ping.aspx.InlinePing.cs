/*
 * Serves a page that is never cached and keeps no state. Pre-init sets UTF-8 output and turns off
 * view state and event validation, and Page_Load sends no-cache headers with immediate expiry.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ping : System.Web.UI.Page
{
    protected override void OnPreInit(EventArgs e)
    {
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        base.OnPreInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
    }
}
