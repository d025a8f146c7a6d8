using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using LS.Models.Exchange;

/// <summary>
/// Widgets/ExchangeFullestMailboxes.aspx: the Exchange widget of the largest mailboxes (state
/// domainfilter/topmailboxes), as LS.Widgets.ExchangeFullestMailboxes loads them.
/// </summary>
public partial class Widgets_ExchangeFullestMailboxes : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    public string domainfilter = "";
    public int topMailboxes;
    public List<ExchangeMailbox> fullestMailboxes = new List<ExchangeMailbox>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.ExchangeFullestMailboxes.Load(sender, e, ref WidgetForm, ref domainfilter, ref topMailboxes, ref fullestMailboxes);
    }
}
