using System;

/// <summary>
/// goto.aspx: the top bar's search form (t, s, q) posts here;
/// LS.WS.Goto redirects to the page of what the query names.
/// </summary>
public partial class Goto : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.Goto.Load(sender, e);
    }
}
