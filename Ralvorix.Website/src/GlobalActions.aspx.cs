/*
 * Hands the page's load event, unchanged, to LS.WS.GlobalActions.
 */
using System;
using System.Web.UI;

using LS;
using LS.WS;

public partial class GlobalActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.GlobalActions.Load(sender, e);
    }
}
