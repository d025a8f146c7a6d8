/*
 * Reads an asset's last scan time and its scan interval, and turns the interval, counted in
 * minutes, into display text.
 */
using System;
using LS;

public partial class Asset_Performance_LastScan : System.Web.UI.Page
{
    public System.DateTime? LastScan;
    public string IntervalText = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        var performanceController = new LS.Controllers.PerformanceController(new LS.DAL.PerformanceCounterRepository());
        LastScan = performanceController.GetLastScan(int.Parse(Request["assetId"]));
        // The assetId query value is parsed a second time here, and a missing or non-numeric value
        // throws.
        var scanInterval = performanceController.GetScanInterval(int.Parse(Request["assetId"]));

        // A value of -1 or below leaves IntervalText empty. For example, 90 gives "1 hour 30
        // minutes" and 120 gives "2 hours".
        if (scanInterval > -1)
        {
            var hours = scanInterval/60;
            var minutes = scanInterval%60;
            var hoursText = hours != 0 ? hours + " hour" + (hours > 1 ? "s" : "") : string.Empty;
            var minutesText = minutes != 0 ? minutes + " min" + (minutes > 1 ? "utes" : "") : string.Empty;
            IntervalText = hoursText + (string.IsNullOrEmpty(minutesText) ? "" : " ") + minutesText;
        }
    }
}
