using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using LS.Models.Exchange;

/// <summary>
/// Widgets/ExchangeOverview.aspx: the Exchange overview widget (state domainfilter): the Exchange
/// servers with their counts and the user licences, as LS.Widgets.ExchangeOverview loads them.
/// </summary>
public partial class Widgets_ExchangeOverview : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    public string domainfilter = "";
    public List<ExchangeServer> servers = new List<ExchangeServer>();
    public Dictionary<string, int> userLicenses = new Dictionary<string, int>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.ExchangeOverview.Load(sender, e, ref WidgetForm, ref domainfilter, ref servers, ref userLicenses);
    }
}
