/*
 * Builds the data for one asset's network page from its assetId. It fetches chart data for three
 * network-interface metrics, reads the cached license and gets the asset's menu items. One
 * controller instance serves both the chart and menu calls.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Enums;
using LS.Models;
using LS.Models.PerformanceCounters;

public partial class Asset_Performance_Network : System.Web.UI.Page
{
    public Dictionary<PerformanceMetricType, PerformanceChart> MetricData;
    public int AssetId;
    public License License;

    public List<AssetMenuItem> MenuItems;

    /// <summary>
    /// The three metrics are bytes per second, packets per second and the Rx/Tx metric, all
    /// requested in a single call.
    /// </summary>
    public List<PerformanceMetricType> MetricsToRender = new List<PerformanceMetricType>
        {
            PerformanceMetricType.NetworkInterfaceBytesSec,
            PerformanceMetricType.NetworkInterfacePacketsSec,
            PerformanceMetricType.NetworkInterfaceRxTx
        };

    protected void Page_Load(object sender, EventArgs e)
    {
        AssetId = Int32.Parse(Request["assetId"]);
        var performanceController = new LS.Controllers.PerformanceController(new LS.DAL.PerformanceCounterRepository());
        MetricData = performanceController.GetPerformanceMetricChartsData(AssetId, MetricsToRender, 720);
        License = (License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);
        MenuItems = performanceController.GetMenuItems(AssetId);
    }
}
