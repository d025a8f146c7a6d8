/*
 * Hands page loading to the LS.WS RemoveTab handler, passing the same sender and arguments.
 */
using System;
using System.Web.UI;

using System.Web.UI.HtmlControls;
using LS;

public partial class RemoveTab : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.RemoveTab.Load(sender, e);
    }
}
