/*
 * Page code-behind that, on each load, replaces its initially empty interface list with the list
 * returned by the first-run service.
 */
using System.Collections.Generic;
using System;
using LS;
using LS.Models;
using LS.WS;

public partial class Firstrun_IpRanges : System.Web.UI.Page
{
    public List<InitialNetworkInterface> NetworkInterfaces = new List<InitialNetworkInterface>();

    protected void Page_Load(object sender, EventArgs e)
    {
        NetworkInterfaces = FirstRun.GetInitialNetworkInterfaces();
    }
}
