/*
 * Code-behind base for the browser-not-supported page; the generated page class fills the meta
 * field and writes all markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;

public class BrowserNotSupported : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl master_xuaCompatibleMeta;

    protected void Page_Load(object sender, EventArgs e) {}
}
