using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using LS.Models.Exchange;

/// <summary>
/// Widgets/ExchangeRecentActiveSync.aspx: the Exchange widget of the devices that synced last
/// (state domainfilter/topdevices), as LS.Widgets.ExchangeRecentActiveSync loads them.
/// </summary>
public partial class Widgets_ExchangeRecentActiveSync : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    public string domainfilter = "";
    public int topDevices;
    public List<ExchangeActiveSyncDevice> lastSyncDevices = new List<ExchangeActiveSyncDevice>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.ExchangeRecentActiveSync.Load(sender, e, ref WidgetForm, ref domainfilter, ref topDevices, ref lastSyncDevices);
    }
}
