/*
 * Builds the data for one asset's CPU page from its assetId. It fetches chart data for the CPU
 * usage metric, reads the license from the cache and gets the asset's menu items, and stores each
 * result in a public field for the markup.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Enums;
using LS.Models;
using LS.Models.PerformanceCounters;

public partial class Asset_Performance_CPU : System.Web.UI.Page
{
    public Dictionary<PerformanceMetricType, PerformanceChart> MetricData;
    public int AssetId;
    public License License;

    public List<AssetMenuItem> MenuItems;

    public List<PerformanceMetricType> MetricsToRender = new List<PerformanceMetricType>
        {
            PerformanceMetricType.CPUPercentUSage
        };

    protected void Page_Load(object sender, EventArgs e)
    {
        // Int32.Parse throws if assetId is missing or not an integer, so nothing else loads.
        AssetId = Int32.Parse(Request["assetId"]);
        var performanceController = new LS.Controllers.PerformanceController(new LS.DAL.PerformanceCounterRepository());
        MetricData = performanceController.GetPerformanceMetricChartsData(AssetId, MetricsToRender, 720);
        License = (License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);
        MenuItems = performanceController.GetMenuItems(AssetId);
    }
}
