/*
 * Page whose load hands all its work to LS.WS.CompileCheck.Load, with read-write session state
 * available for the request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;

public partial class Compilecheck : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.CompileCheck.Load();
    }
}
