using System;

/// <summary>
/// helpdesk/HelpdeskActions.aspx: the helpdesk's actions (LS.WS.HelpdeskActions);
/// strdata is what an action gives the page to show (a note being edited).
/// </summary>
public partial class helpdesk_HelpdeskActions : LS.NoViewStatePage
{
    protected string strdata = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.HelpdeskActions.Load(sender, e, ref strdata);
    }
}
